/*
 * Null tests that can be called as extensions on any reference, and a substring search that
 * ignores case under invariant-culture rules.
 */
using System;

namespace Com.HP.App.HPTools
{
    public static class Extensions
    {
        public static bool IsNull(this Object source) {
            return source == null;
        }

        public static bool IsNotNull(this Object source) {
            return source != null;
        }

        public static bool ContainsCaseInsensitive(this string source, string value)
        {
            if (source == null || value == null) {
                return false;
            }
            // IndexOf returns -1 when the value is absent; an empty value matches at 0, so it
            // yields true.
            if (0 <= source.IndexOf(value,StringComparison.InvariantCultureIgnoreCase)) {
                return true;
            }
            return false;
        } 
    }
}
