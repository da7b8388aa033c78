/*
 * Exposes UnityEngine.Texture2D to Lua as stack-based C callbacks. Each instance method takes the
 * texture from stack slot 1 through Funcs.GetObj. If that texture is missing or destroyed, the
 * method raises a Lua error with a traceback. Otherwise it converts the remaining slots to managed
 * arguments, calls the Unity API and pushes any result back. Register must run before SetMtLink:
 * it builds the method table and publishes it as the globals mtTexture2D and mtpTexture2D.
 * SetMtLink then chains mtTexture2D to the global mtpTexture and builds the global Texture2D table
 * through the Lua function createcstable.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LuaInterface;


namespace LuaInterface
{
    public class LuaTexture2D
    {
		/// <summary>
		/// Refers to the dictionary held by LuaStatic.objs, keyed by a userdata address as Int64.
		/// get_isnil uses it to tell whether a Lua handle still maps to a managed texture.
		/// </summary>
		public static readonly Dictionary<System.Int64, System.Object> objs = LuaStatic.objs;

		/// <summary>
		/// Pushes the texture format as its integer enum value, so Lua sees a number rather than a
		/// name.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_format(System.IntPtr L)
        {
            Texture2D obj = Funcs.GetObj(L, 1) as Texture2D;
            // Casting both sides to UnityEngine.Object uses Unity's overloaded equality, so a
            // texture destroyed on the native side also takes this branch. So does a missing or
            // wrongly typed object, because the as-cast yields null for those. The same guard
            // opens every instance method below.
            if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            };
            LuaDLL.lua_pushinteger(L, (int)obj.format);
            return 1;
        }

		/// <summary>
		/// Pushes the mip level count as an integer, after the same receiver check as get_format.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_mipmapCount(System.IntPtr L)
        {
            Texture2D obj = Funcs.GetObj(L, 1) as Texture2D;
            if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            };
            LuaDLL.lua_pushinteger(L, (int)obj.mipmapCount);
            return 1;
        }

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int Apply(System.IntPtr L)
        {
            Texture2D obj = Funcs.GetObj(L, 1) as Texture2D;
            if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            };
            // Slot 2 is updateMipmaps and slot 3 is makeNoLongerReadable. lua_toboolean yields
            // false for nil or an absent argument, so obj:Apply() from Lua becomes Apply(false,
            // false).
            System.Boolean arg0 = LuaDLL.lua_toboolean(L, 2);
            System.Boolean arg1 = LuaDLL.lua_toboolean(L, 3);
            obj.Apply(arg0,arg1);
            // Returning 0 tells Lua that the call produces no values.
            return 0;
        }

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int Compress(System.IntPtr L)
        {
            Texture2D obj = Funcs.GetObj(L, 1) as Texture2D;
            if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            };
            // Slot 2 is the high-quality flag; leaving it out means false.
            System.Boolean arg0 = LuaDLL.lua_toboolean(L, 2);
            obj.Compress(arg0);
            return 0;
        }

		/// <summary>
		/// Encodes the texture and returns one value in both branches: the bytes wrapped in a
		/// ByteArray, whose type name tells addGameObject2Lua how to expose it.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int EncodeToJPG(System.IntPtr L)
        {
            Texture2D obj = Funcs.GetObj(L, 1) as Texture2D;
            if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            };
			System.Byte[] rt = obj.EncodeToJPG();
			// A null encoding result is handed to addGameObject2Lua as null instead of being
			// wrapped.
			if (rt != null)
			{
				ByteArray byteArray = new ByteArray(rt);
				LuaStatic.addGameObject2Lua(L, byteArray, "ByteArray");
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
            return 1;
        }

		/// <summary>
		/// Same flow as EncodeToJPG, with PNG encoding.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int EncodeToPNG(System.IntPtr L)
        {
            Texture2D obj = Funcs.GetObj(L, 1) as Texture2D;
            if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            };
			System.Byte[] rt = obj.EncodeToPNG();
			if (rt != null)
			{
				ByteArray byteArray = new ByteArray(rt);
				LuaStatic.addGameObject2Lua(L, byteArray, "ByteArray");
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
            return 1;
        }

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int GetPixel(System.IntPtr L)
        {
            Texture2D obj = Funcs.GetObj(L, 1) as Texture2D;
            if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            };
            // Slots 2 and 3 are integer pixel coordinates; an absent one reads as 0.
            System.Int32 arg0 = LuaDLL.lua_tointeger(L, 2);
            System.Int32 arg1 = LuaDLL.lua_tointeger(L, 3);
            UnityEngine.Color rt = obj.GetPixel(arg0, arg1);
		// The Lua-side type name defaults to the struct's runtime name, Color, and a string in
		// slot 4 overrides it. lua_isstring is also true for numbers, so a number in slot 4 is
		// converted and used as the name.
		string managedString = rt.GetType().Name;
		if(LuaDLL.lua_isstring(L, 4))
		{
			managedString = LuaDLL.lua_tostring(L, 4);
		}

		LuaStatic.addGameObject2Lua(L, rt, managedString);

            return 1;
        }

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int GetPixelBilinear(System.IntPtr L)
        {
            Texture2D obj = Funcs.GetObj(L, 1) as Texture2D;
            if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            };
            // Same as GetPixel, but with normalized coordinates; lua_tonumber returns a double,
            // which is narrowed to Single.
            Single arg0 = (Single)LuaDLL.lua_tonumber(L, 2);
            Single arg1 = (Single)LuaDLL.lua_tonumber(L, 3);
            UnityEngine.Color rt = obj.GetPixelBilinear((Single)arg0,(Single)arg1);
		string managedString = rt.GetType().Name;
		if(LuaDLL.lua_isstring(L, 4))
		{
			managedString = LuaDLL.lua_tostring(L, 4);
		}

		LuaStatic.addGameObject2Lua(L, rt, managedString);

            return 1;
        }

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int GetPixels(System.IntPtr L)
        {
            Texture2D obj = Funcs.GetObj(L, 1) as Texture2D;
            if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            };
            // Slots 2 to 6 are x, y, block width, block height and mip level, all read as
            // integers, so an omitted one becomes 0.
            System.Int32 arg0 = LuaDLL.lua_tointeger(L, 2);
            System.Int32 arg1 = LuaDLL.lua_tointeger(L, 3);
            System.Int32 arg2 = LuaDLL.lua_tointeger(L, 4);
            System.Int32 arg3 = LuaDLL.lua_tointeger(L, 5);
            System.Int32 arg4 = LuaDLL.lua_tointeger(L, 6);
            UnityEngine.Color[] rt = obj.GetPixels(arg0,arg1,arg2,arg3,arg4);
            
			// intId is the 1-based Lua array key. It is incremented before each store, so the
			// first Color lands at index 1.
			Int32 intId = 0;//计数
			LuaDLL.lua_newtable(L);

			// For each element the stack goes [table, color], then [table, color, key]. lua_insert
			// moves the key under the value, giving [table, key, color], and lua_settable(-3)
			// stores table[key] = color and pops both. That leaves the table on top for the next
			// element; a 2x2 block runs four times and writes keys 1 to 4.
			foreach (var it in rt)
			{
				LuaStatic.addGameObject2Lua(L, it, "Color");

				intId++;
				LuaDLL.lua_pushnumber(L, intId);
				LuaDLL.lua_insert(L, -2);
				LuaDLL.lua_settable(L, -3);
			}

   
            // The filled table is the single return value, and an empty pixel array gives an empty
            // table.
            return 1;
        }

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int LoadImage(System.IntPtr L)
        {
            Texture2D obj = Funcs.GetObj(L, 1) as Texture2D;
            if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            };
			System.Byte[] arg0 = null;
			ByteArray arg0ByteArray = null;
			// Slot 2 may be a ByteArray userdata, whose bytes array is passed directly, or a Lua
			// string read as raw bytes through lua_tolstring. Anything else passes null to
			// LoadImage.
			if (LuaDLL.lua_isuserdata(L, 2))
			{
				arg0ByteArray = (ByteArray)Funcs.GetObj(L, 2);
				arg0 = arg0ByteArray.bytes;
			}
			else if (LuaDLL.lua_isstring(L, 2))
			{
				arg0 = LuaDLL.lua_tolstring(L, 2);
			}
			else
			{
				arg0 = null;
			}

            System.Boolean rt = obj.LoadImage(arg0);
            // Pushes LoadImage's success flag; on success Unity replaces the texture's size and
            // contents with the decoded image.
            LuaDLL.lua_pushboolean(L, rt);
            return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int PackTextures(System.IntPtr L)
        {
            Texture2D obj = Funcs.GetObj(L, 1) as Texture2D;
            if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            };
			{
				Texture2D[] arg0 = null;

				System.Collections.Generic.List<Texture2D> args0List = new System.Collections.Generic.List<Texture2D>();

				// Slot 2 is a Lua array whose length comes from lua_objlen. Each index 1..imax is
				// fetched, converted and then popped, so the stack depth stays fixed across
				// iterations.
				int imax = LuaDLL.lua_objlen(L, 2);
				for (int i = 0; i < imax; i++)
				{
					Texture2D newarg0;
					LuaDLL.lua_pushinteger(L, i + 1);
					LuaDLL.lua_gettable(L, 2);
					// A nil entry becomes a null element, keeping the array position aligned with
					// the Lua index.
					if (!LuaDLL.lua_isnil(L, -1))
					{
						newarg0 = (Texture2D)Funcs.GetObj(L, -1);
					}
					else
					{
						newarg0 = null;
					}

					LuaDLL.lua_pop(L, 1);

					args0List.Add(newarg0);
				}

				arg0 = args0List.ToArray();

				// Slots 3 to 5 are padding, maximum atlas size and makeNoLongerReadable; the
				// receiver texture becomes the atlas.
				System.Int32 arg1 = LuaDLL.lua_tointeger(L, 3);
				System.Int32 arg2 = LuaDLL.lua_tointeger(L, 4);
				System.Boolean arg3 = LuaDLL.lua_toboolean(L, 5);
				UnityEngine.Rect[] rt = obj.PackTextures(arg0,arg1,arg2,arg3);

				// Converts the returned rectangles, one per input texture, into a 1-based Lua
				// array through WriteRectToLua, using the same key-insert-settable sequence as
				// GetPixels.
				Int32 intId = 0;//计数

				LuaDLL.lua_newtable(L);

				foreach (var it in rt)
				{
					LuaStatic.WriteRectToLua(L, it);

					intId++;
					LuaDLL.lua_pushnumber(L, intId);
					LuaDLL.lua_insert(L, -2);
					LuaDLL.lua_settable(L, -3);
				}
			}

            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int ReadPixels(System.IntPtr L)
        {
            Texture2D obj = Funcs.GetObj(L, 1) as Texture2D;
            if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            };
            // Slot 2 is the source rectangle read by ReadRectFromLua. Slots 3 and 4 are the
            // destination pixel offsets in this texture, and slot 5 is whether to recalculate
            // mipmaps.
            UnityEngine.Rect arg0 = LuaStatic.ReadRectFromLua(L, 2);
            System.Int32 arg1 = LuaDLL.lua_tointeger(L, 3);
            System.Int32 arg2 = LuaDLL.lua_tointeger(L, 4);
            System.Boolean arg3 = LuaDLL.lua_toboolean(L, 5);
            obj.ReadPixels(arg0,arg1,arg2,arg3);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int Resize(System.IntPtr L)
        {
            Texture2D obj = Funcs.GetObj(L, 1) as Texture2D;
            if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            };
            System.Int32 arg0 = LuaDLL.lua_tointeger(L, 2);
            System.Int32 arg1 = LuaDLL.lua_tointeger(L, 3);
            // Two-argument form: only width and height are passed, and Unity's success flag is
            // pushed back.
            System.Boolean rt = obj.Resize(arg0,arg1);
            LuaDLL.lua_pushboolean(L, rt);
            return 1;
        }

        /// <summary>
        /// Lua has no overloading, so the four-argument Resize is registered under a separate name.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int ResizeEx(System.IntPtr L)
        {
            Texture2D obj = Funcs.GetObj(L, 1) as Texture2D;
            if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            };
            System.Int32 arg0 = LuaDLL.lua_tointeger(L, 2);
            System.Int32 arg1 = LuaDLL.lua_tointeger(L, 3);
            // The format is cast straight from the integer, so Lua must pass the enum's numeric
            // value.
            UnityEngine.TextureFormat arg2 =(UnityEngine.TextureFormat)LuaDLL.lua_tointeger(L, 4);
            System.Boolean arg3 = LuaDLL.lua_toboolean(L, 5);
            System.Boolean rt = obj.Resize(arg0,arg1,arg2,arg3);
            LuaDLL.lua_pushboolean(L, rt);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int SetPixel(System.IntPtr L)
        {
            Texture2D obj = Funcs.GetObj(L, 1) as Texture2D;
            if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            };
            System.Int32 arg0 = LuaDLL.lua_tointeger(L, 2);
            System.Int32 arg1 = LuaDLL.lua_tointeger(L, 3);
            UnityEngine.Color arg2;
            // A nil or absent slot 4 writes default(Color), with all components 0; otherwise the
            // object is unboxed as Color. The change stays on the CPU copy until Apply is called.
            if (!LuaDLL.lua_isnil(L, 4))
            {
                arg2 = (UnityEngine.Color)Funcs.GetObj(L, 4);
            }
            else
            {
                arg2 = new UnityEngine.Color();
            }
            obj.SetPixel(arg0,arg1,arg2);
            return 0;
        }

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int SetPixels(System.IntPtr L)
        {
            Texture2D obj = Funcs.GetObj(L, 1) as Texture2D;
            if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            };
            // Slots 2 to 5 are x, y, block width and block height; slot 6 is a Lua array of Colors
            // and slot 7 is the mip level.
            System.Int32 arg0 = LuaDLL.lua_tointeger(L, 2);
            System.Int32 arg1 = LuaDLL.lua_tointeger(L, 3);
            System.Int32 arg2 = LuaDLL.lua_tointeger(L, 4);
            System.Int32 arg3 = LuaDLL.lua_tointeger(L, 5);
			{
				UnityEngine.Color[] arg4 = null;

				System.Collections.Generic.List<UnityEngine.Color> args4List = new System.Collections.Generic.List<UnityEngine.Color>();

				int imax = LuaDLL.lua_objlen(L, 6);
				for (int i = 0; i < imax; i++)
				{
					UnityEngine.Color newarg4;
					LuaDLL.lua_pushinteger(L, i + 1);
					LuaDLL.lua_gettable(L, 6);
					// Nil entries become default(Color), so the array length still equals imax.
					if (!LuaDLL.lua_isnil(L, -1))
					{
						newarg4 = (UnityEngine.Color)Funcs.GetObj(L, -1);
					}
					else
					{
						newarg4 = new UnityEngine.Color();
					}

					LuaDLL.lua_pop(L, 1);

					args4List.Add(newarg4);
				}

				arg4 = args4List.ToArray();

				System.Int32 arg5 = LuaDLL.lua_tointeger(L, 7);
				obj.SetPixels(arg0,arg1,arg2,arg3,arg4,arg5);
			}
            return 0;
        }

		/// <summary>
		/// Constructor binding with no receiver, so arguments start at slot 1: width, height,
		/// format number, mipChain and linear. The new texture is pushed under the type name
		/// Texture2D.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int Texture2D(System.IntPtr L)
        {
            System.Int32 arg0 = LuaDLL.lua_tointeger(L, 1);
            System.Int32 arg1 = LuaDLL.lua_tointeger(L, 2);
            UnityEngine.TextureFormat arg2 =(UnityEngine.TextureFormat)LuaDLL.lua_tointeger(L, 3);
            System.Boolean arg3 = LuaDLL.lua_toboolean(L, 4);
            System.Boolean arg4 = LuaDLL.lua_toboolean(L, 5);
            UnityEngine.Texture2D rt = new UnityEngine.Texture2D(arg0,arg1,arg2,arg3,arg4);
			LuaStatic.addGameObject2Lua(L, rt, "Texture2D");
            return 1;
        }

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_isnil(System.IntPtr L)
		{
			// Lets Lua test whether a handle is dead without raising the nullobj error. The
			// userdata address in slot 1 is the key into objs.
			System.IntPtr userdata = LuaDLL.lua_touserdata(L, 1);
			Texture2D obj = null;
			object value = null;
			if(objs.TryGetValue(userdata.ToInt64(), out value))
			{
				obj = (Texture2D)value;
				LuaDLL.lua_pushboolean(L, (UnityEngine.Object)obj == (UnityEngine.Object)null);
			}
			else
			{
				// An address with no entry in objs is reported as nil.
				LuaDLL.lua_pushboolean(L, true);
			}
            
			return 1;
		}

		public static void Register(System.IntPtr L)
		{
			// Builds one table that holds every callback under its own name, plus unbind, which
			// maps to LuaStatic.removeGameObjectFrameCache.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, get_format);
			LuaDLL.lua_setfield(L, -2, "get_format");
			
			LuaDLL.lua_pushstdcallcfunction(L, get_mipmapCount);
			LuaDLL.lua_setfield(L, -2, "get_mipmapCount");
			
			LuaDLL.lua_pushstdcallcfunction(L, Apply);
			LuaDLL.lua_setfield(L, -2, "Apply");
			
			LuaDLL.lua_pushstdcallcfunction(L, Compress);
			LuaDLL.lua_setfield(L, -2, "Compress");
			
			LuaDLL.lua_pushstdcallcfunction(L, EncodeToJPG);
			LuaDLL.lua_setfield(L, -2, "EncodeToJPG");
			
			LuaDLL.lua_pushstdcallcfunction(L, EncodeToPNG);
			LuaDLL.lua_setfield(L, -2, "EncodeToPNG");
			
			LuaDLL.lua_pushstdcallcfunction(L, GetPixel);
			LuaDLL.lua_setfield(L, -2, "GetPixel");
			
			LuaDLL.lua_pushstdcallcfunction(L, GetPixelBilinear);
			LuaDLL.lua_setfield(L, -2, "GetPixelBilinear");
			
			LuaDLL.lua_pushstdcallcfunction(L, GetPixels);
			LuaDLL.lua_setfield(L, -2, "GetPixels");
			
			LuaDLL.lua_pushstdcallcfunction(L, LoadImage);
			LuaDLL.lua_setfield(L, -2, "LoadImage");
			
			LuaDLL.lua_pushstdcallcfunction(L, PackTextures);
			LuaDLL.lua_setfield(L, -2, "PackTextures");
			
			LuaDLL.lua_pushstdcallcfunction(L, ReadPixels);
			LuaDLL.lua_setfield(L, -2, "ReadPixels");
			
			LuaDLL.lua_pushstdcallcfunction(L, Resize);
			LuaDLL.lua_setfield(L, -2, "Resize");
			
			LuaDLL.lua_pushstdcallcfunction(L, ResizeEx);
			LuaDLL.lua_setfield(L, -2, "ResizeEx");
			
			LuaDLL.lua_pushstdcallcfunction(L, SetPixel);
			LuaDLL.lua_setfield(L, -2, "SetPixel");
			
			LuaDLL.lua_pushstdcallcfunction(L, SetPixels);
			LuaDLL.lua_setfield(L, -2, "SetPixels");
			
			LuaDLL.lua_pushstdcallcfunction(L, Texture2D);
			LuaDLL.lua_setfield(L, -2, "Texture2D");
			
			LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");

            // The table is duplicated so one copy becomes the global mtTexture2D. The other copy
            // stays on the stack and serves as __index of a fresh table published as mtpTexture2D.
            // The final pop removes it, leaving the stack as it was on entry.
            LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtTexture2D");
			
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpTexture2D");

			LuaDLL.lua_pop(L, 1);
		}

		public static void SetMtLink(System.IntPtr L)
		{
			// Makes mtpTexture the metatable of mtTexture2D, so a name missing from the Texture2D
			// method table is looked up through mtpTexture's __index. mtpTexture must already
			// exist as a global when this runs.
			LuaDLL.lua_getglobal(L, "mtTexture2D");
			LuaDLL.lua_getglobal(L, "mtpTexture");
			LuaDLL.lua_setmetatable(L, -2);

			// This table, given the name field Texture2D and a __gc handler, becomes the global
			// Texture2D.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "Texture2D");
			LuaDLL.lua_setfield(L, -2, "name");

			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");

			// Here the stack is [mtTexture2D, class table, new table, createcstable]. Each
			// pushvalue(-4) copies the slot four below the top, so the three pushes supply
			// mtTexture2D, class table and new table in that order. lua_pcall pops the function
			// and its arguments and keeps no results.
			LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);

			// The table filled by createcstable becomes the class table's metatable. setglobal
			// pops the class table, and the final pop drops mtTexture2D.
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "Texture2D");
			LuaDLL.lua_pop(L, 1);
		}
    }
}
