/*
 * Checks quest bookkeeping on blueprints, kept in LEG_QUEST_ variables numbered by slot. These are
 * a TotalQuests count, QuestID_n per slot, and per-slot data such as PCNeeds, Action, Chance,
 * NextNPC and Item. The tests write variables directly through Set, then call the Quests helpers
 * to find a quest's slot, remove a quest and renumber later slots, rename variables and label an
 * item. The last test reads titles and ids from the mainquests table in the database and fills a
 * combo box from them.
 */
extern alias lib;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using lib::syvevia;
using NWN2Toolset;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Blueprints;
using OEIShared.Utils;
using Xunit;

namespace Tests
{
    public class QuestsTests
    {
        /// <summary>
        /// Adds the variable without any library helper, as an integer when number is set and as a
        /// string otherwise. A value that int.Parse rejects throws FormatException.
        /// </summary>
        private static void Set(INWN2Blueprint blueprint, string name, string value, bool number = false)
        {
            NWN2ScriptVariable v = new NWN2ScriptVariable { Name = name };
            if (number) v.ValueInt = int.Parse(value); else v.ValueString = value;
            blueprint.Variables.Add(v);
        }

        // L6: quest slots on a creature: position, removal of one quest, renumbering of the rest.
        [Fact]
        public void QuestSlotsAreFoundRemovedAndRenumbered()
        {
            Ui.Run(() =>
            {
                NWN2ToolsetMainForm main = Ui.OpenSampleModule();
                NWN2CreatureBlueprint npc = new NWN2CreatureBlueprint { ResourceName = new OEIResRef("elder") };
                // RemoveBluePrintQuestVars is called with a resource name and a type rather than
                // the object, so the blueprint is put in the module's creature list.
                main.Module.Creatures.Add(npc);
                // On a creature with no variables the position is 1, and the look-up adds no
                // variable.
                Assert.Equal(1, Quests.GetCreatureQuestPosition(npc, "Q1"));
                Assert.Empty(npc.Variables);
                Set(npc, "LEG_QUEST_TotalQuests", "2", true);
                Set(npc, "LEG_QUEST_QuestID_1", "Q1");
                Set(npc, "LEG_QUEST_QuestID_2", "Q2");
                Set(npc, "LEG_QUEST_PCNeeds_1", "4", true);
                Set(npc, "LEG_QUEST_PCNeeds_2", "5", true);
                Set(npc, "LEG_QUEST_Action_2", "kill");
                Assert.Equal(2, Quests.GetCreatureQuestPosition(npc, "Q2"));
                // A quest the creature lacks gets the next slot, 3 here, and QuestID_3 is written
                // with its id, as the read below shows.
                Assert.Equal(3, Quests.GetCreatureQuestPosition(npc, "Q3"));
                Assert.Equal("Q3", BlueprintVars.GetBluePrintVariable(npc, "LEG_QUEST_QuestID_3", "String", "NPC"));
                Set(npc, "LEG_QUEST_PCNeeds_3", "6", true);
                Set(npc, "LEG_QUEST_Chance_3", "40", true);
                Set(npc, "LEG_QUEST_NextNPC_3", "7", true);
                Set(npc, "LEG_QUEST_Item_3", "key_red");

                // Removing Q2 drops every slot-2 variable, Action_2 included, and moves slot 3
                // down. QuestID_3=Q3 becomes QuestID_2=Q3 and PCNeeds_3=6 becomes PCNeeds_2=6,
                // while Chance, NextNPC and Item follow the same way; slot 1 is untouched.
                Quests.RemoveBluePrintQuestVars("elder", BluePrintType.Creature, "Q2", true, "", true);
                Assert.Equal(new[] { "LEG_QUEST_Chance_2=40", "LEG_QUEST_Item_2=key_red", "LEG_QUEST_NextNPC_2=7", "LEG_QUEST_PCNeeds_1=4", "LEG_QUEST_PCNeeds_2=6",
                    "LEG_QUEST_QuestID_1=Q1", "LEG_QUEST_QuestID_2=Q3", "LEG_QUEST_TotalQuests=2" }, TeleportForm.Vars(npc.Variables));

                // A placeable's item and a trigger's next NPC move down with their quest.
                NWN2PlaceableBlueprint chest = new NWN2PlaceableBlueprint { ResourceName = new OEIResRef("chest") };
                NWN2TriggerBlueprint zone = new NWN2TriggerBlueprint { ResourceName = new OEIResRef("zone") };
                main.Module.Placeables.Add(chest);
                main.Module.Triggers.Add(zone);
                foreach (INWN2Blueprint b in new INWN2Blueprint[] { chest, zone })
                {
                    Set(b, "LEG_QUEST_TotalQuests", "2", true);
                    Set(b, "LEG_QUEST_QuestID_1", "Q1");
                    Set(b, "LEG_QUEST_QuestID_2", "Q2");
                }
                Set(chest, "LEG_QUEST_Item_2", "key_blue");
                Set(zone, "LEG_QUEST_NextNPC_2", "9", true);
                // Removing Q1 from slot 1 moves slot 2's id and its Item or NextNPC down to slot 1
                // and lowers TotalQuests from 2 to 1 on both kinds.
                Quests.RemoveBluePrintQuestVars("chest", BluePrintType.Placeable, "Q1", true, "", true);
                Quests.RemoveBluePrintQuestVars("zone", BluePrintType.Trigger, "Q1", true, "", true);
                Assert.Equal(new[] { "LEG_QUEST_Item_1=key_blue", "LEG_QUEST_QuestID_1=Q2", "LEG_QUEST_TotalQuests=1" }, TeleportForm.Vars(chest.Variables));
                Assert.Equal(new[] { "LEG_QUEST_NextNPC_1=9", "LEG_QUEST_QuestID_1=Q2", "LEG_QUEST_TotalQuests=1" }, TeleportForm.Vars(zone.Variables));
            });
        }

        // The other kinds' positions, variable renaming, the item's classification and name.
        [Fact]
        public void ItemPlaceableAndTriggerQuestBookkeeping()
        {
            Ui.Run(() =>
            {
                NWN2ToolsetMainForm main = Ui.OpenSampleModule();
                LibraryBlueprintTests.WriteQuestSettings(main);
                NWN2ItemBlueprint item = (NWN2ItemBlueprint)main.Module.Items[0];
                NWN2PlaceableBlueprint chest = new NWN2PlaceableBlueprint();
                NWN2TriggerBlueprint zone = new NWN2TriggerBlueprint();
                foreach (INWN2Blueprint b in new INWN2Blueprint[] { item, chest, zone })
                {
                    Set(b, "LEG_QUEST_TotalQuests", "1", true);
                    Set(b, "LEG_QUEST_QuestID_1", "Q1");
                }
                // Each kind finds Q1 in slot 1, while the unknown Q9 gets the next slot,
                // TotalQuests + 1 = 2.
                Assert.Equal(new[] { 1, 2, 1, 2, 1 }, new[] { Quests.GetItemQuestPosition(item, "Q1"), Quests.GetPlaceableQuestPosition(chest, "Q9"),
                    Quests.GetPlaceableQuestPosition(chest, "Q1"), Quests.GetTriggerQuestPosition(zone, "Q9"), Quests.GetTriggerQuestPosition(zone, "Q1") });
                // Looking up Q9 on the chest did not raise its TotalQuests.
                Assert.Equal("1", BlueprintVars.GetBluePrintVariable(chest, "LEG_QUEST_TotalQuests", "Integer", "Placeable"));

                // Renaming moves the value to the new name and removes the old one. A missing
                // name, as on the trigger, changes nothing, so its two variables stay.
                Quests.ChangeItemQuestVariable(item, "LEG_QUEST_QuestID_1", "LEG_QUEST_QuestID_5", VarType.String);
                Quests.ChangePlaceableQuestVariable(chest, "LEG_QUEST_TotalQuests", "LEG_QUEST_Count", VarType.Integer);
                Quests.ChangeTriggerQuestVariable(zone, "LEG_QUEST_Missing", "LEG_QUEST_Other", VarType.String);
                Assert.Equal("Q1", BlueprintVars.GetBluePrintVariable(item, "LEG_QUEST_QuestID_5", "String", "Item"));
                Assert.Null(item.Variables.GetVariable("LEG_QUEST_QuestID_1"));
                Assert.Equal("1", BlueprintVars.GetBluePrintVariable(chest, "LEG_QUEST_Count", "Integer", "Placeable"));
                Assert.Equal(2, zone.Variables.Count);

                Quests.UpdateItemClassificationAndName(item, "Keys", "Q1");
                // A second call gives the same result as the first. The classification is built
                // from a fixed prefix, the category and the quest id, and the {Quest} suffix
                // appears on the name only once.
                Quests.UpdateItemClassificationAndName(item, "Keys", "Q1");
                Assert.Equal(new[] { "Rendalio Quest|Keys|Q1", "Red Key {Quest}" }, new[] { item.Classification, item.LocalizedName.ToString() });
            });
        }

        // Quest look-ups in the quest table of the database.
        [Fact]
        public void QuestLookUpsReadTheQuestTable()
        {
            Ui.Run(() =>
            {
                Ui.OpenSampleModule();
                Assert.Equal("Bandit Camp", Quests.GetQuestName("Q2"));
                // An id with no row in the table gives the empty string.
                Assert.Equal("", Quests.GetQuestName("Q99"));
                // The second column is matched against the value and the first column's value is
                // returned. Extra column and value pairs narrow the match, so adding QuestID Q2 to
                // the Lost Key title leaves no row and gives the empty string.
                Assert.Equal("Q3", Quests.GetSQLDataField("mainquests", "QuestID", "Title", "Sunken Temple"));
                Assert.Equal("Q1", Quests.GetSQLDataField("mainquests", "QuestID", "Title", "The Lost Key", "QuestID", "Q1"));
                Assert.Equal("", Quests.GetSQLDataField("mainquests", "QuestID", "Title", "The Lost Key", "QuestID", "Q2", "Title", "The Lost Key"));
                ComboBox combo = new ComboBox();
                List<string> titles = new List<string>(), ids = new List<string>();
                Quests.PopulateQuestComboBox(combo, ref titles, ref ids);
                // Titles come back sorted, ids stay in the same order as their titles, and the
                // combo box gets one item per quest.
                Assert.Equal(new[] { "Bandit Camp", "Sunken Temple", "The Lost Key" }, titles);
                Assert.Equal(new[] { "Q2", "Q3", "Q1" }, ids);
                Assert.Equal(3, combo.Items.Count);
                // A failing query shows its error as one message box and still returns the empty
                // string.
                List<string> shown = Ui.AnswerMessages(() => Assert.Equal("", Quests.GetSQLDataField("nosuchtable", "QuestID", "Title", "x")));
                Assert.StartsWith("Error: Error 1146 has occurred", shown.Single());
            });
        }
    }
}
