/*
 * Reads and writes named script variables on a game area and on the module's information record,
 * using the same text values and type names as the instance helpers. Each target has add, remove,
 * update and get. Update removes any entry of that name and re-adds it only when the value is
 * non-empty, and get returns "" when nothing can be read. Module variables take only Integer and
 * String.
 */
using System;
using System.Collections.Generic;


using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.IO;

using OEIShared.Utils;
using OEIShared.IO.GFF;

using syvevia;

namespace syvevia
{
    public class ModAreaVars
    {


        //Add Variables
        public static void AddAreaVariable(NWN2GameArea myArea, string sVar, string sType, string sValue)
        {
            NWN2ScriptVariable myVar = new NWN2ScriptVariable();

            myVar.Name = sVar;
            // There is no empty-value or duplicate check here: an empty string throws
            // FormatException for Integer and Float, and a second add of the same name stores a
            // second entry.
            switch (sType)
            {
                case "Integer": { myVar.ValueInt = Convert.ToInt32(sValue); break; }
                case "String": { myVar.ValueString = sValue; break; }
                case "Float": { myVar.ValueFloat = (float)Convert.ToDouble(sValue); break; }
            }

            myArea.Variables.Add(myVar);
        }

        //Remove Variables
        public static void RemoveAreaVariable(NWN2GameArea myArea, string sVar, string sType)
        {
            NWN2ScriptVariable myVar = new NWN2ScriptVariable();

            // Matching is by name only; sType has no effect on which entry goes.
            myVar = myArea.Variables.GetVariable(sVar);
            if (myVar != null)
            {
                myArea.Variables.Remove(myVar);
            }

        }

        //Update Variables
        public static void UpdateAreaVariable(NWN2GameArea myArea, string sVar, string sType, string sValue)
        {

            NWN2ScriptVariable myVar = new NWN2ScriptVariable();

            myVar = myArea.Variables.GetVariable(sVar);
            if (myVar != null)
            {
                myArea.Variables.Remove(myVar);
            }
            // An empty or null value makes the area update a plain removal.
            if (sValue != "" && sValue != null)
            {
                AddAreaVariable(myArea, sVar, sType, sValue);
            }

        }

        //Get Variables
        public static string GetAreaVariable(NWN2GameArea myArea, string sVar, string sType)
        {
            string sReturn = "";
            NWN2ScriptVariable myVar = new NWN2ScriptVariable();
            myVar = myArea.Variables.GetVariable(sVar);
            if (myVar != null)
            {
                // Reads the field chosen by sType without checking the stored type; "" comes back
                // when the name is absent.
                switch (sType)
                {
                    case "String": { sReturn = myVar.ValueString; break; }
                    case "Integer": { sReturn = Convert.ToString(myVar.ValueInt); break; }
                    case "Float": { sReturn = Convert.ToString(myVar.ValueFloat); break; }

                }
            }

            return sReturn;
        }

        //Add Variables
        public static void AddModuleVariable(NWN2ModuleInformation myBluePrint, string sVar, string sType, string sValue)
        {
            NWN2ScriptVariable myVar = new NWN2ScriptVariable();

            myVar.Name = sVar;
            // Only Integer and String are set here, so a Float type name stores the name alone.
            switch (sType)
            {
                case "Integer": { myVar.ValueInt = Convert.ToInt32(sValue); break; }
                case "String": { myVar.ValueString = sValue; break; }
            }

            myBluePrint.Variables.Add(myVar);

        }
        //Remove Variables
        public static void RemoveModuleVariable(NWN2ModuleInformation myBluePrint, string sVar, string sType, string sValue)
        {
            NWN2ScriptVariable myVar = new NWN2ScriptVariable();

            // Removal is by name, and neither sType nor sValue changes which entry goes.
            myVar = myBluePrint.Variables.GetVariable(sVar);
            if (myVar != null)
            {
                myBluePrint.Variables.Remove(myVar);
            }

        }

        //Update Variables
        public static void UpdateModuleVariable(NWN2ModuleInformation myBluePrint, string sVar, string sType, string sValue)
        {

            NWN2ScriptVariable myVar = new NWN2ScriptVariable();

            myVar = myBluePrint.Variables.GetVariable(sVar);
            if (myVar != null)
            {
                myBluePrint.Variables.Remove(myVar);
            }
            if (sValue != "" && sValue != null)
            {
                AddModuleVariable(myBluePrint,  sVar,  sType,  sValue);
            }

        }
        //Return value of the variable;
        public static string GetModuleVariable(NWN2ModuleInformation myBluePrint, string sVar, string sType)
        {
            string sReturn = "";
            NWN2ScriptVariable myVar = new NWN2ScriptVariable();
            myVar = myBluePrint.Variables.GetVariable(sVar);
            if (myVar != null)
            {
                // With no Float case, a Float request on a module variable returns "". PluginInfo
                // relies on an Integer read being non-empty exactly when the variable exists.
                switch (sType)
                {
                    case "String": { sReturn = myVar.ValueString; break; }
                    case "Integer": { sReturn = Convert.ToString(myVar.ValueInt); break; }
                }
            }

            return sReturn;
        }







    }



}
