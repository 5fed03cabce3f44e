/*
 * Adds a well log to a project after renaming it to a name unique among the project's WellLogs.
 */
using TALBERO.Base;

namespace TALBERO.Data
{
    public static class GlobalDataValidator
    {
        public static void AddObservation(this GlobalData project, WellLog observation)
        {
            var tag = "";
            var newName = project.WellLogs.GenerateUniqueName(observation.Name, tag);
            observation.Name = newName;
            project.AddLog(observation);
        }
    }
}
