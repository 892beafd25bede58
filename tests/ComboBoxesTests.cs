/*
 * Checks the ComboBoxes helpers against the sample module's tables and blueprints. The helpers
 * fill combo boxes from 2DA tables, look up rows by index or label, build blueprint data views and
 * resource lists, remove duplicates, and map between paired name and value lists. Each test runs
 * inside Ui.Run and opens the sample module first, so the tables and blueprints it reads are
 * present.
 */
extern alias lib;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using lib::syvevia;
using NWN2Toolset;
using NWN2Toolset.NWN2.Data.Blueprints;
using Xunit;

namespace Tests
{
    public class ComboBoxesTests
    {
        /// <summary>
        /// Reads a combo box's entries as strings so they can be compared with plain arrays.
        /// </summary>
        private static string[] Items(ComboBox combo) { return combo.Items.Cast<object>().Select(o => o.ToString()).ToArray(); }

        // L8: the 2DA lists fill the combo box and return the list whose positions are the table's rows.
        [Fact]
        public void TableListsKeepRowPositions()
        {
            Ui.Run(() =>
            {
                Ui.OpenSampleModule();
                ComboBox combo = new ComboBox();
                // The returned list keeps one entry per table row, filling a blank row n with
                // EMPTY_n, while the box gets only real names. A name's index in the returned list
                // is therefore its row number, for example Spell Focus at 3.
                Assert.Equal(new[] { "Alertness", "Toughness", "EMPTY_2", "Spell Focus" }, ComboBoxes.Populate2DAComboBox(combo, "feat", "Constant"));
                Assert.Equal(new[] { "Alertness", "Toughness", "Spell Focus" }, Items(combo));
                combo = new ComboBox();
                List<string> effects = ComboBoxes.Populate2DAComboBox(combo, "visualeffects");
                Assert.Equal(new[] { "VFX GLOW BLUE", "VFX GLOW RED", "EMPTY_2", "VFX SPARKLE GOLD", "VFX SMOKE PUFF" }, effects);
                // AddTo2DAComboBox appends a second table to the list. Entries 5 to 8 are
                // sj_sef_browser rows 0 to 3, and the box grows to 7 names: 4 from the first table
                // plus 3 from the second.
                effects = ComboBoxes.AddTo2DAComboBox(combo, "sj_sef_browser", effects);
                Assert.Equal(new[] { "fx portal swirl", "fx light column", "EMPTY_2", "fx dust ring" }, effects.Skip(5));
                Assert.Equal(7, combo.Items.Count);
                Assert.Equal(new[] { "Fighter", "Wizard", "EMPTY_2", "Ranger" }, ComboBoxes.Populate2DAComboBox(new ComboBox(), "classes"));
                Assert.Equal(new[] { "Dwarf", "Elf", "EMPTY_2", "Town Guard" }, ComboBoxes.Populate2DAComboBox(new ComboBox(), "appearance"));
                // Blank rows are named after their own row wherever they fall, here at row 1 and
                // at the last row.
                Assert.Equal(new[] { "Acid Splash", "EMPTY_1", "Magic Missile", "EMPTY_3" }, ComboBoxes.Populate2DAComboBox(new ComboBox(), "spells"));
                Assert.Equal(new[] { "cast_loop", "kneel_idle", "wave_hand" }, ComboBoxes.Populate2DAComboBox(new ComboBox(), "nwn2_animstan", "ANIMATION"));
                combo = new ComboBox();
                // With the extra argument 3, the shown names carry a suffix, Lore appearing as
                // "Lore (3)", while the returned list keeps the bare labels.
                Assert.Equal(new[] { "Appraise", "Concentration", "Lore", "Spot", "Use Magic Device" }, ComboBoxes.Populate2DAComboBox(combo, "skills", 3));
                Assert.Equal("Lore (3)", Items(combo)[2]);
                combo = new ComboBox();
                // The exceptions variant still returns all five rows but leaves rows 1 and 3,
                // Concentration and Spot, out of the box.
                Assert.Equal(5, ComboBoxes.Populate2DAComboBoxExceptions(combo, "skills", "", "", new[] { "1", "3" }).Count);
                Assert.Equal(new[] { "Appraise", "Lore", "Use Magic Device" }, Items(combo));
                combo = new ComboBox();
                // Excluding row 0 drops Alertness, and blank row 2 stays out as in the plain fill.
                ComboBoxes.Populate2DAComboBoxExceptions(combo, "feat", "", "", new[] { "0" });
                Assert.Equal(new[] { "Toughness", "Spell Focus" }, Items(combo));

                // Get2DARow gives "" for row -1. Get2DARowIndex returns the row as a string: "3"
                // for Spot, and "-1" when the label does not match exactly.
                Assert.Equal(new[] { "Spell Focus", "Use Magic Device", "Moon Elf", "", "3" }, new[] { ComboBoxes.Get2DARow("feat", "Constant", 3),
                    ComboBoxes.Get2DARow("skills", "LABEL", 4), ComboBoxes.Get2DARow("racialsubtypes", "Label", 1), ComboBoxes.Get2DARow("feat", "Constant", -1),
                    ComboBoxes.Get2DARowIndex("skills", "LABEL", "Spot") });
                Assert.Equal("-1", ComboBoxes.Get2DARowIndex("skills", "LABEL", "Spot_"));
                // The row count includes blank rows, so visualeffects counts 5 although only 4
                // names are shown.
                Assert.Equal(5, ComboBoxes.Get2DARowCount("visualeffects"));
            });
        }

        // Blueprint views, sound and script lists, duplicate removal and the list look-ups.
        [Fact]
        public void BlueprintViewsResourceListsAndLookUps()
        {
            Ui.Run(() =>
            {
                NWN2ToolsetMainForm main = Ui.OpenSampleModule();
                // The name passed in quotes comes back without them in the creature view's first
                // row.
                CreateBlueprint.CreateCreature("\"Gate Guard\"", "guard", 6, "Guards", false, "", "Other");
                DataView creatures = ComboBoxes.PopulateCreatureDataView(false, true, false);
                Assert.Equal("guard|Gate Guard", creatures[0]["ResRef"] + "|" + creatures[0]["Name"]);
                Assert.Equal(0, ComboBoxes.PopulatePlaceableDataView(true, true, true).Count);
                // The extra GlobalPrints list adds Gold to the module's three items, and the names
                // read back in alphabetical order. Without the extra list the view holds 3 rows.
                DataView items = ComboBoxes.PopulateItemDataView(true, true, true, true, new List<GlobalPrints> { new GlobalPrints { ResRef = "nw_gold", Name = "Gold" } });
                Assert.Equal(new[] { "Blue Key", "Gold", "Red Key", "Scroll of Recall" }, items.Cast<DataRowView>().Select(r => r["Name"].ToString()));
                Assert.Equal(3, ComboBoxes.PopulateItemDataView(true, true, true, false, null).Count);

                ComboBox sounds = new ComboBox();
                ComboBoxes.PopulateSoundComboBox(sounds);
                Assert.Equal(new[] { "snd_chime", "snd_hum", "snd_x1_bell", "snd_x2_wind" }, Items(sounds));
                ComboBox scripts = new ComboBox();
                ComboBoxes.PopulateScriptComboBox(scripts, true, true, true);
                Assert.Contains("leg_tele_gowp", Items(scripts));
                Assert.Contains("x2_def_onconv", Items(scripts));
                ComboBox dupes = new ComboBox();
                dupes.Items.AddRange(new object[] { "a", "b", "a", "c", "b" });
                // RemoveDupesComboBox keeps the last copy of each entry. From a, b, a, c, b, the
                // later a and b survive, giving a, c, b rather than a, b, c.
                ComboBoxes.RemoveDupesComboBox(dupes);
                Assert.Equal(new[] { "a", "c", "b" }, Items(dupes));

                List<string> names = new List<string> { "Red", "Blue" }, values = new List<string> { "r", "b" };
                // Names and values are paired by position, so Blue maps to b and b maps back to
                // Blue. A missing key gives an empty string.
                Assert.Equal(new[] { "b", "", "Blue", "" }, new[] { ComboBoxes.GetValueFromList(names, values, "Blue"), ComboBoxes.GetValueFromList(names, values, "Green"),
                    ComboBoxes.GetListItemFromValue(names, values, "b"), ComboBoxes.GetListItemFromValue(names, values, "g") });
                // These look-ups return the position as a string, or "-1" when it is not found.
                // The overload taking the list first returns an int instead.
                Assert.Equal(new[] { "1", "-1", "0", "-1" }, new[] { ComboBoxes.Get2DARowFromArray("Blue", names), ComboBoxes.Get2DARowFromArray("x", names),
                    ComboBoxes.Get2DARowFromList("Red", names), ComboBoxes.Get2DARowFromList("x", names) });
                Assert.Equal(-1, ComboBoxes.Get2DARowFromArray(names, "x"));
            });
        }
    }
}
