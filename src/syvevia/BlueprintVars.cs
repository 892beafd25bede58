using System;
using System.Collections.Generic;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Data;


namespace syvevia
{
    /// <summary>
    /// Dispatches reads and writes of script variables to one handler per blueprint kind. The kind
    /// strings are "Item", "Placeable", "NPC" and "Trigger", and the value types are "Integer",
    /// "String" and "Float". Matching is case-sensitive, and any other kind string falls through
    /// and does nothing.
    /// </summary>
    public class BlueprintVars
    {
        //Adds a variable to any BluePrint
        //Requires the BP, Variable name, variable type as a string, value, BP type as a string
        public static void AddBluePrintVariable(INWN2Blueprint myBluePrint, string sVariableName, string sVariableType, string sValue, string sBluePrintType)
        {
            // Creatures are selected with "NPC", not "Creature". If myBluePrint is not the class
            // that matches the kind string, the cast throws InvalidCastException.
            switch (sBluePrintType)
            {
                case "Item":
                    AddItemVariable((NWN2ItemBlueprint)myBluePrint, sVariableName, sVariableType, sValue);
                    break;
                case "Placeable":
                    AddPlaceableVariable((NWN2PlaceableBlueprint)myBluePrint, sVariableName, sVariableType, sValue);
                    break;
                case "NPC":
                    AddCreatureVariable((NWN2CreatureBlueprint)myBluePrint, sVariableName, sVariableType, sValue);
                    break;
                case "Trigger":
                    AddTriggerVariable((NWN2TriggerBlueprint)myBluePrint, sVariableName, sVariableType, sValue);
                    break;
            }
        }
        //Removes a variable from any BluePrint
        //Requires the BP, Variable name, variable type as a string, BP type as a string
        public static string RemoveBluePrintVariable(INWN2Blueprint myBluePrint, string sVariableName, string sVariableType, string sBluePrintType)
        {
            // This stays empty on every path, so the return value carries no result.
            string sReturn = "";
            switch (sBluePrintType)
            {
                case "Item":
                    RemoveItemVariable((NWN2ItemBlueprint)myBluePrint, sVariableName, sVariableType);
                    break;
                case "Placeable":
                    RemovePlaceableVariable((NWN2PlaceableBlueprint)myBluePrint, sVariableName, sVariableType);
                    break;
                case "NPC":
                    RemoveCreatureVariable((NWN2CreatureBlueprint)myBluePrint, sVariableName, sVariableType);
                    break;
                case "Trigger":
                    RemoveTriggerVariable((NWN2TriggerBlueprint)myBluePrint, sVariableName, sVariableType);
                    break;
            }
            // The caller cannot tell from this value whether anything was removed.
            return sReturn;
        }

        //Updates a variable on any BluePrint
        //Requires the BP, Variable name, variable type as a string, value (string, converted if needed), BP type as a string
        public static void UpdateBluePrintVariable(INWN2Blueprint myBluePrint, string sVariableName, string sVariableType, string sValue, string sBluePrintType)
        {
            // Update removes any variable with this name and then adds it again. An empty or null
            // sValue therefore deletes the variable.
            switch (sBluePrintType)
            {
                case "Item":
                    UpdateItemVariable((NWN2ItemBlueprint)myBluePrint, sVariableName, sVariableType, sValue);
                    break;
                case "Placeable":
                    UpdatePlaceableVariable((NWN2PlaceableBlueprint)myBluePrint, sVariableName, sVariableType, sValue);
                    break;
                case "NPC":
                    UpdateCreatureVariable((NWN2CreatureBlueprint)myBluePrint, sVariableName, sVariableType, sValue);
                    break;
                case "Trigger":
                    UpdateTriggerVariable((NWN2TriggerBlueprint)myBluePrint, sVariableName, sVariableType, sValue);
                    break;
            }
        }
        //Returns the value of a bluePrint variable as a string
        //Requires the BP, Variable name, variable type as a string, BP type as a string
        public static string GetBluePrintVariable(INWN2Blueprint myBluePrint, string sVariableName, string sVariableType, string sBluePrintType)
        {
            // Returns "" when the kind string is unknown, when the variable is missing, or when
            // the type string is unknown. An empty result therefore cannot be told apart from a
            // stored empty string.
            string sReturn = "";
            switch (sBluePrintType)
            {
                case "Item":
                    sReturn = GetItemVariable((NWN2ItemBlueprint)myBluePrint, sVariableName, sVariableType);
                    break;
                case "Placeable":
                    sReturn = GetPlaceableVariable((NWN2PlaceableBlueprint)myBluePrint, sVariableName, sVariableType);
                    break;
                case "NPC":
                    sReturn = GetCreatureVariable((NWN2CreatureBlueprint)myBluePrint, sVariableName, sVariableType);
                    break;
                case "Trigger":
                    sReturn = GetTriggerVariable((NWN2TriggerBlueprint)myBluePrint, sVariableName, sVariableType);
                    break;
            }
            return sReturn;
        }

        //Creature BP Specific variables
        //Adds a variable to a creature blueprint
        //Requires the BP, Variable name, variable type as a string, value
        static void AddCreatureVariable(NWN2CreatureBlueprint myBluePrint, string sVar, string sType, string sValue)
        {
            NWN2ScriptVariable newVar = new NWN2ScriptVariable();
            newVar.Name = sVar;
            // With an unknown type string, the variable is still added with its name and whatever
            // default value it was constructed with.
            switch (sType)
            {
                case "Integer":
                    newVar.ValueInt = Convert.ToInt32(sValue);
                    break;
                case "String":
                    newVar.ValueString = sValue;
                    break;
                case "Float":
                    // The value is parsed as a double and then narrowed to float, so precision can
                    // drop. For example, "0.1" is stored as roughly 0.100000001.
                    newVar.ValueFloat = (float)Convert.ToDouble(sValue);
                    break;
            } //switch
            // Nothing checks for an existing variable here, so adding the same name twice can
            // leave duplicates. Update removes the old one first to avoid this.
            myBluePrint.Variables.Add(newVar);
        }//add var
        //Removes a variable from a creature blueprint
        //Requires the BP, Variable name, variable type as a string
        static void RemoveCreatureVariable(NWN2CreatureBlueprint myBluePrint, string sVar, string sType)
        {
            NWN2ScriptVariable newVar = new NWN2ScriptVariable();
            //Check if the variable exists. If it does, it will delete it and we can move along.
            //If it is a null value, then we can just continue
            newVar = myBluePrint.Variables.GetVariable(sVar);
            // GetVariable returns null when the name is absent, so removing a missing variable
            // does nothing. The type argument plays no part in the lookup.
            if (newVar != null)
            {
                myBluePrint.Variables.Remove(newVar);
            }
        }

        //Updates a variable on a creature blueprint
        //Requires the BP, Variable name, variable type as a string, value
        static void UpdateCreatureVariable(NWN2CreatureBlueprint myBluePrint, string sVar, string sType, string sValue)
        {
            NWN2ScriptVariable newVar = new NWN2ScriptVariable();
            //Check if the variable exists. If it does, delete it.
            //If it is a null value, then we can just continue
            newVar = myBluePrint.Variables.GetVariable(sVar);
            // The removal happens before the add, so that the re-added variable replaces the old
            // one instead of sitting beside it.
            if (newVar != null)
            {
                myBluePrint.Variables.Remove(newVar);
            }
            //Only add a variable back in if the value isn't set to a null value
            if (sValue != "" && sValue != null)
            {
                AddCreatureVariable(myBluePrint, sVar, sType, sValue);
            }
        }//updateCreatureVar

        //Gets a variable from a creature blueprint
        //Requires the BP, Variable name, variable type as a string
        //Returns blueprint variable value as a string
        static string GetCreatureVariable(NWN2CreatureBlueprint myBluePrint, string sVar, string sType)
        {
            string sReturn = "";
            NWN2ScriptVariable newVar = new NWN2ScriptVariable();
            newVar = myBluePrint.Variables.GetVariable(sVar);
            if (newVar != null)
            {
                // The type string only chooses which value field is read. It is not compared with
                // what was stored, so asking for the wrong type returns that field's default
                // value.
                switch (sType)
                {
                    case "String":
                        sReturn = newVar.ValueString;
                        break;
                    case "Integer":
                        sReturn = Convert.ToString(newVar.ValueInt);
                        break;
                    case "Float":
                        // The float is formatted with the current culture, and round-trips through
                        // Add only under the same culture.
                        sReturn = Convert.ToString(newVar.ValueFloat);
                        break;
                } //switch
            }
            return sReturn;
        }//getCreatureVariable


        //Placeable Variables
        //Adds a variable to a placeable blueprint
        //Requires the BP, Variable name, variable type as a string, value
        static void AddPlaceableVariable(NWN2PlaceableBlueprint myBluePrint, string sVar, string sType, string sValue)
        {
            NWN2ScriptVariable newVar = new NWN2ScriptVariable();
            // Same parsing rules as the creature version. Bad numeric text throws, and an unknown
            // type adds a variable with default values.
            newVar.Name = sVar;
            switch (sType)
            {
                case "Integer":
                    newVar.ValueInt = Convert.ToInt32(sValue);
                    break;
                case "String":
                    newVar.ValueString = sValue;
                    break;
                case "Float":
                    newVar.ValueFloat = (float)Convert.ToDouble(sValue);
                    break;
            } //switch
            // Duplicate names are possible if this is called directly instead of through update.
            myBluePrint.Variables.Add(newVar);
        }//add var
        //Removes a variable from a placeable blueprint
        //Requires the BP, Variable name, variable type as a string
        static void RemovePlaceableVariable(NWN2PlaceableBlueprint myBluePrint, string sVar, string sType)
        {
            NWN2ScriptVariable newVar = new NWN2ScriptVariable();
            //Check if the variable exists. If it does, it will delete it and we can move along.
            //If it is a null value, then we can just continue
            newVar = myBluePrint.Variables.GetVariable(sVar);
            // A missing name is ignored, so removal can safely be repeated.
            if(newVar != null)
            {
                myBluePrint.Variables.Remove(newVar);
            }
        }
        //Updates a variable on a placeable blueprint
        //Requires the BP, Variable name, variable type as a string, value
        static void UpdatePlaceableVariable(NWN2PlaceableBlueprint myBluePrint, string sVar, string sType, string sValue)
        {
            NWN2ScriptVariable newVar = new NWN2ScriptVariable();
            //Check if the variable exists. If it does, delete it.
            //If it is a null value, then we can just continue
            newVar = myBluePrint.Variables.GetVariable(sVar);
            if (newVar != null)
            {
                myBluePrint.Variables.Remove(newVar);
            }
            //Only add a variable back in if the value isn't set to a null value
            if (sValue != "" && sValue != null)
            {
                AddPlaceableVariable(myBluePrint, sVar, sType, sValue);
            }
        }//updatePlaceableVar

        //Gets a variable from a placeable blueprint
        //Requires the BP, Variable name, variable type as a string
        //Returns blueprint variable value as a string
        static string GetPlaceableVariable(NWN2PlaceableBlueprint myBluePrint, string sVar, string sType)
        {
            string sReturn = "";
            NWN2ScriptVariable newVar = new NWN2ScriptVariable();
            newVar = myBluePrint.Variables.GetVariable(sVar);
            if (newVar != null)
            {
                // Missing variables and unknown types both give "".
                switch (sType)
                {
                    case "String":
                        sReturn = newVar.ValueString;
                        break;
                    case "Integer":
                        sReturn = Convert.ToString(newVar.ValueInt);
                        break;
                    case "Float":
                        sReturn = Convert.ToString(newVar.ValueFloat);
                        break;
                } //switch
            }
            return sReturn;
        }//getPlaceableVariable


        //Item Variables
        //Adds a variable to an item blueprint
        //Requires the BP, Variable name, variable type as a string, value
        static void AddItemVariable(NWN2ItemBlueprint myBluePrint, string sVar, string sType, string sValue)
        {
            NWN2ScriptVariable newVar = new NWN2ScriptVariable();
            newVar.Name = sVar;
            // Same parsing rules as for creatures. Integer and float text is read in the current
            // culture.
            switch (sType)
            {
                case "Integer":
                    newVar.ValueInt = Convert.ToInt32(sValue);
                    break;
                case "String":
                    newVar.ValueString = sValue;
                    break;
                case "Float":
                    newVar.ValueFloat = (float)Convert.ToDouble(sValue);
                    break;
            } //switch
            // Nothing here prevents a second variable with the same name.
            myBluePrint.Variables.Add(newVar);
        }//add var
        //Removes a variable from an item blueprint
        //Requires the BP, Variable name, variable type as a string
        static void RemoveItemVariable(NWN2ItemBlueprint myBluePrint, string sVar, string sType)
        {
            NWN2ScriptVariable newVar = new NWN2ScriptVariable();
            //Check if the variable exists. If it does, it will delete it and we can move along.
            //If it is a null value, then we can just continue
            newVar = myBluePrint.Variables.GetVariable(sVar);
            // A null lookup means the variable is absent, and nothing changes.
            if (newVar != null)
            {
                myBluePrint.Variables.Remove(newVar);
            }
        }
        //Updates a variable on an item blueprint
        //Requires the BP, Variable name, variable type as a string, value
        static void UpdateItemVariable(NWN2ItemBlueprint myBluePrint, string sVar, string sType, string sValue)
        {
            NWN2ScriptVariable newVar = new NWN2ScriptVariable();
            //Check if the variable exists. If it does, delete it.
            //If it is a null value, then we can just continue
            newVar = myBluePrint.Variables.GetVariable(sVar);
            if (newVar != null)
            {
                myBluePrint.Variables.Remove(newVar);
            }
            //Only add a variable back in if the value isn't set to a null value
            if (sValue != "" && sValue != null)
            {
                AddItemVariable(myBluePrint, sVar, sType, sValue);
            }
        }//updateItemVar

        //Gets a variable from an item blueprint
        //Requires the BP, Variable name, variable type as a string
        //Returns blueprint variable value as a string
        static string GetItemVariable(NWN2ItemBlueprint myBluePrint, string sVar, string sType)
        {
            string sReturn = "";
            NWN2ScriptVariable newVar = new NWN2ScriptVariable();
            newVar = myBluePrint.Variables.GetVariable(sVar);
            if (newVar != null)
            {
                // The type only picks which field to format.
                switch (sType)
                {
                    case "String":
                        sReturn = newVar.ValueString;
                        break;
                    case "Integer":
                        sReturn = Convert.ToString(newVar.ValueInt);
                        break;
                    case "Float":
                        sReturn = Convert.ToString(newVar.ValueFloat);
                        break;
                } //switch
            }
            return sReturn;
        }//getItemVariable

        //Trigger specific Variables

        //Adds a variable to a trigger blueprint
        //Requires the BP, Variable name, variable type as a string, value
        static void AddTriggerVariable(NWN2TriggerBlueprint myBluePrint, string sVar, string sType, string sValue)
        {
            NWN2ScriptVariable newVar = new NWN2ScriptVariable();
            newVar.Name = sVar;
            // Same parsing rules as for the other blueprint kinds.
            switch (sType)
            {
                case "Integer":
                    newVar.ValueInt = Convert.ToInt32(sValue);
                    break;
                case "String":
                    newVar.ValueString = sValue;
                    break;
                case "Float":
                    newVar.ValueFloat = (float)Convert.ToDouble(sValue);
                    break;
            } //switch
            // Duplicate names are possible if this is called directly.
            myBluePrint.Variables.Add(newVar);
        }//add var
        //Removes a variable from a trigger blueprint
        //Requires the BP, Variable name, variable type as a string
        public static void RemoveTriggerVariable(NWN2TriggerBlueprint myBluePrint, string sVar, string sType)
        {
            NWN2ScriptVariable newVar = new NWN2ScriptVariable();
            //Check if the variable exists. If it does, it will delete it and we can move along.
            //If it is a null value, then we can just continue
            newVar = myBluePrint.Variables.GetVariable(sVar);
            // Removing an absent name does nothing.
            if (newVar != null)
            {
                myBluePrint.Variables.Remove(newVar);
            }
        }
        //Updates a variable on a trigger blueprint
        //Requires the BP, Variable name, variable type as a string, value
         static void UpdateTriggerVariable(NWN2TriggerBlueprint myBluePrint, string sVar, string sType, string sValue)
        {
            NWN2ScriptVariable newVar = new NWN2ScriptVariable();
            //Check if the variable exists. If it does, delete it.
            //If it is a null value, then we can just continue
            newVar = myBluePrint.Variables.GetVariable(sVar);
            if (newVar != null)
            {
                myBluePrint.Variables.Remove(newVar);
            }
            //Only add a variable back in if the value isn't set to a null value
            if (sValue != "" && sValue != null)
            {
                AddTriggerVariable(myBluePrint, sVar, sType, sValue);
            }
        }//updateTriggerVar

        //Gets a variable from a trigger blueprint
        //Requires the BP, Variable name, variable type as a string
        //Returns blueprint variable value as a string
        static string GetTriggerVariable(NWN2TriggerBlueprint myBluePrint, string sVar, string sType)
        {
            string sReturn = "";
            NWN2ScriptVariable newVar = new NWN2ScriptVariable();
            newVar = myBluePrint.Variables.GetVariable(sVar);
            if (newVar != null)
            {
                // Unknown types or missing variables give "".
                switch (sType)
                {
                    case "String":
                        sReturn = newVar.ValueString;
                        break;
                    case "Integer":
                        sReturn = Convert.ToString(newVar.ValueInt);
                        break;
                    case "Float":
                        sReturn = Convert.ToString(newVar.ValueFloat);
                        break;
                } //switch
            }
            return sReturn;
        }//getTriggerVariable
    }
}
