using System;
using System.Reflection;

namespace PrinterPreferences
{
    /// <summary>
    ///     Extension to assist with copying a class
    /// </summary>
    public static class Ext
    {
        /// <summary>
        /// Extension to assist with copying a class
        /// </summary>
        /// <typeparam name="T">Data type that needs to be copied</typeparam>
        /// <param name="source">Source data</param>
        /// <param name="target">Target Data to copy to. This will be updated with new values</param>
        /// <returns>Void</returns>
        public static void CopyAllTo<T>(this T source, T target)
        {
            // This reflects over the static type T, so members that exist only on a derived
            // runtime type are not copied.
            Type t = typeof (T);
            foreach (var sourceProperty in t.GetProperties())
            {
                PropertyInfo targetProp = t.GetProperty(sourceProperty.Name);
                // Getter-only properties are skipped. Values are assigned directly, so
                // reference-typed values end up shared rather than cloned.
                if (targetProp != null && targetProp.CanWrite)
                    targetProp.SetValue(target, sourceProperty.GetValue(source, null), null);
            }
            foreach (var fld in t.GetFields())
            {
                FieldInfo targetField = t.GetField(fld.Name);
                targetField.SetValue(target, fld.GetValue(source));
            }
        }
    }
}
