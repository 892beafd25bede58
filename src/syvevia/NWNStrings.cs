/*
 * Produces a resource reference for a new creature, placeable or item blueprint that no existing
 * blueprint of that kind already uses. The name is passed through Utility.GetCleanTagString and
 * returned as is when no blueprint matches. Otherwise a counter starting at 0 is appended to the
 * raw name, and the result is cleaned again and searched, until the search finds no match.
 */
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.IO;
using NWN2Toolset.Handlers;

using syvevia;

using System.Windows.Forms;

namespace syvevia
{
    public class NWNStrings
    {
        public static string GetUniqueResRef(string sName, BluePrintType myType)
        {
            int j = 0;
            string sReturn = Utility.GetCleanTagString(sName);
            // Any other blueprint type skips every search and gets the cleaned name back
            // unchecked.
            switch (myType)
            {
                case BluePrintType.Creature:
                    if (BlueprintSearch.FindCreatureBlueprintByResRef(sReturn, true, true, true) == null)
                    {
                        return sReturn;
                    }
                    // The suffix is added before cleaning, so with "Chest" and "Chest0" taken the
                    // result is "Chest1". Each try repeats the full blueprint search.
                    sReturn = Utility.GetCleanTagString(sName + j.ToString());
                    while (BlueprintSearch.FindCreatureBlueprintByResRef(sReturn, true, true, true) != null)
                    {
                        j++;
                        sReturn = Utility.GetCleanTagString(sName + j.ToString());
                    }
                    break;
                case BluePrintType.Placeable:
                    if (BlueprintSearch.FindPlaceableBlueprintByResRef(sReturn, true, true, true) == null)
                    {
                        return sReturn;
                    }
                    sReturn = Utility.GetCleanTagString(sName + j.ToString());
                    while (BlueprintSearch.FindPlaceableBlueprintByResRef(sReturn, true, true, true) != null)
                    {
                        j++;
                        sReturn = Utility.GetCleanTagString(sName + j.ToString());
                    }
                    break;
                case BluePrintType.Item:
                    if (BlueprintSearch.FindItemBlueprintByResRef(sReturn, true, true, true) == null)
                    {
                        return sReturn;
                    }
                    sReturn = Utility.GetCleanTagString(sName + j.ToString());
                    while (BlueprintSearch.FindItemBlueprintByResRef(sReturn, true, true, true) != null)
                    {
                        j++;
                        sReturn = Utility.GetCleanTagString(sName + j.ToString());
                    }
                    break;
            }

            return sReturn;
        }








    }




}
