using System;

namespace LuaInterface {
    /// <summary>
    /// Used to mark C# static methods passed to Lua as functions.
    /// </summary>
    public class MonoPInvokeCallbackAttribute : Attribute {
        private Type type;

        /// <summary>
        /// Constructs a Mono PInvoke attribute with a function of a certain type.
        /// </summary>
        /// <param name="t">Specified type.</param>
        public MonoPInvokeCallbackAttribute(Type t) {
            // The type is the delegate signature the static method is exposed to native code as.
            type = t;
        }
    }
}
