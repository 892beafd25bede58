// The library's example: calls syvevia on a module folder opened in the toolset stand-in. For each
// name given it creates an item blueprint under a free resref, sets a variable on it, finds it
// again by resref and prints what it finds.
using System;
using System.IO;
using NWN2Toolset;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Blueprints;
using syvevia;

namespace LibraryExample
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: LibraryExample.exe MODULE_FOLDER ITEM_NAME...");
                return 2;
            }
            string folder = Path.GetFullPath(args[0]);
            new NWN2ToolsetMainForm().Module = new NWN2GameModule(Path.GetFileName(folder.TrimEnd(Path.DirectorySeparatorChar)), folder);

            for (int i = 1; i < args.Length; i++)
            {
                string resref = NWNStrings.GetUniqueResRef(args[i], BluePrintType.Item);
                NWN2ItemBlueprint item = CreateBlueprint.CreateItem(args[i], resref, 0, "Examples", false, "", "Example");
                BlueprintVars.AddBluePrintVariable(item, "LEG_EXAMPLE_Number", "Integer", i.ToString(), "Item");

                NWN2ItemBlueprint found = (NWN2ItemBlueprint)BlueprintSearch.FindItemBlueprintByResRef(resref, true, true, true);
                Console.WriteLine("created " + Path.Combine(item.Resource.Repository.DirectoryName, item.Resource.FileName));
                Console.WriteLine("found by resref " + found.ResourceName + ": tag " + found.Tag + ", name " + found.LocalizedName +
                    ", LEG_EXAMPLE_Number = " + BlueprintVars.GetBluePrintVariable(found, "LEG_EXAMPLE_Number", "Integer", "Item"));
            }
            return 0;
        }
    }
}
