/* Stands in for the Lua glue of the maker's native engine library AngelicaMobile: C# functions are called through a C trampoline that raises their errors once the managed frame is gone. */
#include <string.h>
#include <lua.h>
#include <lauxlib.h>

typedef int (*wlua_Dispatch)(lua_State *L, int index);

static wlua_Dispatch dispatch;
static __thread lua_State *running;

static int absindex(lua_State *L, int idx)
{
	return (idx > 0 || idx <= LUA_REGISTRYINDEX) ? idx : lua_gettop(L) + idx + 1;
}

static int trampoline(lua_State *L)
{
	lua_State *outer = running;
	int n;
	running = L;
	n = dispatch(L, (int)lua_tointeger(L, lua_upvalueindex(1)));
	running = outer;
	return n < 0 ? lua_error(L) : n;
}

void wlua_init(wlua_Dispatch d)
{
	dispatch = d;
}

void wlua_pushfunction(lua_State *L, int index)
{
	lua_pushinteger(L, index);
	lua_pushcclosure(L, trampoline, 1);
}

lua_State *wlua_runningthread(lua_State *L)
{
	return running ? running : L;
}

void wlua_pushargerror(lua_State *L, int narg, const char *extramsg)
{
	lua_Debug ar;
	if (!lua_getstack(L, 0, &ar)) {
		lua_pushfstring(L, "bad argument #%d (%s)", narg, extramsg);
		return;
	}
	lua_getinfo(L, "n", &ar);
	if (ar.namewhat && strcmp(ar.namewhat, "method") == 0 && --narg == 0) {
		lua_pushfstring(L, "calling '%s' on bad self (%s)", ar.name, extramsg);
		return;
	}
	lua_pushfstring(L, "bad argument #%d to '%s' (%s)", narg, ar.name ? ar.name : "?", extramsg);
}

static int protected_gettable(lua_State *L)
{
	lua_gettable(L, 1);
	return 1;
}

static int protected_settable(lua_State *L)
{
	lua_settable(L, 1);
	return 0;
}

/* t[k] with k on top; metamethods run under lua_pcall, an error leaves its value in place of the result and returns nonzero */
int wlua_gettable(lua_State *L, int idx)
{
	idx = absindex(L, idx);
	if (lua_type(L, idx) == LUA_TTABLE) {
		lua_pushvalue(L, -1);
		lua_rawget(L, idx);
		if (!lua_isnil(L, -1) || !lua_getmetatable(L, idx)) {
			lua_remove(L, -2);
			return 0;
		}
		lua_pop(L, 2);
	}
	lua_pushcfunction(L, protected_gettable);
	lua_insert(L, -2);
	lua_pushvalue(L, idx);
	lua_insert(L, -2);
	return lua_pcall(L, 2, 1, 0);
}

/* t[k] = v with k, v on top; an error leaves its value on top and returns nonzero */
int wlua_settable(lua_State *L, int idx)
{
	idx = absindex(L, idx);
	if (lua_type(L, idx) == LUA_TTABLE && !lua_isnil(L, -2)) {
		int raw = !lua_getmetatable(L, idx);
		if (!raw) {
			lua_pop(L, 1);
			lua_pushvalue(L, -2);
			lua_rawget(L, idx);
			raw = !lua_isnil(L, -1);
			lua_pop(L, 1);
		}
		if (raw) {
			lua_settable(L, idx);
			return 0;
		}
	}
	lua_pushcfunction(L, protected_settable);
	lua_insert(L, -3);
	lua_pushvalue(L, idx);
	lua_insert(L, -3);
	return lua_pcall(L, 3, 0, 0);
}

int wlua_getfield(lua_State *L, int idx, const char *k)
{
	idx = absindex(L, idx);
	lua_pushstring(L, k);
	return wlua_gettable(L, idx);
}

int wlua_setfield(lua_State *L, int idx, const char *k)
{
	idx = absindex(L, idx);
	lua_pushstring(L, k);
	lua_insert(L, -2);
	return wlua_settable(L, idx);
}
