/*
 * Test helpers that drive the teleport plug-in's form through its own controls and read back what
 * it saves. Run opens a fresh module copy, loads the plug-in and configures tables under a new
 * prefix, then hands the main form, the plug-in menu and that prefix to a test; the tables are
 * dropped even if the test throws. A test selects an instance, opens a menu entry to get the form,
 * fills and commits rows with Add, inspects them with Rows, pulls one back for editing with
 * DoubleClick, and saves with Finish. Vars and Var then read the local variables written to the
 * selected object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NWN2Toolset;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Views;
using TD.SandBar;
using Xunit;

namespace Tests
{
    /// <summary>One destination as a user enters it in the Teleport form.</summary>
    public class Destination
    {
        /// <summary>
        /// Add maps Server to radioButtonServerTP and Instance to radioButtonInstanceTP; any other
        /// value, not only Standard, checks radioButtonStandard.
        /// </summary>
        public string Kind = "Standard";          // Standard, Server or Instance
        /// <summary>
        /// Appended to "radioButton", so it must match a control name exactly or Get throws.
        /// </summary>
        public string DestType = "WPTag";         // WPTag, Campsite, BindPoint or RezSite
        public string WPTag = "";
        /// <summary>
        /// Left empty, Add touches no requirement button, so whatever the form had checked stays
        /// checked.
        /// </summary>
        public string Requirement = "";           // the radio button's name without radioButton
        public string Value = "";
        public string SkillDC = "";
        public bool ShowSkill;
        public string Effect = "";
        public string SpecialEffect = "";
        public string Sound = "";
        public string Delay = "";
        public string Animation = "";
        public bool Party;
        public bool Option1;
        public string Message = "";
        /// <summary>
        /// Add writes these boxes for every destination, so the empty defaults clear values left
        /// from the previous one.
        /// </summary>
        public string ServerID = "", IP = "", Port = "", Password = "", Instances = "", MaxPlayers = "";
    }

    /// <summary>Drives the plug-in's Teleport form as a user does.</summary>
    public static class TeleportForm
    {
        /// <summary>
        /// Indexes into the plug-in menu's Items, passed as the entry argument of Open.
        /// </summary>
        public const int Placeable = 1, Waypoint = 2, Door = 3, Trigger = 4, Area = 5, Item = 6;

        /// <summary>
        /// Runs a test on the sample module with the plug-in loaded and the teleport tables made by
        /// Configuration under a new prefix, which is dropped afterwards.
        /// </summary>
        public static void Run(Action<NWN2ToolsetMainForm, MenuButtonItem, string> test)
        {
            // The prefix is made before the try so the finally block can always drop its tables.
            string prefix = Db.NewPrefix();
            try
            {
                // Ui.Run rethrows a failure from its thread here, so the finally block still runs.
                Ui.Run(() =>
                {
                    NWN2ToolsetMainForm main = Ui.OpenSampleModule();
                    MenuButtonItem menu = Ui.LoadPlugin().PluginMenuItem;
                    // Configure gives back the messages it saw; an empty list means configuration
                    // raised no dialog.
                    Assert.Empty(ConfigurationTests.Configure(menu, prefix, "", "10", false, true, false, "srv1"));
                    test(main, menu, prefix);
                });
            }
            finally
            {
                Db.DropTables(prefix);
            }
        }

        /// <summary>
        /// A closed viewer gives null here, and Select then throws on the property set; a non-area
        /// viewer makes the cast throw.
        /// </summary>
        public static NWN2AreaViewer Viewer { get { return (NWN2AreaViewer)NWN2ToolsetMainForm.App.GetActiveViewer(); } }

        public static void Select(INWN2Instance instance)
        {
            // Null clears the selection with an empty array.
            Viewer.SelectedInstances = instance == null ? new INWN2Instance[0] : new[] { instance };
        }

        /// <summary>Opens the menu entry; gives the form, or null when it closed at once.</summary>
        public static Form Open(MenuButtonItem menu, int entry, List<string> messages = null)
        {
            List<string> shown = Ui.AnswerMessages(() => menu.Items[entry].PerformActivate());
            // A caller's list collects the messages; without one, any message fails the test at
            // once.
            if (messages != null)
                messages.AddRange(shown);
            else
                Assert.Empty(shown);
            // Null when the entry closed the form or never showed it; more than one visible
            // Teleport form throws.
            return Application.OpenForms.Cast<Form>().SingleOrDefault(f => f is Rendalio_Teleport_Plugin.Teleport && f.Visible);
        }

        public static void Add(Form form, Destination d)
        {
            form.Get<RadioButton>("radioButton" + (d.Kind == "Server" ? "ServerTP" : d.Kind == "Instance" ? "InstanceTP" : "Standard")).Checked = true;
            form.Get<RadioButton>("radioButton" + d.DestType).Checked = true;
            form.Get<TextBox>("textBoxWPTag").Text = d.WPTag;
            if (d.Requirement != "")
                form.Get<RadioButton>("radioButton" + d.Requirement).Checked = true;
            form.Get<ComboBox>("comboBoxMulti").Text = d.Value;
            form.Get<MaskedTextBox>("textBoxSkillDC").Text = d.SkillDC;
            form.Get<CheckBox>("checkBoxShowSkill").Checked = d.ShowSkill;
            form.Get<ComboBox>("comboBoxTeleportEffect").Text = d.Effect;
            form.Get<ComboBox>("comboBoxSpecialDelayEffect").Text = d.SpecialEffect;
            form.Get<ComboBox>("comboBoxSoundEffect").Text = d.Sound;
            form.Get<MaskedTextBox>("textBoxDelay").Text = d.Delay;
            form.Get<ComboBox>("comboBoxDelayAnimation").Text = d.Animation;
            form.Get<CheckBox>("checkBoxPartyTP").Checked = d.Party;
            form.Get<CheckBox>("checkBoxOption1").Checked = d.Option1;
            form.Get<TextBox>("textBoxMessage").Text = d.Message;
            form.Get<TextBox>("textBoxServerID").Text = d.ServerID;
            form.Get<TextBox>("textBoxIP").Text = d.IP;
            form.Get<TextBox>("textBoxPort").Text = d.Port;
            form.Get<TextBox>("textBoxPW").Text = d.Password;
            form.Get<TextBox>("textBoxInstances").Text = d.Instances;
            form.Get<TextBox>("textBoxMaxPlayers").Text = d.MaxPlayers;
            // Every field is set before the click, so the new row comes from this destination
            // alone and not from what the previous one left in the form.
            form.Get<Button>("buttonAdd").PerformClick();
        }

        /// <summary>The grid's rows, each as its cells' text.</summary>
        public static List<string[]> Rows(Form form)
        {
            // Convert.ToString turns a null cell into "", so empty cells compare as "" in the
            // tests.
            return form.Get<DataGridView>("dataGridViewItems").Rows.Cast<DataGridViewRow>()
                .Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)).ToArray()).ToList();
        }

        /// <summary>Double-clicks a cell of the row, as a user edits a destination.</summary>
        public static void DoubleClick(Form form, int row)
        {
            DataGridView grid = form.Get<DataGridView>("dataGridViewItems");
            // CurrentCell is moved to the row first, as a real click would do, before the event is
            // raised.
            grid.CurrentCell = grid.Rows[row].Cells[0];
            // The protected OnCellContentDoubleClick is called through reflection, so the form's
            // handlers run as for a user's double-click on column 0.
            typeof(DataGridView).GetMethod("OnCellContentDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grid, new object[] { new DataGridViewCellEventArgs(0, row) });
        }

        public static List<string> Finish(Form form)
        {
            List<string> messages = Ui.AnswerMessages(() => form.Get<Button>("buttonFinish").PerformClick());
            // Finishing must hide the form; a form still visible means the save was refused.
            Assert.False(form.Visible);
            return messages;
        }

        /// <summary>The object's variables as name=value, sorted.</summary>
        public static List<string> Vars(NWN2ScriptVarTable table)
        {
            // Int variables print their number and all others their string; sorting lets two reads
            // be compared with Assert.Equal whatever order the table holds.
            return table.Select(v => v.Name + "=" + (v.VariableType == NWN2ScriptVariableType.Int ? v.ValueInt.ToString() : v.ValueString)).OrderBy(s => s).ToList();
        }

        public static string Var(NWN2ScriptVarTable table, string name)
        {
            NWN2ScriptVariable v = table.GetVariable(name);
            // Null when the object has no variable of that name.
            return v == null ? null : v.VariableType == NWN2ScriptVariableType.Int ? v.ValueInt.ToString() : v.ValueString;
        }

        /// <summary>Writes a script into the module folder and gives its entry, as an existing event script.</summary>
        public static OEIShared.IO.IResourceEntry ExistingScript(NWN2ToolsetMainForm main, string name)
        {
            // A five-line script is written straight into the module folder so the repository can
            // find it as an existing resource.
            File.WriteAllLines(Path.Combine(main.Module.Repository.DirectoryName, name + ".nss"),
                new[] { "// old script", "void main()", "{", "    SpeakString(\"hello\");", "}" });
            return main.Module.Repository.FindResource(new OEIShared.Utils.OEIResRef(name), OEIShared.Utils.BWResourceTypes.GetResourceType("nss"));
        }
    }
}
