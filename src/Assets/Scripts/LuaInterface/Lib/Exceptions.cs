using System;
using System.Runtime.Serialization;

namespace LuaInterface {
    /// <summary>
    /// The base exception that is thrown when a lua-side error occurs or a lua-related error occurs in the engine.
    /// </summary>
    [Serializable]
    public class LuaException : Exception {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public LuaException() {
        }

        /// <summary>
        /// Constructs a new exception with the given message.
        /// </summary>
        /// <param name="message">The message associated with this exception.</param>
        public LuaException(string message)
            : base(message) {
        }

        /// <summary>
        /// Constructs a new exception with the given message and inner exception.
        /// </summary>
        /// <param name="message">The message associated with this exception.</param>
        /// <param name="innerException">The exception that caused this exception to be thrown.</param>
        public LuaException(string message, Exception innerException)
            : base(message, innerException) {
        }

        /// <summary>
        /// Constructs a new exception with serialized data.
        /// </summary>
        /// <param name="info">The info associated with this exception.</param>
        /// <param name="context">The context associated with this exception.</param>
        protected LuaException(SerializationInfo info, StreamingContext context)
            : base(info, context) {
        }
    }

    /// <summary>
    /// Exception thrown when lua-side script-generated error occurred.
    /// </summary>
    public class LuaScriptException : LuaException {
        /// <summary>
        /// Private field for IsNetException property.
        /// </summary>
        private bool isNet;
        
        /// <summary>
        /// Private field for Source property.
        /// </summary>
        private readonly string source;

        /// <summary>
        /// Constructs a new script exception with the given error information and source.
        /// </summary>
        /// <param name="message">Error information</param>
        /// <param name="source">Error source</param>
        public LuaScriptException(string message, string source)
            : base(message) {
            this.source = source;
        }

        /// <summary>
        /// Constructs a .NET exception thrown from Lua as a `LuaScriptException`.
        /// </summary>
        /// <param name="innerException">The exception that caused this exception.</param>
        /// <param name="source">The part of the Lua program that was executing when the exception occurred.</param>
        public LuaScriptException(Exception innerException,
            string source)
            : base(innerException.Message, innerException) {
            // The base call reads innerException.Message before this line runs, so a null
            // innerException throws before the exception is built.
            this.source = source;
            // Only this constructor sets the flag; script-generated errors leave it false.
            IsNetException = true;
        }

        /// <summary>
        /// Indicates if the exception is a .NET exception thrown from Lua.
        /// </summary>
        public bool IsNetException {
            get { return isNet; }
            // Public setter, so callers can change the flag after construction.
            set { isNet = value; }
        }

        /// <summary>
        /// Gets the source of the exception.
        /// </summary>
        public override string Source {
            // Always returns the value fixed at construction, never anything assigned to the base
            // Source setter.
            get { return source; }
        }

        /// <summary>
        /// Returns the error message for this exception.
        /// </summary>
        /// <returns>A string combining the name of the type, the source, and the error information.</returns>
        public override string ToString() {
            // Source and Message are joined with no separator, so any spacing has to be in the
            // source text. A null source adds nothing. The stack trace and inner exception are not
            // included.
            return GetType().FullName + ": " + source + Message;
        }
    }
}
