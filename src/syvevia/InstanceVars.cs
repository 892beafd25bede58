/*
 * Reads and writes named script variables on placed instances of four kinds: placeables,
 * waypoints, doors and triggers. Each of the four public methods switches on a kind string, casts
 * the instance and hands it to a private helper for that kind. Every helper works on that
 * instance's Variables collection. Values cross the boundary as text and are converted by a type
 * name of "Integer", "String" or "Float". Update is built as remove then add, so passing an empty
 * value deletes the variable, and Get returns an empty string whenever no value can be read.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.IO;

using OEIShared.Utils;
using OEIShared.IO.GFF;

using syvevia;

namespace syvevia
{
    /// <summary>
    /// Holds no state of its own; every method works on the Variables collection of the instance
    /// passed in.
    /// </summary>
    public class InstanceVars
    {

        //Add variable to instance
        public static void AddInstanceVariable(INWN2Instance myBluePrint, string sVar, string sType, string sValue, string myInstanceType)
        {
            // Kind names are matched exactly and case-sensitively, so any other string, such as
            // "Creature" or "wp", falls through and nothing is added. The kind must match the
            // instance's real class, because the as cast yields null for any other class.
            switch (myInstanceType)
            {
                case "Placeable":
                    {
                        AddPlaceableInstanceVariable(myBluePrint as NWN2PlaceableInstance, sVar, sType, sValue); break;
                    }
                case "WP":
                    {
                        AddWPInstanceVariable(myBluePrint as NWN2WaypointInstance, sVar, sType, sValue); break;
                    }
                case "Door":
                    {
                        AddDoorInstanceVariable(myBluePrint as NWN2DoorInstance, sVar, sType, sValue); break;
                    }
                case "Trigger":
                    {
                        AddTriggerInstanceVariable(myBluePrint as NWN2TriggerInstance, sVar, sType, sValue); break;
                    }
            }
        }
        //Remove variable from instance
        public static void RemoveInstanceVariable(INWN2Instance myBluePrint, string sVar, string sType, string myInstanceType)
        {
            // Kind matching is the same exact, case-sensitive match as for adding; sType is passed
            // along, but removal picks the variable by name only.
            switch (myInstanceType)
            {
                case "Placeable":
                    {
                        RemovePlaceableInstanceVariable(myBluePrint as NWN2PlaceableInstance, sVar, sType); break;
                    }
                case "WP":
                    {
                        RemoveWPInstanceVariable(myBluePrint as NWN2WaypointInstance, sVar, sType); break;
                    }
                case "Door":
                    {
                        RemoveDoorInstanceVariable(myBluePrint as NWN2DoorInstance, sVar, sType); break;
                    }
                case "Trigger":
                    {
                        RemoveTriggerInstanceVariable(myBluePrint as NWN2TriggerInstance, sVar, sType); break;
                    }
            }

        }
        //Update variable in instance
        public static void UpdateInstanceVariable(INWN2Instance myBluePrint, string sVar, string sType, string sValue, string myInstanceType)
        {
            // An unmatched kind string leaves the instance untouched, and a matched one replaces
            // the existing entry rather than editing it.
            switch (myInstanceType)
            {
                case "Placeable":
                    {
                        UpdatePlaceableInstanceVariable(myBluePrint as NWN2PlaceableInstance, sVar, sType, sValue); break;
                    }
                case "WP":
                    {
                        UpdateWPInstanceVariable(myBluePrint as NWN2WaypointInstance, sVar, sType, sValue); break;
                    }
                case "Door":
                    {
                        UpdateDoorInstanceVariable(myBluePrint as NWN2DoorInstance, sVar, sType, sValue); break;
                    }
                case "Trigger":
                    {
                        UpdateTriggerInstanceVariable(myBluePrint as NWN2TriggerInstance, sVar, sType, sValue); break;
                    }
            }
        }
        //Return value of the variable;
        public static string GetInstanceVariable(INWN2Instance myBluePrint, string sVar, string sType, string myInstanceType)
        {
            // Stays "" when the kind string matches no case, so unknown kinds read as an empty
            // value.
            string sReturn = "";
            switch (myInstanceType)
            {
                case "Placeable":
                    {
                        sReturn = GetPlaceableInstanceVariable(myBluePrint as NWN2PlaceableInstance, sVar, sType); break;
                    }
                case "WP":
                    {
                        sReturn = GetWPInstanceVariable(myBluePrint as NWN2WaypointInstance, sVar, sType); break;
                    }
                case "Door":
                    {
                        sReturn = GetDoorInstanceVariable(myBluePrint as NWN2DoorInstance, sVar, sType); break;
                    }
                case "Trigger":
                    {
                        sReturn = GetTriggerInstanceVariable(myBluePrint as NWN2TriggerInstance, sVar, sType); break;
                    }
            }
            return sReturn;
        }

        //Add Variables - WP
        private static void AddWPInstanceVariable(NWN2WaypointInstance  myBluePrint, string sVar, string sType, string sValue)
        {
            // An empty value adds nothing. A null value passes this test, and Convert turns a null
            // string into 0 for Integer and Float.
            if (sValue != "")
            {
                NWN2ScriptVariable myVar = new NWN2ScriptVariable();

                myVar.Name = sVar;
                // Only the field that matches sType is set, so an unrecognised type name adds a
                // variable with a name and no value. Non-numeric text throws FormatException from
                // Convert for Integer and Float. Float parses with the current culture before
                // narrowing, so "2.5" becomes 2.5f where the dot is the decimal separator.
                switch (sType)
                {
                    case "Integer": { myVar.ValueInt = Convert.ToInt32(sValue); break; }
                    case "String": { myVar.ValueString = sValue; break; }
                    case "Float": { myVar.ValueFloat = (float)Convert.ToDouble(sValue); break; }
                }

                // No check is made for an existing variable of the same name, so calling add twice
                // stores two entries; the update path avoids that by removing first.
                myBluePrint.Variables.Add(myVar);
            }
        }

        //Remove Variables - WP
        private static void RemoveWPInstanceVariable(NWN2WaypointInstance myBluePrint, string sVar, string sType)
        {
            NWN2ScriptVariable myVar = new NWN2ScriptVariable();

            // The lookup result replaces the freshly made object. The lookup goes by name alone,
            // so sType has no effect on which variable is removed.
            myVar = myBluePrint.Variables.GetVariable(sVar);
            if (myVar != null)
            {
                myBluePrint.Variables.Remove(myVar);
            }

        }

        //Update Variables - WP
        private static void UpdateWPInstanceVariable(NWN2WaypointInstance myBluePrint, string sVar, string sType, string sValue)
        {

            NWN2ScriptVariable myVar = new NWN2ScriptVariable();

            // The old entry is removed whatever its stored type, so an update can also change a
            // variable from Integer to String.
            myVar = myBluePrint.Variables.GetVariable(sVar);
            if (myVar != null)
            {
                myBluePrint.Variables.Remove(myVar);
            }
            // An empty or null value stops after the removal, which makes update a delete.
            // Otherwise the add re-creates the variable; for example, UpdateInstanceVariable(wp,
            // "Count", "Integer", "5", "WP") leaves one Count variable holding 5.
            if (sValue != "" && sValue != null)
            {
                AddWPInstanceVariable(myBluePrint, sVar, sType, sValue);
            }
        }

        private static string GetWPInstanceVariable(NWN2WaypointInstance myBluePrint, string sVar, string sType)
        {
            string sReturn = "";
            NWN2ScriptVariable myVar = new NWN2ScriptVariable();
            myVar = myBluePrint.Variables.GetVariable(sVar);
            
            if (myVar != null)
            {
                // sType picks which stored field is read and is not compared with the type the
                // variable was saved under. Numbers are formatted with the current culture.
                switch (sType)
                {
                    case "String": { sReturn = myVar.ValueString; break; }
                    case "Integer": { sReturn = Convert.ToString(myVar.ValueInt); break; }
                    case "Float": { sReturn = Convert.ToString(myVar.ValueFloat); break; }
                }

            }

            // "" comes back both for a missing variable and for an unrecognised type name, so
            // callers cannot tell these apart from an empty String value.
            return sReturn;

        }


        //Add Variables
        private static void AddDoorInstanceVariable(NWN2DoorInstance myBluePrint, string sVar, string sType, string sValue)
        {
            // The door add follows the same rules as the waypoint add: an empty value adds
            // nothing, and an existing name is not checked.
            if (sValue != "")
            {
                NWN2ScriptVariable myVar = new NWN2ScriptVariable();

                myVar.Name = sVar;
                switch (sType)
                {
                    case "Integer": { myVar.ValueInt = Convert.ToInt32(sValue); break; }
                    case "String": { myVar.ValueString = sValue; break; }
                    case "Float": { myVar.ValueFloat = (float)Convert.ToDouble(sValue); break; }
                }

                myBluePrint.Variables.Add(myVar);
            }
        }

        //Remove Variables
        private static void RemoveDoorInstanceVariable(NWN2DoorInstance myBluePrint, string sVar, string sType)
        {
            NWN2ScriptVariable myVar = new NWN2ScriptVariable();

            myVar = myBluePrint.Variables.GetVariable(sVar);
            if (myVar != null)
            {
                myBluePrint.Variables.Remove(myVar);
            }

        }

        //Update Variables
        private static void UpdateDoorInstanceVariable(NWN2DoorInstance myBluePrint, string sVar, string sType, string sValue)
        {

            NWN2ScriptVariable myVar = new NWN2ScriptVariable();

            // Removing first keeps one entry per name on the door, and it also lets an update
            // change the stored type.
            myVar = myBluePrint.Variables.GetVariable(sVar);
            if (myVar != null)
            {
                myBluePrint.Variables.Remove(myVar);
            }
            if (sValue != "" && sValue != null)
            {
                AddDoorInstanceVariable(myBluePrint, sVar, sType, sValue);
            }
        }

        private static string GetDoorInstanceVariable(NWN2DoorInstance myBluePrint, string sVar, string sType)
        {
            string sReturn = "";
            NWN2ScriptVariable myVar = new NWN2ScriptVariable();
            myVar = myBluePrint.Variables.GetVariable(sVar);
            if (myVar != null)
            {
                // Reads the field named by sType, formatted with the current culture, and returns
                // "" for a missing variable or an unknown type name.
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
        private static void AddTriggerInstanceVariable(NWN2TriggerInstance myBluePrint, string sVar, string sType, string sValue)
        {
                // There is no empty-value test here, so an empty Integer string throws
                // FormatException from Convert; the update path screens out empty values before
                // calling.
                NWN2ScriptVariable myVar = new NWN2ScriptVariable();

                myVar.Name = sVar;
                // Only Integer and String are set; any other type name, Float included, stores a
                // variable with just its name.
                switch (sType)
                {
                    case "Integer": { myVar.ValueInt = Convert.ToInt32(sValue); break; }
                    case "String": { myVar.ValueString = sValue; break; }
                }

                myBluePrint.Variables.Add(myVar);
        }

        //Remove Variables
        private static void RemoveTriggerInstanceVariable(NWN2TriggerInstance myBluePrint, string sVar, string sType)
        {
            NWN2ScriptVariable myVar = new NWN2ScriptVariable();

            myVar = myBluePrint.Variables.GetVariable(sVar);
            if (myVar != null)
            {
                myBluePrint.Variables.Remove(myVar);
            }

        }

        //Update Variables
        private static void UpdateTriggerInstanceVariable(NWN2TriggerInstance myBluePrint, string sVar, string sType, string sValue)
        {

            NWN2ScriptVariable myVar = new NWN2ScriptVariable();

            // A trigger update removes by name and re-adds only a non-empty value, so it never
            // reaches the empty-string case in the add.
            myVar = myBluePrint.Variables.GetVariable(sVar);
            if (myVar != null)
            {
                myBluePrint.Variables.Remove(myVar);
            }
            if (sValue != "" && sValue != null)
            {
                AddTriggerInstanceVariable(myBluePrint, sVar, sType, sValue);
            }
        }

        private static string GetTriggerInstanceVariable(NWN2TriggerInstance myBluePrint, string sVar, string sType)
        {
            string sReturn = "";
            NWN2ScriptVariable myVar = new NWN2ScriptVariable();
            myVar = myBluePrint.Variables.GetVariable(sVar);
            if (myVar != null)
            {
                // With no Float case, a Float read on a trigger returns "" even when the variable
                // exists.
                switch (sType)
                {
                    case "String": { sReturn = myVar.ValueString; break; }
                    case "Integer": { sReturn = Convert.ToString(myVar.ValueInt); break; }
                }

            }

            return sReturn;

        }





        //Add Variables
        private static void AddPlaceableInstanceVariable(NWN2PlaceableInstance myBluePrint, string sVar, string sType, string sValue)
        {
            // As with triggers there is no empty-value test, but Float is converted as it is for
            // waypoints and doors. A direct add with an empty Integer or Float value throws
            // FormatException.
            NWN2ScriptVariable myVar = new NWN2ScriptVariable();

            myVar.Name = sVar;
            switch (sType)
            {
                case "Integer": { myVar.ValueInt = Convert.ToInt32(sValue); break; }
                case "String": { myVar.ValueString = sValue; break; }
                case "Float": { myVar.ValueFloat = (float)Convert.ToDouble(sValue); break; }
            }

            myBluePrint.Variables.Add(myVar);
        }

        //Remove Variables
        private static void RemovePlaceableInstanceVariable(NWN2PlaceableInstance myBluePrint, string sVar, string sType)
        {
            NWN2ScriptVariable myVar = new NWN2ScriptVariable();

            myVar = myBluePrint.Variables.GetVariable(sVar);
            if (myVar != null)
            {
                myBluePrint.Variables.Remove(myVar);
            }

        }

        //Update Variables
        private static void UpdatePlaceableInstanceVariable(NWN2PlaceableInstance myBluePrint, string sVar, string sType, string sValue)
        {

            NWN2ScriptVariable myVar = new NWN2ScriptVariable();

            myVar = myBluePrint.Variables.GetVariable(sVar);
            if (myVar != null)
            {
                myBluePrint.Variables.Remove(myVar);
            }
            // Only the update path screens out empty and null values before a placeable add.
            if (sValue != "" && sValue != null)
            {
                AddPlaceableInstanceVariable(myBluePrint, sVar, sType, sValue);
            }
        }

        private static string GetPlaceableInstanceVariable(NWN2PlaceableInstance myBluePrint, string sVar, string sType)
        {
            string sReturn = "";
            NWN2ScriptVariable myVar = new NWN2ScriptVariable();
            myVar = myBluePrint.Variables.GetVariable(sVar);
            if (myVar != null)
            {
                // Reads the field chosen by sType without checking the stored type, and returns ""
                // for a missing variable.
                switch (sType)
                {
                    case "String": { sReturn = myVar.ValueString; break; }
                    case "Integer": { sReturn = Convert.ToString(myVar.ValueInt); break; }
                    case "Float": { sReturn = Convert.ToString(myVar.ValueFloat); break; }
                }

            }

            return sReturn;

        }





    }


}
