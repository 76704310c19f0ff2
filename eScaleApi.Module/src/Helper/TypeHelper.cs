/*
 * Tests inheritance by walking a type's base-class chain recursively, against either a Type or a
 * full type name. A type never counts as derived from itself, interfaces are ignored, and null
 * input returns false.
 */
using System;

namespace eScaleApi.Module.Helper
{
    public class TypeHelper
    {
        public static bool IsDerivedFrom(Type type, Type baseType)
        {
            if (type == null || baseType == null) return false;
            if (type.BaseType == null) return false;
            if (type.BaseType == baseType) return true;
            return IsDerivedFrom(type.BaseType, baseType);
        }

        public static bool IsDerivedFrom(Type type, string baseType)
        {
            if (type == null || baseType == null) return false;
            if (type.BaseType == null) return false;
            if (type.BaseType.FullName == baseType) return true;
            return IsDerivedFrom(type.BaseType, baseType);
        }
    }
}
