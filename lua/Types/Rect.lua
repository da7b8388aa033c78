-- Rect as a Lua table; its metatable carries __wlua_sp_type for Funcs.GetObj.

Rect = {__wlua_sp_type = "Rect"}
Rect.__index = Rect

function Rect.new(x, y, width, height)
	return setmetatable({x = x or 0, y = y or 0, width = width or 0, height = height or 0}, Rect)
end

setmetatable(Rect, {__call = function(_, x, y, width, height) return Rect.new(x, y, width, height) end})
_RectCtor_ = Rect.new

function Rect.__eq(a, b) return a.x == b.x and a.y == b.y and a.width == b.width and a.height == b.height end
function Rect.__tostring(a) return string.format("(x:%.2f, y:%.2f, width:%.2f, height:%.2f)", a.x, a.y, a.width, a.height) end

function Rect:Contains(p)
	return p.x >= self.x and p.x < self.x + self.width and p.y >= self.y and p.y < self.y + self.height
end
