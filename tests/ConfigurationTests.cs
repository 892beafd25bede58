/*
 * Runs the plug-in's Configuration dialog end to end. Each test opens the sample module with
 * leg_tele.ini removed, loads the plug-in, fills the dialog through Configure and checks what
 * Finish leaves behind: the settings file, the constants script, the module variables and the
 * database tables. Tests that reach the database take a fresh prefix from Db.NewPrefix and drop
 * its tables after Ui.Run returns. Other tests edit leg_master.ini in the module folder first, to
 * point the database at another port or to switch on the campaign level.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NWN2Toolset;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Campaign;
using TD.SandBar;
using Xunit;

namespace Tests
{
    public class ConfigurationTests
    {
        /// <summary>
        /// Configuration writes its module-wide settings to the module's own variables, which this
        /// helper reads.
        /// </summary>
        private static string Var(NWN2ToolsetMainForm main, string name)
        {
            return TeleportForm.Var(main.Module.ModuleInfo.Variables, name);
        }

        /// <summary>The sample module as it is before the teleport system is configured.</summary>
        private static NWN2ToolsetMainForm OpenWithoutSettings()
        {
            NWN2ToolsetMainForm main = Ui.OpenSampleModule();
            // Removing the settings file means the dialog opens without saved settings.
            File.Delete(Path.Combine(main.Module.Repository.DirectoryName, "leg_tele.ini"));
            return main;
        }

        /// <summary>Opens Configuration from the plug-in's menu, fills it and presses Finish; gives the messages shown.</summary>
        internal static List<string> Configure(MenuButtonItem menu, string prefix, string entryWP, string resetMins, bool camps, bool serverToServer, bool vault, string serverID)
        {
            // The plug-in menu's first sub-entry opens Configuration. OpenPluginForm then fetches
            // that form so its controls can be set by name.
            menu.Items[0].PerformActivate();
            Form form = FormExtensions.OpenPluginForm();
            form.Get<TextBox>("textboxTablePrefix").Text = prefix;
            form.Get<TextBox>("textBoxEntryWP").Text = entryWP;
            form.Get<MaskedTextBox>("textBoxResetMins").Text = resetMins;
            form.Get<CheckBox>("checkBoxPCCampsites").Checked = camps;
            form.Get<CheckBox>("checkBoxServerToServer").Checked = serverToServer;
            form.Get<CheckBox>("checkBoxSkywingsServerVault").Checked = vault;
            form.Get<TextBox>("textBoxServerID").Text = serverID;
            // The click runs inside AnswerMessages, so any message boxes Finish shows are answered
            // and their texts are returned to the caller.
            List<string> messages = Ui.AnswerMessages(() => form.Get<Button>("buttonConfigurationFinish").PerformClick());
            // The dialog must be hidden after Finish even when messages were shown, as in the test
            // without a database.
            Assert.False(form.Visible);
            return messages;
        }

        // P2: Finish writes the settings file, the constants script, the module variables and the tables; reopening shows them.
        [Fact]
        public void FinishWritesSettingsScriptVariablesAndTables()
        {
            string prefix = Db.NewPrefix();
            Ui.Run(() =>
            {
                NWN2ToolsetMainForm main = OpenWithoutSettings();
                MenuButtonItem menu = Ui.LoadPlugin().PluginMenuItem;
                string folder = main.Module.Repository.DirectoryName;

                // The first Finish with a fresh prefix shows no messages and creates the three
                // tables checked below.
                Assert.Empty(Configure(menu, prefix, "wp_start", "15", true, true, false, "server7"));
                // Settings are written one key per line in this fixed order. Checkbox states
                // appear as TRUE or FALSE, and the reset minutes go to BINDRESET.
                Assert.Equal(new[] { "VERSION=2.1", "DBTELETPREFIX=" + prefix, "ENTRYWP=wp_start", "SAVECAMPS=TRUE", "SERVERTOSERVER=TRUE", "BINDRESET=15", "SKYWINGSSERVERVAULT=FALSE" },
                    File.ReadAllLines(Path.Combine(folder, "leg_tele.ini")));
                string constants = File.ReadAllText(Path.Combine(folder, "leg_tele_constants.nss"));
                Assert.Contains("const string TELEPREFIX = \"" + prefix + "\";", constants);
                Assert.Contains("const int BINDRESET = 15;", constants);
                Assert.Equal("wp_start", Var(main, "LEG_TELE_SERVERSTARTWP"));
                Assert.Equal("server7", Var(main, "LEG_TELE_SERVERID"));
                // In the module variables the same checkboxes become numbers: the checked campsite
                // box is "1" and the unchecked vault box is "0".
                Assert.Equal("1", Var(main, "LEG_TELE_SAVECAMPSITES"));
                Assert.Equal("0", Var(main, "LEG_TELE_ServerVault"));
                Assert.Equal(new[] { prefix + "_campsite", prefix + "_instances", prefix + "_portals" }, Db.Tables(prefix).OrderBy(t => t));
                Assert.Equal(new[] { "leg_tele_constants" }, main.Module.Scripts.Select(s => s.Name));

                // A second Finish with the same values must show no messages and must not add a
                // second copy of the constants script.
                Assert.Empty(Configure(menu, prefix, "wp_start", "15", true, true, false, "server7"));
                Assert.Single(main.Module.Scripts);

                // Reopening fills every control back, including the server ID. That value appears
                // only among the module variables, not in leg_tele.ini.
                menu.Items[0].PerformActivate();
                Form form = FormExtensions.OpenPluginForm();
                Assert.Equal(prefix, form.Get<TextBox>("textboxTablePrefix").Text);
                Assert.Equal("wp_start", form.Get<TextBox>("textBoxEntryWP").Text);
                Assert.Equal("15", form.Get<MaskedTextBox>("textBoxResetMins").Text);
                Assert.True(form.Get<CheckBox>("checkBoxPCCampsites").Checked);
                Assert.True(form.Get<CheckBox>("checkBoxServerToServer").Checked);
                Assert.False(form.Get<CheckBox>("checkBoxSkywingsServerVault").Checked);
                Assert.Equal("server7", form.Get<TextBox>("textBoxServerID").Text);
                form.Close();
            });
            // The tables are dropped after Ui.Run ends so later runs never see this prefix.
            Db.DropTables(prefix);
        }

        /// <summary>
        /// Finishing with a new prefix moves the old tables instead of creating empty ones: a
        /// portal row inserted under the old prefix is found under the new one, and no old table
        /// remains.
        /// </summary>
        [Fact]
        public void ChangedPrefixRenamesTheTables()
        {
            string oldPrefix = Db.NewPrefix(), newPrefix = Db.NewPrefix();
            Ui.Run(() =>
            {
                OpenWithoutSettings();
                MenuButtonItem menu = Ui.LoadPlugin().PluginMenuItem;
                Assert.Empty(Configure(menu, oldPrefix, "", "10", false, true, false, ""));
                // The insert names every column the portals table must accept, Type included, so
                // it succeeds only against the layout the first Finish created.
                Db.Exec("INSERT INTO `" + oldPrefix + "_portals` (PortalID, PortalIP, PortalBase, Item, Feat, Password, Type) VALUES ('p1', '', '', '', '', '', 'Server')");

                Assert.Empty(Configure(menu, newPrefix, "", "10", false, true, false, ""));
                Assert.Empty(Db.Tables(oldPrefix));
                Assert.Equal(new[] { newPrefix + "_campsite", newPrefix + "_instances", newPrefix + "_portals" }, Db.Tables(newPrefix).OrderBy(t => t));
                Assert.Equal(new[] { "p1" }, Db.Column("SELECT PortalID FROM `" + newPrefix + "_portals`"));
            });
            Db.DropTables(oldPrefix, newPrefix);
        }

        /// <summary>
        /// Tables with an earlier column layout, plus a VERSION=1.5 settings file, get the missing
        /// columns when Finish runs, and the file is rewritten as VERSION=2.1.
        /// </summary>
        [Fact]
        public void OldTablesGetTheLaterColumns()
        {
            string prefix = Db.NewPrefix();
            // Portals lacks MaxPlayers and Type, and instances lacks Hosted. The checks below
            // expect MaxPlayers then Type after Password, and Hosted last.
            Db.Exec("CREATE TABLE `" + prefix + "_portals` (PortalID varchar(32) NOT NULL, PortalIP varchar(15) NOT NULL, PortalBase varchar(5) NOT NULL, Item varchar(32) NOT NULL, Feat varchar(5) NOT NULL, Password varchar(32) NOT NULL)");
            Db.Exec("CREATE TABLE `" + prefix + "_instances` (PortalID varchar(32) NOT NULL, InstanceNumber int NOT NULL, Active int NOT NULL, Restarting int NOT NULL)");
            Ui.Run(() =>
            {
                NWN2ToolsetMainForm main = OpenWithoutSettings();
                File.WriteAllLines(Path.Combine(main.Module.Repository.DirectoryName, "leg_tele.ini"),
                    new[] { "VERSION=1.5", "DBTELETPREFIX=" + prefix, "ENTRYWP=", "SAVECAMPS=FALSE", "SERVERTOSERVER=TRUE", "BINDRESET=10" });
                Assert.Empty(Configure(Ui.LoadPlugin().PluginMenuItem, prefix, "", "10", false, true, false, ""));
                Assert.Equal(new[] { "PortalID", "PortalIP", "PortalBase", "Item", "Feat", "Password", "MaxPlayers", "Type" }, Db.Columns(prefix + "_portals"));
                Assert.Equal(new[] { "PortalID", "InstanceNumber", "Active", "Restarting", "Hosted" }, Db.Columns(prefix + "_instances"));
                Assert.Equal("VERSION=2.1", File.ReadLines(Path.Combine(main.Module.Repository.DirectoryName, "leg_tele.ini")).First());
            });
            Db.DropTables(prefix);
        }

        /// <summary>
        /// With PORT changed to 1 in leg_master.ini, Finish shows two messages: an error and a note
        /// that no database is configured. It still writes the settings file, the constants script
        /// and the module variables.
        /// </summary>
        [Fact]
        public void WithoutDatabaseFilesAndVariablesAreStillWritten()
        {
            Ui.Run(() =>
            {
                NWN2ToolsetMainForm main = OpenWithoutSettings();
                string folder = main.Module.Repository.DirectoryName;
                string master = Path.Combine(folder, "leg_master.ini");
                File.WriteAllText(master, File.ReadAllText(master).Replace("PORT=3307", "PORT=1"));
                List<string> messages = Configure(Ui.LoadPlugin().PluginMenuItem, "leg_tele", "wp_a", "10", false, true, true, "s1");
                Assert.Equal(2, messages.Count);
                Assert.StartsWith("Error: Error 1042 has occurred", messages[0]);
                Assert.Contains("NOTE: A database has not been configured", messages[1]);
                Assert.True(File.Exists(Path.Combine(folder, "leg_tele.ini")));
                Assert.True(File.Exists(Path.Combine(folder, "leg_tele_constants.nss")));
                // The checked vault box is stored as "1" even though the database step failed.
                Assert.Equal("1", Var(main, "LEG_TELE_ServerVault"));
            });
        }

        /// <summary>
        /// With CAMPAIGNLEVEL=TRUE and an active campaign, the constants script goes to the
        /// campaign's folder and script list instead of the module's, while leg_tele.ini stays in
        /// the module folder.
        /// </summary>
        [Fact]
        public void CampaignLevelPutsTheConstantsScriptInTheCampaign()
        {
            Ui.Run(() =>
            {
                NWN2ToolsetMainForm main = OpenWithoutSettings();
                string folder = main.Module.Repository.DirectoryName;
                string master = Path.Combine(folder, "leg_master.ini");
                File.WriteAllText(master, File.ReadAllText(master).Replace("CAMPAIGNLEVEL=FALSE", "CAMPAIGNLEVEL=TRUE"));
                // The campaign lives in a folder named campaign beside the module folder.
                NWN2Campaign campaign = new NWN2Campaign("camp", Path.Combine(folder, "..", "campaign"));
                NWN2CampaignManager.Instance.ActiveCampaign = campaign;
                try
                {
                    Assert.Empty(Configure(Ui.LoadPlugin().PluginMenuItem, "leg_tele", "", "10", false, false, false, ""));
                }
                finally
                {
                    // The active campaign is cleared in finally so a failed Configure does not
                    // leave it set for later tests.
                    NWN2CampaignManager.Instance.ActiveCampaign = null;
                }
                Assert.True(File.Exists(Path.Combine(campaign.Repository.DirectoryName, "leg_tele_constants.nss")));
                Assert.False(File.Exists(Path.Combine(folder, "leg_tele_constants.nss")));
                Assert.Equal(new[] { "leg_tele_constants" }, campaign.Scripts.Select(s => s.Name));
                Assert.Empty(main.Module.Scripts);
                Assert.True(File.Exists(Path.Combine(folder, "leg_tele.ini")));
            });
        }
    }
}
