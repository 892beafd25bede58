/*
 * Drives the teleport destinations form from the plug-in menu, once for the open area and once for
 * a selected item blueprint, then checks the variables stored on that area or blueprint and what
 * reopening the form reads back. Each test runs inside TeleportForm.Run, whose callback receives
 * the main window, the plug-in's menu item and a table prefix. Open picks the menu entry, Add
 * fills in one destination, Finish commits the form and Var reads one stored variable. Every
 * Finish in these tests is expected to return an empty collection.
 */
using System.Linq;
using System.Windows.Forms;
using NWN2Toolset;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Blueprints;
using OEIShared.IO.TwoDA;
using TD.SandBar;
using Xunit;

namespace Tests
{
    public class AreaItemTeleportTests
    {
        // P7: destinations on the open area; the portal rows stored before are replaced.
        [Fact]
        public void AreaGetsDestinationsAndPortalRows()
        {
            // The first pass writes two destinations. The second pass reopens the form, edits both
            // rows and saves again, so the test covers a fresh write and then a rewrite of the
            // same area.
            TeleportForm.Run((main, menu, prefix) =>
            {
                NWN2GameArea area = main.Module.Areas[0];
                Form form = TeleportForm.Open(menu, TeleportForm.Area);
                // The cooldown is typed as text into a masked box. The later checks expect "5" to
                // be kept after the second save, even though the second pass never touches this
                // box.
                form.Get<MaskedTextBox>("textBoxCooldown").Text = "5";
                TeleportForm.Add(form, new Destination { DestType = "Campsite", Requirement = "MaxLevel", Value = "12" });
                // Instances "2" on this Instance destination is what later shows up in the
                // instances table as InstanceNumber 0 and 1, two rows for a count of 2.
                TeleportForm.Add(form, new Destination { Kind = "Instance", ServerID = "tower", IP = "h", Port = "7", Instances = "2", MaxPlayers = "3", WPTag = "wp_tower" });
                Assert.Empty(TeleportForm.Finish(form));
                // Per-destination variables take a 1-based suffix, so the second Add is read back
                // through the _2 names.
                Assert.Equal("2", TeleportForm.Var(area.Variables, "LEG_TELE_Destinations"));
                Assert.Equal("5", TeleportForm.Var(area.Variables, "LEG_TELE_Cooldown"));
                Assert.Equal("Campsite", TeleportForm.Var(area.Variables, "LEG_TELE_DestType_1"));
                Assert.Equal("tower", TeleportForm.Var(area.Variables, "LEG_TELE_PortalID_2"));
                Assert.Equal("1", TeleportForm.Var(area.Variables, "LEG_TELE_NOSAVES"));

                form = TeleportForm.Open(menu, TeleportForm.Area);
                // Joining the first four cells of each row gives a compact check. The campsite row
                // shows its requirement as "Max Level" although "MaxLevel" was entered, and the
                // instance destination reads back as a WP row carrying its waypoint tag.
                Assert.Equal(new[] { "Campsite|Max Level|12|", "WP|||wp_tower" }, TeleportForm.Rows(form).Select(r => string.Join("|", r.Take(4))));
                Assert.Equal("2", TeleportForm.Rows(form)[1][13]);
                // Double-clicking the row written as an Instance destination restores the instance
                // radio button. Pressing Add without changes keeps it as an instance destination
                // for the final save, as the portal check below shows.
                TeleportForm.DoubleClick(form, 1);
                Assert.True(form.Get<RadioButton>("radioButtonInstanceTP").Checked);
                form.Get<Button>("buttonAdd").PerformClick();
                TeleportForm.DoubleClick(form, 0);
                form.Get<RadioButton>("radioButtonWPTag").Checked = true;
                form.Get<TextBox>("textBoxWPTag").Text = "wp_camp";
                form.Get<Button>("buttonAdd").PerformClick();
                Assert.Empty(TeleportForm.Finish(form));
                // After the campsite row becomes a waypoint destination, NOSAVES is no longer
                // stored and Var gives null for it. The cooldown from the first pass survives the
                // rewrite.
                Assert.Null(TeleportForm.Var(area.Variables, "LEG_TELE_NOSAVES"));
                Assert.Equal("5", TeleportForm.Var(area.Variables, "LEG_TELE_Cooldown"));
                // Both queries build the table name from the test's prefix. One portal row and
                // instance numbers 0 and 1 remain, so saving again replaces the earlier rows
                // rather than adding to them.
                Assert.Equal(new[] { "tower" }, Db.Column("SELECT PortalID FROM `" + prefix + "_portals`"));
                Assert.Equal(new[] { "0", "1" }, Db.Column("SELECT InstanceNumber FROM `" + prefix + "_instances` ORDER BY InstanceNumber"));
            });
        }

        // P8: destinations on an item blueprint, one Cast Spell property, charges at least 1.
        [Fact]
        public void ItemBlueprintGetsDestinationsAndOneCastSpellProperty()
        {
            TeleportForm.Run((main, menu, prefix) =>
            {
                // Destinations go on the blueprint selected in the palette, so the selection is
                // set before the form opens.
                NWN2ItemBlueprint scroll = (NWN2ItemBlueprint)main.Module.Items[2];
                main.BlueprintView.Selection = new INWN2Blueprint[] { scroll };
                Form form = TeleportForm.Open(menu, TeleportForm.Item);
                form.Get<MaskedTextBox>("textBoxCooldown").Text = "30";
                // Skill and effect are chosen by name but stored as row numbers: Lore is row 2 of
                // skills and VFX SPARKLE GOLD is row 3 of visualeffects, matching the "2" and "3"
                // checked below.
                TeleportForm.Add(form, new Destination { WPTag = "wp_home", Requirement = "Skill", Value = "Lore", SkillDC = "15", Effect = "VFX SPARKLE GOLD" });
                TeleportForm.Add(form, new Destination { DestType = "RezSite", Requirement = "QuestFinished", Value = "Bandit Camp" });
                Assert.Empty(TeleportForm.Finish(form));
                Assert.Equal("2", TeleportForm.Var(scroll.Variables, "LEG_TELE_Destinations"));
                Assert.Equal("2", TeleportForm.Var(scroll.Variables, "LEG_TELE_Skill_1"));
                Assert.Equal("3", TeleportForm.Var(scroll.Variables, "LEG_TELE_Effect_1"));
                Assert.Equal("RezSite", TeleportForm.Var(scroll.Variables, "LEG_TELE_DestType_2"));
                // Finish leaves exactly one Cast Spell property on the scroll and Charges at 1.
                Assert.Equal("Cast_Spell", scroll.Properties.Single().PropertyName.ToString());
                Assert.Equal(1, scroll.Charges);

                // Five charges set before the second save check that the minimum of 1 does not
                // lower a larger count. A second Finish also must not add another property.
                scroll.Charges = 5;
                form = TeleportForm.Open(menu, TeleportForm.Item);
                Assert.Equal(new[] { "Lore", "Bandit Camp" }, TeleportForm.Rows(form).Select(r => r[2]));
                Assert.Equal("VFX SPARKLE GOLD", TeleportForm.Rows(form)[0][4]);
                Assert.Empty(TeleportForm.Finish(form));
                Assert.Single(scroll.Properties);
                Assert.Equal(NWN2Toolset.NWN2.Data.Templates.NWN2ItemTemplateData.ItemPropActivePref.IsSpecial, scroll.ItemPropActivePreference);
                Assert.Equal(5, scroll.Charges);
                Assert.Equal("30", TeleportForm.Var(scroll.Variables, "LEG_TELE_Cooldown"));
            });
        }

        // A stored effect number past the visualeffects rows reads back as an sj_sef_browser effect on areas and blueprints.
        [Fact]
        public void EffectNumbersSpanBothTablesOnAreasAndBlueprints()
        {
            TeleportForm.Run((main, menu, prefix) =>
            {
                // The sj_sef_browser effects are numbered after all visualeffects rows, so this
                // row count is the offset.
                int visualEffects = TwoDAManager.Instance.Get("visualeffects").RowCount;
                main.BlueprintView.Selection = new INWN2Blueprint[] { main.Module.Items[0] };
                // The same steps run for the area entry and then for the item entry. The blueprint
                // selection set above is what the item pass writes to.
                foreach (int entry in new[] { TeleportForm.Area, TeleportForm.Item })
                {
                    Form form = TeleportForm.Open(menu, entry);
                    // Effect names an sj_sef_browser row and SpecialEffect names a visualeffects
                    // row.
                    TeleportForm.Add(form, new Destination { WPTag = "w", Effect = "fx dust ring", SpecialEffect = "VFX GLOW RED" });
                    Assert.Empty(TeleportForm.Finish(form));
                    NWN2ScriptVarTable vars = entry == TeleportForm.Area ? main.Module.Areas[0].Variables : main.Module.Items[0].Variables;
                    // With 5 visualeffects rows, fx dust ring at sj_sef_browser row 3 is stored as
                    // 5 + 3 = 8. VFX GLOW RED is stored as its own row, 1. Reopening maps 8 back
                    // into the second table.
                    Assert.Equal((visualEffects + 3).ToString(), TeleportForm.Var(vars, "LEG_TELE_Effect_1"));
                    Assert.Equal("1", TeleportForm.Var(vars, "LEG_TELE_SpecialDelayEffect_1"));
                    form = TeleportForm.Open(menu, entry);
                    Assert.Equal(new[] { "fx dust ring", "VFX GLOW RED" }, new[] { TeleportForm.Rows(form)[0][4], TeleportForm.Rows(form)[0][7] });
                    // The reopened form is closed without Finish once its row has been checked.
                    form.Close();
                }
            });
        }
    }
}
