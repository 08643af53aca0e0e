-- The hotfix patch set, run by ModLua.DoHotFix once the update check passes (LuaVersion is set before).
-- A patch is { CS.<Namespace>.<Class>, '<Method>' or '.ctor', function(self, ...) ... end }.
local patches = {
}

for _, patch in ipairs(patches) do
    xlua.hotfix(patch[1], patch[2], patch[3])
end

-- Called by ModLua.ResetData before the Lua state is destroyed.
function ReleaseHotfix()
    for _, patch in ipairs(patches) do
        xlua.hotfix(patch[1], patch[2], nil)
    end
end
