-- GetGameStat prefixes the C# side's error reports; FormatFunctionInfo names a Lua callback.

function GetGameStat()
	return ""
end

function FormatFunctionInfo(f)
	if type(f) ~= "function" then
		return tostring(f)
	end
	local info = debug.getinfo(f, "S")
	return string.format("%s:%d", info.short_src, info.linedefined)
end
