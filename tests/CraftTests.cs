/*
 * Creates crafting placeables and creatures in an opened sample module, then drives the crafting
 * form helpers with WinForms controls built by hand. Both tests write leg_craft.ini with campaign
 * blueprints set to FALSE, so new blueprints are expected in the module's collections and not in a
 * campaign's. The first test writes stub scripts and a conversation file into the module folder
 * before any create call, and the assertions expect those names on OnUsed and Conversation.
 */
extern alias lib;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using lib::syvevia;
using NWN2Toolset;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Blueprints;
using OEIShared.IO.TwoDA;
using Xunit;

namespace Tests
{
    public class CraftTests
    {
        // L5: the crafting placeables and creatures, with the classification, scripts and variables the code sets.
        [Fact]
        public void CraftBlueprintsAreMadeInTheModule()
        {
            Ui.Run(() =>
            {
                NWN2ToolsetMainForm main = Ui.OpenSampleModule();
                LibraryBlueprintTests.WriteCraftSettings(main, "FALSE");
                foreach (string script in new[] { "leg_craft_useresource", "leg_info_progbar", "leg_craft_openstation" })
                    File.WriteAllText(Path.Combine(main.Module.Repository.DirectoryName, script + ".nss"), "void main() { }");
                File.WriteAllText(Path.Combine(main.Module.Repository.DirectoryName, "trainer_talk.dlg"), "conversation");

                // Traced: name "Iron Vein", resref "iron_vein" and tradeskill "Mining" with the
                // flag false give resref iron_vein, a classification ending in "|Mining|Resource",
                // and OnUsed set to leg_craft_useresource.
                NWN2PlaceableBlueprint vein = Craft.CreateResourcePlaceable("Iron Vein", "iron_vein", 3, false, "Mining");
                Assert.Equal(new[] { "iron_vein", "Rendalio Craft|Mining|Resource", "leg_craft_useresource" }, new[] { vein.ResourceName.Value, vein.Classification, vein.OnUsed.ToString() });
                // With the flag true and an empty tradeskill, OnUsed becomes leg_info_progbar
                // instead, and only that field is checked.
                Assert.Equal("leg_info_progbar", Craft.CreateResourcePlaceable("Copper Vein", "copper_vein", 3, true, "").OnUsed.ToString());
                NWN2PlaceableBlueprint anvil = Craft.CreateStationPlaceable("Anvil", "anvil", 4, "Smithing");
                Assert.Equal(new[] { "Rendalio Craft|Smithing|Stations", "leg_craft_openstation" }, new[] { anvil.Classification, anvil.OnUsed.ToString() });
                NWN2PlaceableBlueprint book = Craft.CreateLearningPlaceable("Smith Book", "smith_book", 5, "Smithing");
                // Only the prefix is checked, so the book's last classification segment is left
                // free.
                Assert.StartsWith("Rendalio Craft|Smithing|", book.Classification);
                Assert.True(new[] { vein, anvil, book }.All(b => main.Module.Placeables.Contains(b) && File.Exists(LibraryBlueprintTests.FileOf(b))));

                // The grid needs columns named RecipeID and RecipeTrain. Rows 11 and 13 are ticked
                // and row 12 is not, so the unticked row can be seen to be skipped.
                DataGridView recipes = new DataGridView();
                recipes.Columns.Add("RecipeID", "ID");
                recipes.Columns.Add(new DataGridViewCheckBoxColumn { Name = "RecipeTrain" });
                recipes.Rows.Add("11", true);
                recipes.Rows.Add("12", false);
                recipes.Rows.Add("13", true);
                NWN2CreatureBlueprint teacher = Craft.CreateLearningCreature("Master Smith", "master_smith", 6, recipes, "4", "trainer_talk", "Smithing");
                // Traced: only ticked rows are numbered, so 11 becomes Recipe1, 13 becomes
                // Recipe2, and the count is 2. Sorting by length and then by text gives a fixed
                // order whatever order the variables are stored in.
                Assert.Equal(new[] { "LEG_CRAFT_Skill=4", "LEG_CRAFT_Recipe1=11", "LEG_CRAFT_Recipe2=13", "LEG_CRAFT_RecipeCount=2" }, TeleportForm.Vars(teacher.Variables).OrderBy(v => v.Length).ThenBy(v => v));
                Assert.Equal(new[] { "Rendalio Craft|Smithing|Recipe Trainers", "trainer_talk", "Master Smith" }, new[] { teacher.Classification, teacher.Conversation.ToString(), teacher.FirstName.ToString() });
                // The trainer gets exactly one class, on row 20, which is the same row the quest
                // creature in LibraryBlueprintTests expects.
                Assert.Equal(20, teacher.Classes.Single().Class.Row);
                NWN2CreatureBlueprint trainer = Craft.CreateBasicTrainerCreature("Apprentice", "apprentice", 6, "");
                // An empty tradeskill drops the middle classification segment.
                Assert.Equal("Rendalio Craft|Basic Skill Trainers", trainer.Classification);
                Assert.True(new[] { teacher, trainer }.All(b => main.Module.Creatures.Contains(b) && File.Exists(LibraryBlueprintTests.FileOf(b))));
            });
        }

        // Item classification, item details, recipe fields, the placeable table and the item check.
        [Fact]
        public void CraftHelpersWorkOnFormControls()
        {
            Ui.Run(() =>
            {
                NWN2ToolsetMainForm main = Ui.OpenSampleModule();
                LibraryBlueprintTests.WriteCraftSettings(main, "FALSE");
                // Items[0] is the sample module's red key (resref key_red, name "Red Key"). Giving
                // it a new tag lets lookups by tag and by resref be told apart.
                NWN2ItemBlueprint red = (NWN2ItemBlueprint)main.Module.Items[0];
                red.Tag = "RED_TAG";
                red.Icon = new TwoDAReference("nwn2_icons", "ICON", true, 1);

                Craft.UpdateItemClassification("RED_TAG", "Smithing", "Keys", true);
                Assert.Equal("Rendalio Craft|Smithing|Keys", red.Classification);
                Craft.UpdateItemClassification("key_red", "", "Locks", false);
                Assert.Equal("Rendalio Craft|Locks", red.Classification);

                ComboBox combo = new ComboBox { Text = "Red Key" };
                Label tag = new Label(), icon = new Label();
                // The three-label overload with true writes the tag. The four-label overload with
                // false writes the resref and the icon text the test expects.
                Craft.RefreshItemDetail(combo, tag, true);
                Assert.Equal("RED_TAG", tag.Text);
                Craft.RefreshItemDetail(combo, tag, icon, false);
                Assert.Equal(new[] { "key_red", "it_key_red" }, new[] { tag.Text, icon.Text });
                // Empty combo text clears both labels instead of keeping their old values.
                combo.Text = "";
                Craft.RefreshItemDetail(combo, tag, icon, false);
                Assert.Equal(new[] { "", "" }, new[] { tag.Text, icon.Text });
                // The combo text is set to the item name found by resref (false) or by tag (true).
                Craft.Recipe_RefreshComboBox("key_blue", combo, false);
                Assert.Equal("Blue Key", combo.Text);
                Craft.Recipe_RefreshComboBox("RED_TAG", combo, true);
                Assert.Equal("Red Key", combo.Text);
                Craft.TradeskillRefreshComboBox(combo, "Mining");
                Assert.Equal("Mining", combo.Text);

                TextBox name = new TextBox(), resref = new TextBox();
                CheckBox stack = new CheckBox { Checked = true };
                Craft.Recipe_RefreshFields(name, true, resref, combo, tag, stack);
                Assert.True(name.Visible && resref.Visible && !combo.Visible && !tag.Visible && stack.Visible && !stack.Checked);
                Craft.Recipe_RefreshFields(name, false, resref, combo, tag);
                Assert.True(!name.Visible && combo.Visible && tag.Visible);
                MaskedTextBox qty = new MaskedTextBox();
                name.Text = "Ore";
                // Ingredients pass only once name, resref and quantity are all filled; each one is
                // filled in turn here.
                Assert.False(Craft.Recipe_VerifyIngredients(name, resref, qty));
                resref.Text = "ore";
                Assert.False(Craft.Recipe_VerifyIngredients(name, resref, qty));
                qty.Text = "3";
                Assert.True(Craft.Recipe_VerifyIngredients(name, resref, qty));

                // Only the forge carries LEG_CRAFT_Station, so the table, filtered by that
                // variable name, holds just the forge. The grid's blank new row is excluded from
                // the comparison.
                NWN2PlaceableBlueprint forge = new NWN2PlaceableBlueprint { ResourceName = new OEIShared.Utils.OEIResRef("forge") };
                forge.LocalizedName.SetString("Forge", OEIShared.Utils.BWLanguages.CurrentLanguage, OEIShared.Utils.BWLanguages.Gender.Male);
                forge.Variables.Add(new NWN2ScriptVariable { Name = "LEG_CRAFT_Station", ValueInt = 1 });
                main.Module.Placeables.Add(forge);
                main.Module.Placeables.Add(new NWN2PlaceableBlueprint { ResourceName = new OEIShared.Utils.OEIResRef("barrel") });
                DataGridView table = new DataGridView();
                table.Columns.Add("ResRef", "ResRef");
                table.Columns.Add("Name", "Name");
                Craft.PopulatePlaceableTable(table, "LEG_CRAFT_Station");
                Assert.Equal(new[] { "forge|Forge" }, table.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Cells[0].Value + "|" + r.Cells[1].Value));

                // An existing resref returns true and shows exactly one message; an unknown one
                // returns false and shows none.
                Assert.Equal(new[] { "Item Exists: An item with the Tag/Resref of key_blue already exists!" },
                    Ui.AnswerMessages(() => Assert.True(Craft.CheckItemExistsWithMsg("key_blue"))));
                Assert.Empty(Ui.AnswerMessages(() => Assert.False(Craft.CheckItemExistsWithMsg("key_green"))));
            });
        }
    }
}
