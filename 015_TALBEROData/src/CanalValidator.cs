/*
 * Validates a proposed channel name and applies it if it passes. A blank name, or one made only of
 * whitespace, is rejected with a resource message. The channel's current name is accepted without
 * changing anything. A name already used in the owning well log's channel set is rejected with a
 * formatted message. Only in the remaining case is the name assigned.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using System.Globalization;
using TALBERO.Data.PropertyWrappers;
using System.Windows;

namespace TALBERO.Data
{
    /// <summary>
    /// Validation rules for the Canal properties
    /// </summary>
    public static class CanalValidator
    {
        /// <summary>
        /// Try to set the specified name of canal.
        /// </summary>
        /// <param name="canal">The canal.</param>
        /// <param name="name">The name.</param>
        /// <returns>Result of operation.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static ValidationResult SetName(this Channel canal, string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return new ValidationResult(false, Resources.EmptyName);
            }
            else if (name == canal.Name)
            {
                // Returning before the lookup matters, because the channel's own entry in its set
                // could otherwise match and report a clash with itself.
                return ValidationResult.ValidResult;
            }
            else
            {
                WellLog observation = DataQuery.FindObservationByCanal(canal);
                // A channel with no owning well log skips the uniqueness check, so any non-blank
                // name is accepted.
                if (observation != null &&
                    observation.CanalSet.FindByName(name)!=null)
                {
                    return new ValidationResult(false, string.Format(CultureInfo.CurrentCulture, Resources.CanalNameExist, name));
                }
                else
                {
                    // This is the only branch that changes the channel.
                    canal.Name = name;
                    return ValidationResult.ValidResult;
                }
            }
        }
    }
}
