/*
 * Extension methods that rename a well log only after checking the new name, and add a channel to
 * a log under a name made unique within that log's channel set.
 */
namespace TALBERO.Data
{
    using System;
    using System.Windows.Controls;

    public static class ObservationValidator
    {
        /// <summary>
        /// Blank names are rejected. Keeping the current name succeeds before the lookup, so a log
        /// never collides with itself. A name already held by another log returns an error
        /// formatted with that name.
        /// </summary>
        public static ValidationResult SetName(this WellLog observation, string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return new ValidationResult(false, Resources.EmptyName);
            }

            if (name == observation.Name)
            {
                return ValidationResult.ValidResult;
            }
            if (GlobalData.Instance.WellLogs.FindByName(name) != null)
            {
                return new ValidationResult(false,
                                            String.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.ObservationNameExist,
                                                          name));
            }

            observation.Name = name;
            return ValidationResult.ValidResult;
        }

        public static void AddCanal(this WellLog observation, Channel canal)
        {
            string excludeName = "";
            // The channel is renamed before it is added, so a duplicate channel name gets a
            // generated unique one.
            string name = observation.CanalSet.GenerateUniqueName(canal.Name, excludeName);
            canal.Name = name;
            observation.AddCanal(canal);
        }

        
    }
}
