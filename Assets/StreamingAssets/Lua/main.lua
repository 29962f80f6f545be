-- The game's Lua starts here: ScriptManager runs this file, then LuaUpdateManager calls these each frame.
function Update()
end

function FixedUpdate()
end

function LateUpdate()
end
