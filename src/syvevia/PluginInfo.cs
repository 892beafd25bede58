/*
 * Reports the executing assembly's name and version. It also switches a plugin on or off for the
 * open module by toggling an Integer module variable and an optional hak pak entry. Activating
 * adds the variable with 1 and the hak only when each is missing. Deactivating removes whichever
 * of them exists, using the ModAreaVars get to test whether the variable is present.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace syvevia
{
    public class PluginInfo
    {
        public static string GetPluginVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        public static string GetPluginVersionMajMin()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.Major.ToString() +
                    "." + Assembly.GetExecutingAssembly().GetName().Version.Minor.ToString();
        }

        public static string GetPluginName()
        {
            return Assembly.GetExecutingAssembly().GetName().Name;
        }

        public static void SetPluginActive(string sPluginVar, string sHakName, Boolean bActive)
        {
            NWN2Toolset.NWN2.Data.NWN2GameModule myModule = NWN2Toolset.NWN2ToolsetMainForm.App.Module;
            if (bActive != true)
            {
                // An Integer read is "" only when the variable is absent, so this test checks for
                // existence.
                if (ModAreaVars.GetModuleVariable(myModule.ModuleInfo, sPluginVar, "Integer") != "")
                {
                    ModAreaVars.RemoveModuleVariable(myModule.ModuleInfo, sPluginVar, "Integer", "0");
                }
                if (sHakName != "")
                {
                    OEIShared.Utils.HakPak myHak = new OEIShared.Utils.HakPak();
                    myHak.FileName = sHakName;
                    myModule.ModuleInfo.LoadHakPaks();
                    foreach (OEIShared.Utils.HakPak hak in myModule.ModuleInfo.HakPaks)
                    {
                        // Matching is by FileName only. The break ends the loop right after the
                        // removal, so only the first matching entry goes and iteration does not
                        // continue over the changed list.
                        if (hak.FileName == myHak.FileName)
                        {
                            myModule.ModuleInfo.HakPaks.Remove(hak);
                            break;
                        }
                    }
                }
                // The hak list is reloaded after any change, and also when sHakName is empty.
                myModule.ModuleInfo.LoadHakPaks();
            }
            else
            {
                if (ModAreaVars.GetModuleVariable(myModule.ModuleInfo, sPluginVar, "Integer") == "")
                {
                    ModAreaVars.AddModuleVariable(myModule.ModuleInfo, sPluginVar, "Integer", "1");
                }
                if (sHakName != "")
                {
                    OEIShared.Utils.HakPak myHak = new OEIShared.Utils.HakPak();
                    myHak.FileName = sHakName;
                    Boolean bFound = false;
                    foreach (OEIShared.Utils.HakPak hak in myModule.ModuleInfo.HakPaks)
                    {
                        if (hak.FileName == myHak.FileName)
                        {
                            bFound = true;
                            break;
                        }
                    }
                    // The hak is added only when no entry has that file name, so repeated
                    // activation keeps a single entry.
                    if (bFound == false)
                    {
                        myModule.ModuleInfo.HakPaks.Add(myHak);
                    }
                }
                myModule.ModuleInfo.LoadHakPaks();
            }


        }

    }
}
