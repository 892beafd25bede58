/*
 * Exercises the add, update, remove and get helpers for local variables on blueprints, instances,
 * areas and the module, with no toolset window open. Each helper takes the object, a variable
 * name, a type word ("Integer", "String" or "Float") and a value as text. The blueprint and
 * instance helpers also take a kind word that must match the object's class. Reads return text,
 * and the variable list is checked afterward to see which entries remain.
 */
extern alias lib;
using System.Collections.Generic;
using lib::syvevia;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Instances;
using Xunit;

namespace Tests
{
    public class LibraryVariablesTests
    {
        // L2: add, update, remove and read on every blueprint kind.
        [Fact]
        public void BlueprintVariablesOnEveryKind()
        {
            // Each key is the kind word passed to the helpers, paired with a new, empty object of
            // that class, so every kind runs the same sequence.
            var kinds = new Dictionary<string, INWN2Blueprint> { { "Item", new NWN2ItemBlueprint() }, { "Placeable", new NWN2PlaceableBlueprint() },
                { "NPC", new NWN2CreatureBlueprint() }, { "Trigger", new NWN2TriggerBlueprint() } };
            foreach (var kind in kinds)
            {
                BlueprintVars.AddBluePrintVariable(kind.Value, "N", "Integer", "7", kind.Key);
                BlueprintVars.AddBluePrintVariable(kind.Value, "S", "String", "seven", kind.Key);
                BlueprintVars.AddBluePrintVariable(kind.Value, "F", "Float", "1.5", kind.Key);
                Assert.Equal(new[] { "7", "seven", "1.5" }, new[] { BlueprintVars.GetBluePrintVariable(kind.Value, "N", "Integer", kind.Key),
                    BlueprintVars.GetBluePrintVariable(kind.Value, "S", "String", kind.Key), BlueprintVars.GetBluePrintVariable(kind.Value, "F", "Float", kind.Key) });
                BlueprintVars.UpdateBluePrintVariable(kind.Value, "N", "Integer", "8", kind.Key);
                Assert.Equal("8", BlueprintVars.GetBluePrintVariable(kind.Value, "N", "Integer", kind.Key));
                // Updating a string to the empty value removes it. The name check below finds only
                // N, and a later read of S gives the empty string, which is also the result for an
                // absent variable.
                BlueprintVars.UpdateBluePrintVariable(kind.Value, "S", "String", "", kind.Key);
                BlueprintVars.RemoveBluePrintVariable(kind.Value, "F", "Float", kind.Key);
                Assert.Equal(new[] { "N" }, new List<NWN2ScriptVariable>(kind.Value.Variables).ConvertAll(v => v.Name));
                Assert.Equal("", BlueprintVars.GetBluePrintVariable(kind.Value, "S", "String", kind.Key));
            }
            // A kind word that does not fit the object's class throws InvalidCastException; here
            // an item blueprint is passed as NPC.
            Assert.Throws<System.InvalidCastException>(() => BlueprintVars.AddBluePrintVariable(new NWN2ItemBlueprint(), "N", "Integer", "1", "NPC"));
        }

        // Instances, areas and the module.
        [Fact]
        public void InstanceAreaAndModuleVariables()
        {
            var kinds = new Dictionary<string, INWN2Instance> { { "Placeable", new NWN2PlaceableInstance() }, { "WP", new NWN2WaypointInstance() },
                { "Door", new NWN2DoorInstance() }, { "Trigger", new NWN2TriggerInstance() } };
            foreach (var kind in kinds)
            {
                InstanceVars.AddInstanceVariable(kind.Value, "N", "Integer", "3", kind.Key);
                // Update on a name not yet present adds it, as S shows, while the same call on N
                // replaces 3 with 4.
                InstanceVars.UpdateInstanceVariable(kind.Value, "S", "String", "three", kind.Key);
                InstanceVars.UpdateInstanceVariable(kind.Value, "N", "Integer", "4", kind.Key);
                Assert.Equal(new[] { "4", "three" }, new[] { InstanceVars.GetInstanceVariable(kind.Value, "N", "Integer", kind.Key),
                    InstanceVars.GetInstanceVariable(kind.Value, "S", "String", kind.Key) });
                InstanceVars.RemoveInstanceVariable(kind.Value, "N", "Integer", kind.Key);
                Assert.Equal(new[] { "S" }, new List<NWN2ScriptVariable>(kind.Value.Variables).ConvertAll(v => v.Name));
            }
            // Float values come back as the text they were given, whether written through add or
            // through update on a missing name.
            NWN2WaypointInstance wp = new NWN2WaypointInstance();
            InstanceVars.AddInstanceVariable(wp, "F", "Float", "2.5", "WP");
            Assert.Equal("2.5", InstanceVars.GetInstanceVariable(wp, "F", "Float", "WP"));
            NWN2PlaceableInstance stone = new NWN2PlaceableInstance();
            InstanceVars.UpdateInstanceVariable(stone, "F", "Float", "2.5", "Placeable");
            Assert.Equal("2.5", InstanceVars.GetInstanceVariable(stone, "F", "Float", "Placeable"));

            NWN2GameArea area = new NWN2GameArea();
            ModAreaVars.AddAreaVariable(area, "F", "Float", "0.5");
            ModAreaVars.UpdateAreaVariable(area, "S", "String", "x");
            // Two updates to S leave a single entry holding the last value, y, so once F is
            // removed the area has exactly one variable.
            ModAreaVars.UpdateAreaVariable(area, "S", "String", "y");
            Assert.Equal(new[] { "0.5", "y" }, new[] { ModAreaVars.GetAreaVariable(area, "F", "Float"), ModAreaVars.GetAreaVariable(area, "S", "String") });
            ModAreaVars.RemoveAreaVariable(area, "F", "Float");
            Assert.Single(area.Variables);

            NWN2ModuleInformation module = new NWN2ModuleInformation();
            ModAreaVars.AddModuleVariable(module, "N", "Integer", "1");
            ModAreaVars.UpdateModuleVariable(module, "N", "Integer", "2");
            Assert.Equal("2", ModAreaVars.GetModuleVariable(module, "N", "Integer"));
            // The module remove takes a fourth text argument, empty here, and afterward the read
            // gives the empty string, as for an absent variable.
            ModAreaVars.RemoveModuleVariable(module, "N", "Integer", "");
            Assert.Equal("", ModAreaVars.GetModuleVariable(module, "N", "Integer"));
        }
    }
}
