-- The lookups that createcstable (LuaPort.cs) installs on the tables of the C# wrappers.
-- mt holds a wrapper's get_/set_ functions and methods and reaches its base through mtp<Base>;
-- cst is the metatable of the instances and, through csmt, the class table of the statics.

function cs_index(mt, cst)
	return function(obj, key)
		if type(key) == "string" then
			local get = mt["get_" .. key]
			if get then
				return get(obj)
			end
		end
		return mt[key]
	end
end

function cs_newindex(mt, cst)
	return function(obj, key, value)
		local set = type(key) == "string" and mt["set_" .. key]
		if not set then
			error("cannot set " .. tostring(key) .. " of " .. tostring(cst.name), 2)
		end
		set(obj, value)
	end
end

function csmt_index(mt, cst)
	return function(t, key)
		if type(key) == "string" then
			local get = mt["get_" .. key]
			if get then
				return get()
			end
		end
		return mt[key]
	end
end

function csmt_newindex(mt, cst)
	return function(t, key, value)
		local set = type(key) == "string" and mt["set_" .. key]
		if set then
			set(value)
		else
			rawset(t, key, value)
		end
	end
end
