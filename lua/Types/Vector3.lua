-- Vector3 and Vector4 as Lua tables; their metatables carry __wlua_sp_type for Funcs.GetObj.

Vector3 = {__wlua_sp_type = "Vector3"}
Vector3.__index = Vector3

function Vector3.new(x, y, z)
	return setmetatable({x = x or 0, y = y or 0, z = z or 0}, Vector3)
end

setmetatable(Vector3, {__call = function(_, x, y, z) return Vector3.new(x, y, z) end})
_Vector3Ctor_ = Vector3.new

function Vector3.__add(a, b) return Vector3.new(a.x + b.x, a.y + b.y, a.z + b.z) end
function Vector3.__sub(a, b) return Vector3.new(a.x - b.x, a.y - b.y, a.z - b.z) end
function Vector3.__unm(a) return Vector3.new(-a.x, -a.y, -a.z) end
function Vector3.__div(a, d) return Vector3.new(a.x / d, a.y / d, a.z / d) end
function Vector3.__eq(a, b) return a.x == b.x and a.y == b.y and a.z == b.z end
function Vector3.__tostring(a) return string.format("(%.2f, %.2f, %.2f)", a.x, a.y, a.z) end

function Vector3.__mul(a, b)
	if type(a) == "number" then a, b = b, a end
	return Vector3.new(a.x * b, a.y * b, a.z * b)
end

function Vector3.Dot(a, b) return a.x * b.x + a.y * b.y + a.z * b.z end
function Vector3.Cross(a, b) return Vector3.new(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x) end
function Vector3.Magnitude(a) return math.sqrt(Vector3.Dot(a, a)) end
function Vector3.Distance(a, b) return Vector3.Magnitude(a - b) end
function Vector3.Lerp(a, b, t) return a + (b - a) * t end

function Vector3.Normalize(a)
	local m = Vector3.Magnitude(a)
	if m > 1e-5 then return a / m end
	return Vector3.new(0, 0, 0)
end

function Vector3:Clone() return Vector3.new(self.x, self.y, self.z) end

Vector4 = {__wlua_sp_type = "Vector4"}
Vector4.__index = Vector4

function Vector4.new(x, y, z, w)
	return setmetatable({x = x or 0, y = y or 0, z = z or 0, w = w or 0}, Vector4)
end

setmetatable(Vector4, {__call = function(_, x, y, z, w) return Vector4.new(x, y, z, w) end})
_Vector4Ctor_ = Vector4.new

function Vector4.__eq(a, b) return a.x == b.x and a.y == b.y and a.z == b.z and a.w == b.w end
function Vector4.__tostring(a) return string.format("(%.2f, %.2f, %.2f, %.2f)", a.x, a.y, a.z, a.w) end
