/*
 * Two small helpers: one returns the DescriptionAttribute text of an enum value, falling back to
 * the value's name, and one is an equality comparer that treats two objects as equal only when
 * they are the same instance.
 */
using System;
using System.Collections.Generic;

namespace Rendanex.Classes
{
    public static class ReflectionHelpers
    {
        public static string GetCustomDescription(object objEnum)
        {
            // A combined flags value or a number with no named member has no matching field, so
            // its ToString text is returned instead.
            var fi = objEnum.GetType().GetField(objEnum.ToString());
            if (fi == null) return objEnum.ToString();
            var attributes = (System.ComponentModel.DescriptionAttribute[])fi.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);
            return (attributes.Length > 0) ? attributes[0].Description : objEnum.ToString();
        }
        public static string Description(this Enum value)
        {
            return GetCustomDescription(value);
        }
    }
    public class ReferenceEqualityComparer : EqualityComparer<Object>
    {
        public override bool Equals(object x, object y)
        {
            return x == y;
        }
        public override int GetHashCode(Object obj)
        {
            // The identity hash ignores any GetHashCode override, keeping hashing consistent with
            // the instance-only Equals above.
            return obj == null ? 0 : System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
        }
    }
}
