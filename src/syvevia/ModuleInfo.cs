/*  Class for accessing current module information.
*/

using System.Windows.Forms;


using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.Handlers;
using NWN2Toolset.NWN2.IO;

using syvevia;



namespace syvevia
{
    public class ModuleInfo
    {
        public static string GetModuleTag()
        {
            // Reads the open module's Name at call time, so the result follows whatever module the
            // toolset has loaded, and passes it through Utility.GetCleanTagString.
            return Utility.GetCleanTagString(NWN2Toolset.NWN2ToolsetMainForm.App.Module.Name);
        }
    }

}
