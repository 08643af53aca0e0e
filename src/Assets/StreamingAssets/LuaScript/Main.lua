-- The hotfix patch set, run by ModLua.DoHotFix once the update check passes (LuaVersion is set before).
-- The patches come from LuaScript/Patches.lua: the shipped one is empty, a patch update installs its own.
-- A patch is { CS.<Namespace>.<Class>, '<Method>' or '.ctor' or 'get_<Property>', function(self, ...) ... end }.
local patches = require 'Patches'

for _, patch in ipairs(patches) do
    xlua.hotfix(patch[1], patch[2], patch[3])
end

-- Called by ModLua.ResetData before the Lua state is destroyed.
function ReleaseHotfix()
    for _, patch in ipairs(patches) do
        xlua.hotfix(patch[1], patch[2], nil)
    end
end
