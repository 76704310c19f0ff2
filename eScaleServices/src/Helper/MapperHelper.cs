/*
 * Shallow copy between two types by reflection, matching properties by name.
 */
namespace eScaleServices.Helper
{
    public static class MapperHelper
    {
        /// <summary>
        /// 按同名同类型的属性复制
        /// </summary>
        public static TDest MapTo<TSource, TDest>(TSource source) where TDest : new()
        {
            var dest = new TDest();
            foreach (var prop in typeof(TSource).GetProperties())
            {
                var target = typeof(TDest).GetProperty(prop.Name);
                // A property is copied when the target is writable and accepts the source type;
                // string to object copies, but int to long does not. Names are case-sensitive, and
                // reference values are shared, not cloned.
                if (target != null && target.CanWrite && prop.CanRead && target.PropertyType.IsAssignableFrom(prop.PropertyType))
                {
                    target.SetValue(dest, prop.GetValue(source));
                }
            }
            return dest;
        }
    }
}
