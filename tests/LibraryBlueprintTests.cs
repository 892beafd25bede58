/*
 * Shared settings writers and a blueprint file-path helper, plus tests for blueprint lookup,
 * unique resrefs and the blueprint creation calls. WriteQuestSettings and WriteCraftSettings
 * overwrite the ini files in the opened module's folder, and the other test classes call them
 * before anything that reads those settings. FileOf gives the path of a blueprint's saved file, so
 * tests can check it on disk or read its "Key: value" lines. Tests that change shared state, such
 * as the global blueprint list or the active campaign, undo it in a finally block so later tests
 * start clean.
 */
extern alias lib;
using System.IO;
using System.Linq;
using lib::syvevia;
using NWN2Toolset;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Campaign;
using OEIShared.Utils;
using Xunit;

namespace Tests
{
    public class LibraryBlueprintTests
    {
        /// <summary>The quest settings with blueprint organising and quest names on.</summary>
        internal static void WriteQuestSettings(NWN2ToolsetMainForm main)
        {
            // Writes twelve lines in a fixed order; File.WriteAllLines replaces any existing file.
            File.WriteAllLines(Path.Combine(main.Module.Repository.DirectoryName, "leg_quest.ini"), new[] { "VERSION=1.0", "DBQUESTPREFIX=leg_quest",
                "MAXQUESTS=25", "DEEDSHOUTS=FALSE", "QUESTICONS=TRUE", "JOURNALOVERRIDE=FALSE", "QUESTIDONBLUEPRINTS=TRUE", "ORGANIZEBLUEPRINTS=TRUE",
                "ORGANIZEEXISTING=TRUE", "QUESTIDONEXISTING=TRUE", "QUESTITEMSNODROP=TRUE", "QUESTIDSTART=1" });
        }

        internal static void WriteCraftSettings(NWN2ToolsetMainForm main, string campaignBlue)
        {
            File.WriteAllLines(Path.Combine(main.Module.Repository.DirectoryName, "leg_craft.ini"), new[] { "VERSION=1.0", "DBCRAFTPREFIX=leg_craft",
                "MINLEARN=5", "MAXLEARN=95", "FAILLEARN=10", "CHECKALLCLASSES=FALSE", "SKILLCOUNT=3", "SKILLSTART=1", "TRAININGBOOKS=TRUE",
                "DESTROYCORPSE=FALSE", "HARVESTCOUNT=5", "MAXSKILL=100", "MAXSUCCESS=90", "EXCEPLIMIT=5", "CAMPAIGNBLUE=" + campaignBlue, "REORG=TRUE" });
        }

        internal static string FileOf(NWN2Blueprint blueprint)
        {
            return Path.Combine(blueprint.Resource.Repository.DirectoryName, blueprint.Resource.FileName);
        }

        // L3: blueprints found by tag, resref and name in the chosen scopes; a unique resref.
        [Fact]
        public void BlueprintsAreFoundAndResRefsMadeUnique()
        {
            Ui.Run(() =>
            {
                NWN2ToolsetMainForm main = Ui.OpenSampleModule();
                NWN2ItemBlueprint red = (NWN2ItemBlueprint)main.Module.Items[0];
                red.Tag = "KEY_RED_TAG";
                // This chest exists only in the global list, so the scope flags can be told apart.
                // It is removed in the finally block so other tests don't find it.
                NWN2PlaceableBlueprint chest = new NWN2PlaceableBlueprint { ResourceName = new OEIResRef("chest") };
                NWN2GlobalBlueprintManager.GlobalBlueprints.Add(chest);
                try
                {
                    Assert.Same(red, BlueprintSearch.FindItemBlueprintByTag("KEY_RED_TAG"));
                    // "key_red" is the item's resref, not its tag, so a tag lookup finds nothing.
                    Assert.Null(BlueprintSearch.FindItemBlueprintByTag("key_red"));
                    // Together, these four calls show the first flag covers the global list and
                    // the second covers the module.
                    Assert.Same(red, BlueprintSearch.FindItemBlueprintByResRef("key_red", false, true, false));
                    Assert.Null(BlueprintSearch.FindItemBlueprintByResRef("key_red", true, false, true));
                    Assert.Same(chest, BlueprintSearch.FindPlaceableBlueprintByResRef("chest", true, false, false));
                    Assert.Null(BlueprintSearch.FindPlaceableBlueprintByResRef("chest", false, true, true));
                    Assert.Null(BlueprintSearch.FindTriggerBlueprintByResRef("chest"));
                    Assert.Null(BlueprintSearch.FindCreatureBlueprintByResRef("chest"));
                    Assert.Equal("key_blue", BlueprintSearch.FindItemResRefByName("Blue Key"));
                    Assert.Equal("", BlueprintSearch.FindItemResRefByName("Green Key"));
                    Assert.Same(red, BlueprintSearch.FindItemBlueprintByName("Red Key"));
                    Assert.Null(BlueprintSearch.FindItemBlueprintByName("Green Key"));

                    // Traced: "Bob's Box" loses its apostrophe and space and is lowercased.
                    // "Chest" clashes with the global chest and gets "0". Once the module holds
                    // chest0, the next free suffix is "1". For the creature type there is no
                    // clash, so the suffix counts only same-type blueprints.
                    Assert.Equal("bobsbox", NWNStrings.GetUniqueResRef("Bob's Box", BluePrintType.Placeable));
                    Assert.Equal("chest0", NWNStrings.GetUniqueResRef("Chest", BluePrintType.Placeable));
                    main.Module.Placeables.Add(new NWN2PlaceableBlueprint { ResourceName = new OEIResRef("chest0") });
                    Assert.Equal("chest1", NWNStrings.GetUniqueResRef("Chest", BluePrintType.Placeable));
                    Assert.Equal("key_red0", NWNStrings.GetUniqueResRef("key_red", BluePrintType.Item));
                    Assert.Equal("chest", NWNStrings.GetUniqueResRef("Chest", BluePrintType.Creature));
                }
                finally
                {
                    NWN2GlobalBlueprintManager.GlobalBlueprints.Remove(chest);
                }
            });
        }

        // L4: each creation call gives a blueprint with what the code sets, in the module's collection, with its file written; a copy leaves its source as it was.
        [Fact]
        public void CreateCallsMakeSavedBlueprints()
        {
            Ui.Run(() =>
            {
                NWN2ToolsetMainForm main = Ui.OpenSampleModule();
                WriteQuestSettings(main);
                // The stub script matches the OnEnter name the trigger assertions expect.
                File.WriteAllText(Path.Combine(main.Module.Repository.DirectoryName, "leg_quest_triggers.nss"), "void main() { }");

                NWN2ItemBlueprint item = CreateBlueprint.CreateItem("Old Map", "old_map", 2, "Maps", true, "Q7", "Quest");
                // The name gets " {Quest}" appended, and the classification is the category
                // followed by the quest id.
                Assert.Equal(new[] { "old_map", "old_map", "Old Map {Quest}", "Rendalio Quest|Maps|Q7" }, new[] { item.Tag, item.ResourceName.Value, item.LocalizedName.ToString(), item.Classification });
                Assert.Equal("Cast_Spell", item.Properties.Single().PropertyName.ToString());
                Assert.Contains(item, main.Module.Items);
                Assert.Contains("Tag: old_map", File.ReadAllLines(FileOf(item)));
                Assert.Contains("LocalizedName: Old Map {Quest}", File.ReadAllLines(FileOf(item)));
                Assert.Contains("Classification: Rendalio Quest|Maps|Q7", File.ReadAllLines(FileOf(item)));

                NWN2ItemBlueprint ore = CreateBlueprint.CreateItem("Iron Ore", "iron_ore", 3, "Ing", "Smithing", "Other");
                Assert.Equal("Rendalio Craft|Smithing|Recipe Ingredients", ore.Classification);
                Assert.True(File.Exists(FileOf(ore)));

                NWN2TriggerBlueprint trigger = CreateBlueprint.CreateTrigger("Gate Trap", "gate_trap", "gate_trap_r", "Traps", "Q7", "", "Quest");
                // Tag and resref come from separate arguments here, unlike the item, where both
                // are old_map.
                Assert.Equal(new[] { "gate_trap", "gate_trap_r", "Rendalio Quest|Traps|Q7", "leg_quest_triggers" },
                    new[] { trigger.Tag, trigger.ResourceName.Value, trigger.Classification, trigger.OnEnter.ToString() });
                Assert.Contains(trigger, main.Module.Triggers);
                Assert.Contains("OnEnter: leg_quest_triggers", File.ReadAllLines(FileOf(trigger)));

                NWN2PlaceableBlueprint chest = CreateBlueprint.CreatePlaceable("Old Chest", "old_chest", 5, "Chests", "leg_tele_gowp", false, "Q7", "Quest");
                Assert.Equal(new[] { "old_chest", "old_chest", "Rendalio Quest|Chests|Q7" }, new[] { chest.Tag, chest.ResourceName.Value, chest.Classification });
                Assert.Contains(chest, main.Module.Placeables);
                Assert.True(File.Exists(FileOf(chest)));

                NWN2CreatureBlueprint guard = CreateBlueprint.CreateCreature("Gate Guard", "gate_guard", 6, "Guards", false, "Q7", "Quest");
                Assert.Equal(new[] { "gate_guard", "gate_guard", "Rendalio Quest|Guards|Q7" }, new[] { guard.Tag, guard.ResourceName.Value, guard.Classification });
                Assert.Equal(20, guard.Classes.Single().Class.Row);
                Assert.Contains(guard, main.Module.Creatures);

                // The variable is added to the source before copying, so the copy can be checked
                // for it.
                item.Variables.Add(new NWN2ScriptVariable { Name = "LEG_KEY_Uses", ValueInt = 5 });
                NWN2ItemBlueprint mapCopy = CreateBlueprint.CreateItemCopy("old_map", "Maps", "Q8", "Quest");
                // The copy keeps the tag but gets the next unique resref and the new quest id. "
                // {Quest}" is appended again, so the copy's name carries it twice while the source
                // keeps one.
                Assert.Equal(new[] { "old_map", "old_map0", "Rendalio Quest|Maps|Q8", "Old Map {Quest} {Quest}", "Old Map {Quest}" },
                    new[] { mapCopy.Tag, mapCopy.ResourceName.Value, mapCopy.Classification, mapCopy.LocalizedName.ToString(), item.LocalizedName.ToString() });
                NWN2ScriptVariable uses = mapCopy.Variables.GetVariable("LEG_KEY_Uses");
                Assert.Equal(new object[] { NWN2ScriptVariableType.Int, 5 }, new object[] { uses.VariableType, uses.ValueInt });
                NWN2PlaceableBlueprint chestCopy = CreateBlueprint.CreatePlaceableCopy("old_chest", "Chests", "", false, "Q8", "Quest");
                // Unlike the item copy, placeable and creature copies use the unique resref as
                // their tag too.
                Assert.Equal(new[] { "old_chest0", "old_chest0" }, new[] { chestCopy.Tag, chestCopy.ResourceName.Value });
                NWN2CreatureBlueprint guardCopy = CreateBlueprint.CreateCreatureCopy("gate_guard", "Guards", false, "Q8", "Quest");
                Assert.Equal(new[] { "gate_guard0", "gate_guard0" }, new[] { guardCopy.Tag, guardCopy.ResourceName.Value });
                Assert.True(new NWN2Blueprint[] { mapCopy, chestCopy, guardCopy }.All(b => File.Exists(FileOf(b))));
                Assert.Contains("LocalizedName: Old Map {Quest} {Quest}", File.ReadAllLines(FileOf(mapCopy)));
                Assert.Contains("Classification: Rendalio Quest|Guards|Q8", File.ReadAllLines(FileOf(guardCopy)));

                NWN2ItemBlueprint key = (NWN2ItemBlueprint)main.Module.Items[0];
                // Existing blueprints are reclassified under the new quest id Q9 in place.
                CreateBlueprint.UseExistingItem(key, false, "Keys", "Q9", "Quest");
                Assert.Equal("Rendalio Quest|Keys|Q9", key.Classification);
                CreateBlueprint.UseExistingPlaceable(chest, false, "Chests", "Q9", "Quest");
                Assert.Equal("Rendalio Quest|Chests|Q9", chest.Classification);
                CreateBlueprint.UseExistingCreature(guard, false, "Guards", "Q9", "Quest");
                Assert.Equal("Rendalio Quest|Guards|Q9", guard.Classification);

                NWN2PlaceableBlueprint crier = CreateBlueprint.CreateCrierQueuePlaceable("Town Crier", "crier_town", 1);
                // The crier's classification ends with its resref rather than a quest id.
                Assert.Equal(new[] { "crier_town", "Rendalio Info|Crier Queues|crier_town" }, new[] { crier.ResourceName.Value, crier.Classification });
                Assert.Equal("crier_town.utp", crier.Resource.FileName);
                NWN2StaticCameraBlueprint camera = CreateBlueprint.CreateStaticCamera("Harbour View", "cam_harbour");
                // The camera's tag is its resref plus "_x".
                Assert.Equal(new[] { "cam_harbour_x", "cam_harbour", "Rendalio Info|Scenes|cam_harbour" }, new[] { camera.Tag, camera.ResourceName.Value, camera.Classification });
                Assert.Contains(camera, main.Module.StaticCameras);
                Assert.True(File.Exists(FileOf(camera)));
            });
        }

        // The Craft plug-in with campaign blueprints on stores in the active campaign.
        [Fact]
        public void CraftBlueprintsGoToTheCampaign()
        {
            Ui.Run(() =>
            {
                NWN2ToolsetMainForm main = Ui.OpenSampleModule();
                WriteCraftSettings(main, "TRUE");
                // The campaign folder is a sibling of the module folder. The finally block clears
                // the active campaign again.
                NWN2Campaign campaign = new NWN2Campaign("camp", Path.Combine(main.Module.Repository.DirectoryName, "..", "campaign"));
                NWN2CampaignManager.Instance.ActiveCampaign = campaign;
                try
                {
                    NWN2ItemBlueprint tool = CreateBlueprint.CreateItem("Hammer", "hammer", 4, "Too", "", "Craft");
                    Assert.Equal("Rendalio Craft|Tools", tool.Classification);
                    Assert.Contains(tool, campaign.Items);
                    Assert.DoesNotContain(tool, main.Module.Items);
                    // The item file lands in the campaign's folder, and the item is not added to
                    // the module's items.
                    Assert.True(File.Exists(Path.Combine(campaign.Repository.DirectoryName, "hammer.uti")));
                }
                finally
                {
                    NWN2CampaignManager.Instance.ActiveCampaign = null;
                }
            });
        }
    }
}
