/*
 * Walks the BaseType chain upward by recursion, comparing each ancestor with the target either as
 * a Type or by FullName. Only base classes are checked, so a type does not count as derived from
 * itself and interfaces never match. The walk ends with false at a type whose BaseType is null,
 * such as object.
 */
using System;
using System.Reflection;

namespace eElectronicPriceTag.Module.Helper
{
    public  class TypeHelper
    {
        /// <summary>
        /// 判断类型是否继承自父级类型(逐级向上查找父级)
        /// </summary>  
        // type类型  baseType父类型  
        public static bool IsDerivedFrom(Type type,Type baseType)
        {
            if (type == null || baseType == null)
                return false;
            if (type.BaseType == null)
                return false;
            if (type.BaseType == baseType)
                return true;
            return IsDerivedFrom(type.BaseType, baseType);
        }
        // type类型typeName父类型名  
        public static bool IsDerivedFrom(Type type, string baseType)
        {
            if (type == null || baseType == null)
                return false;
            if (type.BaseType == null)
                return false;
            if (type.BaseType.FullName == baseType)
                return true;
            return IsDerivedFrom(type.BaseType, baseType);
        }
    }
}
