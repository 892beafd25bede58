/*
 * Tests the plug-in's input box, the death-event lookup on creatures, and the small string,
 * random, file and walk-rate helpers. Answer starts a WinForms timer before calling
 * PluginForm.InputBox; the timer's Tick handler fills in and clicks the dialog once it is visible,
 * so the box is answered without a user. The other two tests call static helpers directly and
 * compare results with worked inputs.
 */
extern alias lib;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using lib::syvevia;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Blueprints;
using Xunit;

namespace Tests
{
    public class LibraryHelperTests
    {
        /// <summary>Shows the input box and, once it is up, types the text and presses the button.</summary>
        private static DialogResult Answer(string typed, string button, ref string value)
        {
            // This is the System.Windows.Forms timer, so Tick runs through the message loop while
            // the box is shown, every 50 ms.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Rename" && f.Visible);
                // The box may not be up yet; this tick does nothing and the next one tries again.
                if (box == null)
                    return;
                // Stopped before acting so a later tick can't type or click a second time.
                timer.Stop();
                // Single throws unless the box has exactly one text box and exactly one button
                // with that caption.
                box.Controls.OfType<TextBox>().Single().Text = typed;
                box.Controls.OfType<Button>().Single(b => b.Text == button).PerformClick();
            };
            timer.Start();
            return PluginForm.InputBox("Rename", "New name:", ref value);
        }

        // L10: the input box returns what was typed and the button pressed.
        [Fact]
        public void InputBoxReturnsTypedTextAndButton()
        {
            Ui.Run(() =>
            {
                string value = "old";
                Assert.Equal(DialogResult.OK, Answer("new name", "OK", ref value));
                Assert.Equal("new name", value);
                // After Cancel only the result is checked, not value.
                Assert.Equal(DialogResult.Cancel, Answer("other", "Cancel", ref value));
            });
        }

        // L12: the number of the creature's first Death event, or "".
        [Fact]
        public void DeathFlagIsTheFirstDeathEvent()
        {
            NWN2CreatureBlueprint creature = new NWN2CreatureBlueprint();
            Assert.Equal("", SE.GetDeathFlagID(creature));
            creature.Variables.Add(new NWN2ScriptVariable { Name = "LEG_QUEST_SE_Events", ValueInt = 3 });
            creature.Variables.Add(new NWN2ScriptVariable { Name = "LEG_QUEST_SE_MyEvent_1", ValueString = "Talk" });
            // Events exist but none is "Death", so the result is still "".
            Assert.Equal("", SE.GetDeathFlagID(creature));
            creature.Variables.Add(new NWN2ScriptVariable { Name = "LEG_QUEST_SE_MyEvent_2", ValueString = "Death" });
            creature.Variables.Add(new NWN2ScriptVariable { Name = "LEG_QUEST_SE_MyEvent_3", ValueString = "Death" });
            // Events 2 and 3 are both Death, and the first one is returned as text.
            Assert.Equal("2", SE.GetDeathFlagID(creature));
        }

        // The string, random, file and walk rate helpers give what their comments say.
        [Fact]
        public void UtilityHelpersFollowTheirComments()
        {
            // Traced: the apostrophe and space are dropped and the text is lowercased, so "Bob's
            // Inn" becomes "bobsinn".
            Assert.Equal("bobsinn", Utility.GetCleanTagString("Bob's Inn"));
            Assert.Equal("O\\'Neil", Utility.GetCleanString("O'Neil"));
            Assert.Equal("ab", Utility.RemoveSlashesString("a\\b"));
            Assert.Equal("abc", Utility.StripQuotes("\"abc\""));
            // A trailing comma is stripped as well as surrounding quotes.
            Assert.Equal("abc", Utility.StripQuotes("abc,"));
            Assert.Equal("say 'hi'", Utility.ReplaceQuotes("say \"hi\""));
            // Fifty draws from (1, 3) stay within 1..2, so the upper bound is never returned.
            Assert.All(Enumerable.Range(0, 50).Select(i => Utility.RandomNumber(1, 3)), n => Assert.InRange(n, 1, 2));
            string random = Utility.RandomString(12);
            Assert.Matches("^[A-Z]{12}$", random);
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "one\ntwo\nthree");
            // No trailing newline still counts three lines, and an empty file counts zero.
            Assert.Equal(3, Utility.CountLinesInFile(file));
            File.WriteAllText(file, "");
            Assert.Equal(0, Utility.CountLinesInFile(file));
            NWN2CreatureBlueprint creature = new NWN2CreatureBlueprint();
            Utility.UpdateCreatureWalkRate(creature, 1);
            Assert.Equal(new object[] { "creaturespeed", 1 }, new object[] { creature.WalkRate.TwoDAName, creature.WalkRate.Row });
        }
    }
}
