using System;
using System.Collections.Generic;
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
            return (T)DeepCopy(source, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
        }

        private static Object DeepCopy(Object source, Dictionary<object, object> copies)
        {
            // Null gives null, and a primitive or a string is kept as it is. An object met before
            // gives its one copy, so shared and circular references stay as in the source.
            if (source == null) return null;
            if (source.GetType().IsPrimitive || source is string) return source;
            Object copy;
            if (copies.TryGetValue(source, out copy)) return copy;
            MethodInfo memberwiseCloneMethod = source.GetType().GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
            copy = memberwiseCloneMethod.Invoke(source, null);
            copies.Add(source, copy);
            // The fields of the source's own type and of each base type are copied in turn.
            BindingFlags bindingFlags = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            for (Type type = source.GetType(); type != null; type = type.BaseType)
            {
                foreach (FieldInfo fieldInfo in type.GetFields(bindingFlags))
                {
                    Object propValue = fieldInfo.GetValue(source);
                    fieldInfo.SetValue(copy, DeepCopy(propValue, copies));
                }
            }
            return copy;
        }
    }
}
