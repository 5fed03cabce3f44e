using System;
using System.ComponentModel;

using TALBERO.Base.Properties;

namespace TALBERO.Base {
	/// <summary>
	/// Useful extensions to <see cref="Type"/> class.
	/// </summary>
    public static class TypeExtension {
		#region Methods

        /// <summary>
        /// Получить локализованное имя типа.
        /// </summary>
        /// <remarks>
        /// Тип должен быть размечен атрибутом <see cref="NameAttribute"/>. Если нет, то будет возвращено
        /// обычное имя типа.
        /// </remarks>
        /// <param name="type">Получить имя для этого типа.</param>
        /// <returns>
        /// Локализованное имя типа.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// Тип не задан.
        /// </exception>
        public static string GetLocalizedName(this Type type) {
            // The null check comes first so callers get ArgumentNullException rather than a
            // failure inside TypeDescriptor.
            if (type == null) {
                throw new ArgumentNullException("type");
            }

            // TypeDescriptor is used instead of reflection, so attributes added through a type
            // description provider are found as well.
            AttributeCollection attributes = TypeDescriptor.GetAttributes(type);
            // The indexer returns null when the attribute is absent, which selects the fallback
            // path below.
            var nameAttribute = (NameAttribute) attributes[typeof(NameAttribute)];
            if (nameAttribute == null) {
                // Only the short name is returned, without namespace or generic arguments.
                return type.Name;
            }

            return nameAttribute.DisplayName;
        }

        /// <summary>
        /// Создает экземпляр типа.
        /// </summary>
        /// <param name="type">Тип.</param>
        /// <returns>
        /// Экземпляр типа.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// Тип не задан.
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// Метод завершился с исключением. Если свойство <see cref="Exception.InnerException"/> не равно
        /// <c>null</c>, то оно содержит подробности исключения.
        /// </exception>
        public static object CreateInstance(this Type type) {
            if (type == null) {
                throw new ArgumentNullException("type");
            }

            try {
				// This needs a parameterless constructor; any failure, including the lack of one,
				// is wrapped below.
				return Activator.CreateInstance(type);
            }
            catch (Exception e) {
                // The message holds the full type name and the overload used, and the original
                // exception stays as the inner exception.
                string message = type + ".CreateInstance()";
                throw new InvalidOperationException(message, e);
			}
		}

        /// <summary>
        /// Создает экземпляр типа.
        /// </summary>
        /// <param name="type">Тип.</param>
        /// <param name="arguments">Аргументы конструктора.</param>
        /// <returns>Экземпляр типа.</returns>
        /// <exception cref="InvalidOperationException">Метод завершился с исключением. Если свойство
        /// <see cref="Exception.InnerException"/> не равно <c>null</c>, то оно содержит подробности
        /// исключения.</exception>
        public static object CreateInstance(this Type type, params object[] arguments) {
            try {
				// Unlike the other overload, a null type is not checked first, so the exception
				// raised by Activator gets wrapped too.
				return Activator.CreateInstance(type, arguments);
            }
            catch (Exception e) {
                // The text marks that the overload with arguments was used, so the two paths can
                // be told apart in logs.
                string message = type + ".CreateInstance(arguments)";
                throw new InvalidOperationException(message, e);
			}
		}
		#endregion
	}
}
