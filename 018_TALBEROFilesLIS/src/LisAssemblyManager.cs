/*
 * After the assembly loads, the format templates are loaded; the before-load hook does nothing.
 */
using TALBERO.Base;

using TALBERO.Tmpl;
using TALBERO.Tmpl.Templates;
using TALBERO.Reading;
using TALBERO.Tmpl.Templates.Parameters;

namespace TALBERO.Files.LIS
{
    public class LisAssemblyManager : AssemblyManager
    {
        public override void AfterAssemblyLoaded()
        {
            FormatTemplates.Load();
        }

        public override void BeforeAssemblyLoaded()
        { }
    }
}
