/*
 * xUnit tests that use the TeleportForm helpers to check the teleport form end to end. They check
 * which local variables Finish writes on the selected object, that reopening rebuilds the grid
 * from them, how rows are edited and removed, how server and instance portals land in the prefixed
 * tables, and which messages end a wrong start. Each test but the last runs inside
 * TeleportForm.Run and so gets fresh tables and a fresh module copy; the last uses Ui.Run alone,
 * since it never reaches a save.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NWN2Toolset;
using NWN2Toolset.NWN2.Data.Instances;
using TD.SandBar;
using Xunit;

namespace Tests
{
    public class TeleportRulesTests
    {
        /// <summary>
        /// One destination per requirement kind; a row's 1-based position becomes the variable
        /// suffix, so w1 writes names ending _1 and w11 names ending _11.
        /// </summary>
        private static readonly Destination[] EveryRequirement =
        {
            new Destination { WPTag = "w1", Requirement = "Item", Value = "Blue Key", Option1 = true },
            new Destination { WPTag = "w2", Requirement = "Feat", Value = "Spell Focus" },
            new Destination { WPTag = "w3", Requirement = "Race", Value = "Human" },
            new Destination { WPTag = "w4", Requirement = "SubRace", Value = "Moon Elf" },
            new Destination { WPTag = "w5", Requirement = "MinLevel", Value = "4" },
            new Destination { WPTag = "w6", Requirement = "MaxLevel", Value = "30" },
            new Destination { WPTag = "w7", Requirement = "Alignment", Value = "Chaotic Evil" },
            new Destination { WPTag = "w8", Requirement = "QuestStarted", Value = "Bandit Camp" },
            new Destination { WPTag = "w9", Requirement = "QuestNotStarted", Value = "The Lost Key" },
            new Destination { WPTag = "w10", Requirement = "QuestFinished", Value = "Sunken Temple" },
            new Destination { WPTag = "w11", Requirement = "Skill", Value = "Use Magic Device", SkillDC = "25", ShowSkill = true,
                Effect = "fx light column", SpecialEffect = "VFX SMOKE PUFF", Animation = "kneel_idle", Message = "Hold on", Sound = "snd_x2_wind" },
        };

        // Each requirement kind is stored as the number or text the code computes and survives reopen and Finish again.
        [Fact]
        public void EveryRequirementKindSurvivesTheRoundTrip()
        {
            TeleportForm.Run((main, menu, prefix) =>
            {
                // The cast takes the first instance of the first area to be a placeable in the
                // sample module.
                NWN2PlaceableInstance stone = (NWN2PlaceableInstance)main.Module.Areas[0].Instances[0];
                TeleportForm.Select(stone);
                Form form = TeleportForm.Open(menu, TeleportForm.Placeable);
                foreach (Destination d in EveryRequirement)
                    TeleportForm.Add(form, d);
                Assert.Empty(TeleportForm.Finish(form));
                List<string> saved = TeleportForm.Vars(stone.Variables);
                // The pairs show what each kind stores: Item saves key_blue for "Blue Key", Feat,
                // Race, SubRace and Skill save numbers, the levels and Alignment keep the entered
                // text, and the quests save Q codes. The skill row adds SkillDC, SkillShow,
                // Effect, SpecialDelayEffect and DelayAnimation, and the item row also gets
                // Feat_1=-1 and Option1_1=1.
                string[] expected = { "LEG_TELE_Item_1=key_blue", "LEG_TELE_Feat_2=3", "LEG_TELE_Race_3=4", "LEG_TELE_SubRace_4=1", "LEG_TELE_MinLevel_5=4",
                    "LEG_TELE_MaxLevel_6=30", "LEG_TELE_Alignment_7=Chaotic Evil", "LEG_TELE_QuestStarted_8=Q2", "LEG_TELE_QuestNotStarted_9=Q1",
                    "LEG_TELE_QuestFinished_10=Q3", "LEG_TELE_Skill_11=4", "LEG_TELE_SkillDC_11=25", "LEG_TELE_SkillShow_11=1", "LEG_TELE_Effect_11=6",
                    "LEG_TELE_SpecialDelayEffect_11=4", "LEG_TELE_DelayAnimation_11=kneel_idle", "LEG_TELE_Feat_1=-1", "LEG_TELE_Option1_1=1" };
                // Except only proves each expected pair is present; other saved variables do not
                // fail this check.
                Assert.Empty(expected.Except(saved));

                form = TeleportForm.Open(menu, TeleportForm.Placeable);
                // Column 2 shows the entered text again, such as "Blue Key", not the stored code,
                // so reopening maps the codes back to names.
                Assert.Equal(EveryRequirement.Select(d => d.Value), TeleportForm.Rows(form).Select(r => r[2]));
                // Row 10 is the skill destination; its cells 4, 7, 14, 15, 16 and 17 hold effect,
                // special effect, animation, DC, show-skill as "1" and message.
                Assert.Equal(new[] { "fx light column", "VFX SMOKE PUFF", "kneel_idle", "25", "1", "Hold on" },
                    TeleportForm.Rows(form)[10].Where((c, i) => new[] { 4, 7, 14, 15, 16, 17 }.Contains(i)));
                Assert.Empty(TeleportForm.Finish(form));
                // Finishing again without edits must write exactly the same sorted variables.
                Assert.Equal(saved, TeleportForm.Vars(stone.Variables));
            });
        }

        // Double-click puts a row back into the form; Remove drops the current row; an empty grid removes every variable.
        [Fact]
        public void RowsAreEditedRemovedAndClearedAway()
        {
            TeleportForm.Run((main, menu, prefix) =>
            {
                // The cast takes the second instance of the first area to be a waypoint.
                NWN2WaypointInstance wp = (NWN2WaypointInstance)main.Module.Areas[0].Instances[1];
                TeleportForm.Select(wp);
                Form form = TeleportForm.Open(menu, TeleportForm.Waypoint);
                TeleportForm.Add(form, new Destination { WPTag = "wp_1", Requirement = "Race", Value = "Gnome" });
                TeleportForm.Add(form, new Destination { Kind = "Instance", ServerID = "keep", IP = "h", Port = "1", Instances = "2", MaxPlayers = "4", WPTag = "wp_keep" });
                // Double-clicking row 1 takes the instance row out of the grid and into the
                // fields, leaving only the race row.
                TeleportForm.DoubleClick(form, 1);
                Assert.Single(TeleportForm.Rows(form));
                Assert.True(form.Get<RadioButton>("radioButtonInstanceTP").Checked);
                Assert.Equal("keep", form.Get<TextBox>("textBoxServerID").Text);
                Assert.Equal("2", form.Get<TextBox>("textBoxInstances").Text);
                Assert.Equal("4", form.Get<TextBox>("textBoxMaxPlayers").Text);
                Assert.Equal("wp_keep", form.Get<TextBox>("textBoxWPTag").Text);
                // Re-adding appends the row, so after the race row goes the same way the order is
                // instance then race; the race row's variables therefore end in _2.
                form.Get<Button>("buttonAdd").PerformClick();
                TeleportForm.DoubleClick(form, 0);
                Assert.True(form.Get<RadioButton>("radioButtonRace").Checked);
                Assert.Equal("Gnome", form.Get<ComboBox>("comboBoxMulti").Text);
                form.Get<Button>("buttonAdd").PerformClick();
                // Column 9 holds the server ID: "keep" for the instance row and "" for the race
                // row.
                Assert.Equal(new[] { "keep", "" }, TeleportForm.Rows(form).Select(r => r[9]));
                Assert.Empty(TeleportForm.Finish(form));
                // Gnome is stored as 2 under the race row's new position 2.
                Assert.Equal("2", TeleportForm.Var(wp.Variables, "LEG_TELE_Race_2"));

                form = TeleportForm.Open(menu, TeleportForm.Waypoint);
                DataGridView grid = form.Get<DataGridView>("dataGridViewItems");
                // After reopening, row 0 is the instance row, so this Remove leaves only the race
                // row.
                grid.CurrentCell = grid.Rows[0].Cells[0];
                form.Get<Button>("buttonRemove").PerformClick();
                Assert.Equal(new[] { "Race" }, TeleportForm.Rows(form).Select(r => r[1]));
                grid.CurrentCell = grid.Rows[0].Cells[0];
                form.Get<Button>("buttonRemove").PerformClick();
                // With the grid empty, Finish must remove every variable from the waypoint.
                Assert.Empty(TeleportForm.Finish(form));
                Assert.Empty(wp.Variables);
            });
        }

        // Saving server and instance portals again replaces their rows instead of adding more.
        [Fact]
        public void SavingAgainReplacesPortalRows()
        {
            TeleportForm.Run((main, menu, prefix) =>
            {
                TeleportForm.Select(main.Module.Areas[0].Instances[0]);
                Form form = TeleportForm.Open(menu, TeleportForm.Placeable);
                TeleportForm.Add(form, new Destination { Kind = "Server", ServerID = "s1", IP = "a", Port = "1", WPTag = "x" });
                TeleportForm.Add(form, new Destination { Kind = "Instance", ServerID = "i1", IP = "b", Port = "2", Instances = "2", MaxPlayers = "8", WPTag = "y" });
                Assert.Empty(TeleportForm.Finish(form));
                // Opening and finishing again without edits saves both portals a second time.
                Assert.Empty(TeleportForm.Finish(TeleportForm.Open(menu, TeleportForm.Placeable)));
                // One row per portal ID even after the second save, sorted so i1 comes before s1.
                Assert.Equal(new[] { "i1", "s1" }, Db.Column("SELECT PortalID FROM `" + prefix + "_portals` ORDER BY PortalID"));
                // Instances "2" gives the instance portal rows numbered 0 and 1.
                Assert.Equal(new[] { "i1:0", "i1:1" }, Db.Column("SELECT CONCAT(PortalID, ':', InstanceNumber) FROM `" + prefix + "_instances` ORDER BY InstanceNumber"));
            });
        }

        // The mistakes the code checks end in its own message and the form closes.
        [Fact]
        public void WrongSelectionOrNoAreaEndsInMessage()
        {
            Ui.Run(() =>
            {
                NWN2ToolsetMainForm main = Ui.OpenSampleModule();
                MenuButtonItem menu = Ui.LoadPlugin().PluginMenuItem;
                List<string> messages = new List<string>();
                // A waypoint is selected but the Door entry is opened, which gives the "No Object"
                // message.
                TeleportForm.Select(main.Module.Areas[0].Instances[1]);
                Assert.Null(TeleportForm.Open(menu, TeleportForm.Door, messages));
                // Closing the area viewer leaves no area open, so the next entry gives "No Area".
                main.CloseViewer(main.GetActiveViewer(), false);
                Assert.Null(TeleportForm.Open(menu, TeleportForm.Trigger, messages));
                // Each message is captured as caption, colon, text.
                Assert.Equal(new[] { "No Object: You must select a teleport object first.", "No Area: You must Load an Area first." }, messages);
            });
        }
    }
}
