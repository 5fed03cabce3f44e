/*
 * Looks up which well log in the shared GlobalData instance owns a given channel, either as a
 * static call or as an extension method on Channel.
 */
namespace TALBERO.Data
{
    using System;
    using System.Linq;

    public static class DataQuery
    {
        public static WellLog FindObservationByCanal(Channel canal)
        {
            return GlobalData.Instance.WellLogs.FirstOrDefault((observation) => observation.CanalSet.Contains(canal));
        }

        public static WellLog GetObservation(this Channel canal)
        {
            return FindObservationByCanal(canal);
        }
    }
}
