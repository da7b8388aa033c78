-- Vector2 as a Lua table; its metatable carries __wlua_sp_type for Funcs.GetObj.

Vector2 = {__wlua_sp_type = "Vector2"}
Vector2.__index = Vector2

function Vector2.new(x, y)
	return setmetatable({x = x or 0, y = y or 0}, Vector2)
end

setmetatable(Vector2, {__call = function(_, x, y) return Vector2.new(x, y) end})
_Vector2Ctor_ = Vector2.new

function Vector2.__add(a, b) return Vector2.new(a.x + b.x, a.y + b.y) end
function Vector2.__sub(a, b) return Vector2.new(a.x - b.x, a.y - b.y) end
function Vector2.__unm(a) return Vector2.new(-a.x, -a.y) end
function Vector2.__div(a, d) return Vector2.new(a.x / d, a.y / d) end
function Vector2.__eq(a, b) return a.x == b.x and a.y == b.y end
function Vector2.__tostring(a) return string.format("(%.2f, %.2f)", a.x, a.y) end

function Vector2.__mul(a, b)
	if type(a) == "number" then a, b = b, a end
	return Vector2.new(a.x * b, a.y * b)
end

function Vector2.Dot(a, b) return a.x * b.x + a.y * b.y end
function Vector2.Magnitude(a) return math.sqrt(Vector2.Dot(a, a)) end
function Vector2.Distance(a, b) return Vector2.Magnitude(a - b) end
function Vector2:Clone() return Vector2.new(self.x, self.y) end
