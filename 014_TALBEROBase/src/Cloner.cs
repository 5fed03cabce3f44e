using System;
using System.Reflection;

namespace TALBERO.Base
{
    /// <summary>
    /// Выполняет клонирование объектов.
    /// </summary>
    public static class Cloner
    {
        /// <summary>
        /// Поверхностное копирование объекта.
        /// </summary>
        /// <param name="source">Объект-источник.</param>
        /// <returns>Скопированный объект.</returns>
        public static Object ShallowCopy(Object source)
        {
            if (source == null) return null;
            // MemberwiseClone is protected on Object, so it is called through reflection. The copy
            // shares every referenced object with the source.
            MethodInfo methodInfo = source.GetType().GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
            object copy = methodInfo.Invoke(source, null);
            return copy;
        }

        /// <summary>
        /// Глубокое копирование объекта через рефлексии.
        /// </summary>
        /// <typeparam name="T">Тип объекта-источника.</typeparam>
        /// <param name="source">Объект-источник.</param>
        /// <returns>Скопированный объект.</returns>
        public static T DeepCopy<T>(T source)
        {
            // Null input gives default(T), and a recursive call for a null field returns null the
            // same way.
            if (source == null) return default(T);
            MethodInfo memberwiseCloneMethod = source.GetType().GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
            T copy = (T)memberwiseCloneMethod.Invoke(source, null);
            BindingFlags bindingFlags = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
            foreach (FieldInfo fieldInfo in typeof(T).GetFields(bindingFlags))
            {
                Object propValue = fieldInfo.GetValue(source);
                fieldInfo.SetValue(copy, DeepCopy<Object>(propValue));
            }
            return copy;
        }
    }
}
