/*
 * Unwraps Nullable<T> to T and returns any other type unchanged, so enum checks also work for
 * nullable enum properties.
 */
using System;

namespace Apex
{
    public static class EnumExtensions
    {
        public static Type MakeNonNullable(this Type type)
        {
            return (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
                ? type.GetGenericArguments()[0]
                : type;
        }
    }
}
