-- The script assembly's entry, run by ModScript.InitEnd through LuaAssembly.Load("LuaScript").
-- Each script is a table with Class (its name) and OnEvent(self, eventType, args); it registers itself with
-- CS.GameClient.Client.Script:RegisterTrigger(eventType, self). This build ships no scripts.
local scripts = {
}

for _, name in ipairs(scripts) do
    require(name)
end
