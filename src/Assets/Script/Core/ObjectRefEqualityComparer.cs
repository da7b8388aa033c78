/*
 * Compares objects by identity alone, so two strings with equal text stay separate keys;
 * RuntimeHelpers.GetHashCode ignores overridden GetHashCode, matching ReferenceEquals.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace LuaInterface
{
    public class ObjectRefEqualityComparer : IEqualityComparer<object>
    {
        public static readonly ObjectRefEqualityComparer Instance = new ObjectRefEqualityComparer();

        public new bool Equals(object x, object y)
        {
            return ReferenceEquals(x, y);
        }

        public int GetHashCode(object obj)
        {
            return RuntimeHelpers.GetHashCode(obj);
        }
    }
}
