/*
 * Helpers that compute validation errors for objects implementing IDataErrorInfo. GetError queries
 * the object's own indexer for each public property and returns the first non-empty message.
 * ValidateProperty checks one property against its DataAnnotations ValidationAttributes and
 * returns the first failing message. Both return null when nothing fails or nothing applies. Both
 * skip Error and the indexer, which reflection exposes as a property named "Item".
 */
using System;
using System.Linq;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using TALBERO.Base;

namespace TALBERO.WPF.ViewModels
{
    public static class IDataErrorInfoExt
    {
        public static string GetError(this IDataErrorInfo dataErrorInfo)
        {
            PropertyInfo[] properties = dataErrorInfo.GetType().GetProperties();

            foreach (PropertyInfo property in properties)
            {
                // Error and the indexer are skipped so the indexer is never asked about the
                // interface's own members.
                if (property.Name == 
                    PropertyExpression.GetName(() => dataErrorInfo.Error) ||   property.Name == "Item")
                    continue;

                // GetProperties does not guarantee an order, so with several failing properties,
                // which message comes first is not fixed.
                string error = dataErrorInfo[property.Name];
                if (!string.IsNullOrEmpty(error))
                    return error;
            }
            return null;
        }

        public static string ValidateProperty(this IDataErrorInfo dataErrorInfo, string propertyName)
        {
            if (propertyName == PropertyExpression.GetName(() => dataErrorInfo.Error))
                return null;

            if (propertyName == "Item")
                return null;

            var propertyInfo = dataErrorInfo.GetType().GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty);

            if (propertyInfo == null)
            {
                return null;
            }

            var attributes = propertyInfo.GetCustomAttributes(true).OfType<ValidationAttribute>();

            // Without validation attributes, the value is never read.
            if (attributes.Count() == 0)
                return null;

            // The value is read through TypeDescriptor, so custom type descriptors on the object
            // apply.
            var propertyValue = TypeDescriptor.GetProperties(dataErrorInfo)[propertyName].GetValue(dataErrorInfo);

            foreach (var attribute in attributes)
            {
                if (!attribute.IsValid(propertyValue))
                {
                    // An empty field name is passed, so a message template such as
                    // RequiredAttribute's "The {0} field is required." ends up with no field name
                    // in it.
                    return attribute.FormatErrorMessage(string.Empty);
                }
            }

            return null;
        }
    }
}
