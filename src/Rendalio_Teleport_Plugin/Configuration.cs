using syvevia;
using System;
using System.Windows.Forms;
using OEIShared.Utils;
using OEIShared.IO;
using NWN2Toolset;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Views;
using NWN2Toolset.NWN2.Data.Campaign;
using MySql.Data.MySqlClient;
using System.IO;

namespace Rendalio_Teleport_Plugin
{
    /// <summary>
    /// This form edits the teleport settings. Finish writes leg_tele.ini in the module folder, a
    /// generated leg_tele_constants script and module variables. With server to server checked, it
    /// also creates or updates the database tables.
    /// </summary>
    public class Configuration : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// These objects are built with the form, and the fields read at Load and Finish come from
        /// them.
        /// </summary>
        SQLConnect mysConnect = new SQLConnect();
        MasterConfig myMasterConfig = new MasterConfig();
        private TeleportConfig myConfig = new TeleportConfig();
        private string sReadConfigFile = "";
        private string sWriteConfigFile = "";

        private Button buttonConfigurationCancel;
        private Button buttonConfigurationFinish;
        private GroupBox groupBox1;
        private TextBox textboxTablePrefix;
        private Label label6;
        private GroupBox groupBox2;
        private CheckBox checkBoxPCCampsites;
        private TextBox textBoxEntryWP;
        private Label label1;
        private CheckBox checkBoxServerToServer;
        private MaskedTextBox textBoxResetMins;
        private Label label2;
        private TextBox textBoxServerID;
        private Label label3;
        private CheckBox checkBoxSkywingsServerVault;

        public Configuration()
        {
            InitializeComponent();
        }

        private void buttonConfigurationCancel_Click(object sender, EventArgs e)
        {
            // Cancel writes nothing.
            this.Hide();
            this.Close();
        }

        private void Configuration_Load(object sender, EventArgs e)
        {
            // Set the paths of the config files.
            NWN2GameModule module = NWN2ToolsetMainForm.App.Module;
            // Reading and writing both start at leg_tele.ini in the module folder. Writing always
            // goes there, even when reading falls back below.
            sReadConfigFile = Path.Combine(module.Repository.DirectoryName, "leg_tele.ini");
            sWriteConfigFile = Path.Combine(module.Repository.DirectoryName, "leg_tele.ini");

            // Reload the current values if data exists.
            if (!File.Exists(sReadConfigFile))
            {
                // The fallback is a relative name, resolved against the current working directory,
                // e.g. "leg_tele_<module tag>.ini". If neither file exists, the read path is
                // cleared and the defaults below are shown.
                if (File.Exists("leg_tele_" + ModuleInfo.GetModuleTag() + ".ini") == true)
                {
                    sReadConfigFile = "leg_tele_" + ModuleInfo.GetModuleTag() + ".ini";
                }
                else
                {
                    sReadConfigFile = "";
                }
            }
            if (sReadConfigFile != "")
            {
                // Server ID comes from the module variable, while the other fields come from
                // myConfig.
                textBoxServerID.Text = syvevia.ModAreaVars.GetModuleVariable(module.ModuleInfo, "LEG_TELE_SERVERID", "String");
                textboxTablePrefix.Text = myConfig.TeleDBPrefix;
                textBoxEntryWP.Text = myConfig.EntryWP;
                textBoxResetMins.Text = myConfig.BindResetMins;

                // Campsite Saving
                if (myConfig.SaveCamps == "TRUE")
                {
                    // Each flag must be exactly "TRUE" to check its box. Any other value, null
                    // included, leaves it unchecked.
                    checkBoxPCCampsites.Checked = true;
                }
                else
                {
                    checkBoxPCCampsites.Checked = false;
                }
                
                // Server to Server
                if (myConfig.ServerToServer == "TRUE")
                {
                    checkBoxServerToServer.Checked = true;
                }
                else
                {
                    checkBoxServerToServer.Checked = false;
                }

                // Skywing's Server Vault
                if (myConfig.SkywingsServerVault == "TRUE")
                {
                    checkBoxSkywingsServerVault.Checked = true;
                }
                else
                {
                    checkBoxSkywingsServerVault.Checked = false;
                }
            }
            else
            {
                // Defaults when no file is found: prefix "leg_tele" and a 10-minute reset. The
                // boxes and Server ID keep their designer state.
                textboxTablePrefix.Text = "leg_tele";
                textBoxEntryWP.Text = "";
                textBoxResetMins.Text = "10";
            }
        }

        /// <summary>
        /// Doubles backticks so the name can sit inside a backtick-quoted MySQL identifier, e.g.
        /// a`b becomes a``b. Null becomes "".
        /// </summary>
        private static string QuoteName(string name)
        {
            return name == null ? "" : name.Replace("`", "``");
        }

        /// <summary>
        /// Steps run in this order: the ini and constants files are written, module variables are
        /// set, the script joins the palette, and then the database step runs. A database error
        /// stops only the database step.
        /// </summary>
        private void buttonConfigurationFinish_Click(object sender, EventArgs e)
        {
            // Setup Constants file - contains the database table prefix that many scripts will need.
            string sScriptName = "leg_tele_constants.nss";
            string sScriptName2 = "leg_tele_constants";
            OEIShared.Utils.OEIResRef myResRef = new OEIResRef(sScriptName2);
            ushort fileType = OEIShared.Utils.BWResourceTypes.GetResourceType("nss");

            // This overwrites any existing ini.
            StreamWriter myConfigFile = new StreamWriter(sWriteConfigFile);

            NWN2GameModule module = NWN2ToolsetMainForm.App.Module;
            string sTargetFolder = "";
            // With CampaignLevel "TRUE", the script goes to the active campaign's folder,
            // otherwise to the module's. The same choice is made again when the script is added to
            // the palette.
            if (myMasterConfig.CampaignLevel == "TRUE")
            {
                NWN2Toolset.NWN2.Data.Campaign.NWN2Campaign myCampaign = NWN2CampaignManager.Instance.ActiveCampaign;
                myCampaign.Repository.CreateResource(myResRef, fileType);
                sTargetFolder = Path.Combine(myCampaign.Repository.DirectoryName, sScriptName);
            }
            else
            {
                sTargetFolder = Path.Combine(module.Repository.DirectoryName, sScriptName);
                module.Repository.CreateResource(myResRef, fileType);
            }
            StreamWriter mySQLFile = new StreamWriter(sTargetFolder);

            string myVersion = "";

            // VERSION is always the first line, and in every branch its value equals the plug-in's
            // major.minor version.
            if (myConfig.Version != null)
            {
                // A leading digit marks a numeric version. Anything else is treated as an old
                // format and replaced.
                if (System.Text.RegularExpressions.Regex.Match(myConfig.Version, "^[0-9]").Success == true)
                {
                    // specific version checks can be added here if needed.  In place for future updates just in case.
                    if (myConfig.Version != syvevia.PluginInfo.GetPluginVersionMajMin())
                    {
                        // configuration version difference trigger here.
                        myVersion = syvevia.PluginInfo.GetPluginVersionMajMin();

                        // Rewrite the configuration info on first line
                        myConfigFile.WriteLine("VERSION=" + myVersion);
                    }
                    else
                    {
                        // If version matches then don't flag for version script migration
                        // and be sure to keep original value
                        myVersion = myConfig.Version;

                        // Rewrite the configuration info on first line
                        myConfigFile.WriteLine("VERSION=" + myVersion);
                    }
                }
                else
                {
                    // migration needed as this is an alphanumeric value
                    myVersion = syvevia.PluginInfo.GetPluginVersionMajMin();

                    //Rewrite the configuration info on first line
                    myConfigFile.WriteLine("VERSION=" + myVersion);
                }
            }
            else
            {
                // No configuration file present
                myVersion = syvevia.PluginInfo.GetPluginVersionMajMin();

                //Rewrite the configuration info on first line
                myConfigFile.WriteLine("VERSION=" + myVersion);
            }
            // Lines are written in this order: VERSION, DBTELETPREFIX, ENTRYWP, SAVECAMPS,
            // SERVERTOSERVER, BINDRESET, SKYWINGSSERVERVAULT.
            myConfigFile.WriteLine("DBTELETPREFIX=" + textboxTablePrefix.Text);

            // Write all the config files.
            myConfigFile.WriteLine("ENTRYWP=" + textBoxEntryWP.Text);
            mySQLFile.WriteLine("// Plugin Generated CONSTANTS FILE");
            mySQLFile.WriteLine("// Plugin Version: " + myVersion);
            mySQLFile.WriteLine("const string TELEPREFIX = \"" + textboxTablePrefix.Text + "\";\t\t\t\t\t\t\t// Table Prefix");

            // Write all the mod vars
            NWN2GameModule mymodule = NWN2ToolsetMainForm.App.Module;
            // The variable is written even when the field is empty, so a previous value is
            // cleared.
            if (textBoxEntryWP.Text != "")
            {
                syvevia.ModAreaVars.UpdateModuleVariable(mymodule.ModuleInfo, "LEG_TELE_SERVERSTARTWP", "String", textBoxEntryWP.Text);
            }
            else
            {
                syvevia.ModAreaVars.UpdateModuleVariable(mymodule.ModuleInfo, "LEG_TELE_SERVERSTARTWP", "String", "");
            }

            if (textBoxServerID.Text != "")
            {
                syvevia.ModAreaVars.UpdateModuleVariable(mymodule.ModuleInfo, "LEG_TELE_SERVERID", "String", textBoxServerID.Text);
            }
            else
            {
                syvevia.ModAreaVars.UpdateModuleVariable(mymodule.ModuleInfo, "LEG_TELE_SERVERID", "String", "");
            }


            // PC Campsites
            if (checkBoxPCCampsites.Checked == true)
            {
                // Write into text file.
                myConfigFile.WriteLine("SAVECAMPS=TRUE");

                // Write into Module
                syvevia.ModAreaVars.UpdateModuleVariable(mymodule.ModuleInfo, "LEG_TELE_SAVECAMPSITES", "Integer", "1");
            }
            else
            {
                // Write into text file.
                myConfigFile.WriteLine("SAVECAMPS=FALSE");

                // Write into Module
                syvevia.ModAreaVars.UpdateModuleVariable(mymodule.ModuleInfo, "LEG_TELE_SAVECAMPSITES", "Integer", "0");
            }

            // Server to server goes only into the ini. It also gates the database step below.
            if (checkBoxServerToServer.Checked == true)
            {
                myConfigFile.WriteLine("SERVERTOSERVER=TRUE");
            }
            else
            {
                myConfigFile.WriteLine("SERVERTOSERVER=FALSE");
            }

            // The ini keeps the raw field text, which may be empty. The mask "##" allows at most
            // two digits, 0 to 99.
            myConfigFile.WriteLine("BINDRESET=" + textBoxResetMins.Text);

            // An empty field gives BINDRESET = 1 in the script. "10" gives 10.
            string mybindreset = textBoxResetMins.Text;
            if (mybindreset == "")
            {
                mybindreset = "1";
            }
            mySQLFile.WriteLine("const int BINDRESET = " + mybindreset + ";\t\t    \t\t\t\t// Mins Between Bind Stone Resets");

            if (checkBoxSkywingsServerVault.Checked == true)
            {
                myConfigFile.WriteLine("SKYWINGSSERVERVAULT=TRUE");
                // The variable name's mixed case is part of the name as set here.
                syvevia.ModAreaVars.UpdateModuleVariable(mymodule.ModuleInfo, "LEG_TELE_ServerVault", "Integer", "1");
            }
            else
            {
                myConfigFile.WriteLine("SKYWINGSSERVERVAULT=FALSE");
                syvevia.ModAreaVars.UpdateModuleVariable(mymodule.ModuleInfo, "LEG_TELE_ServerVault", "Integer", "0");
            }

            // Close files and write to config file.
            myConfigFile.Close();
            mySQLFile.Close();

            // Add Script to module
            NWN2GameScript newScript = Scripts.GetGameScript(sScriptName2);
            // Both writers are closed above, so the script file is complete before it is looked
            // up. It is added only if absent from the palette, so repeated Finish clicks add no
            // duplicates.
            if (!Scripts.ScriptExistsInPallete(sScriptName2))
            {
                if (myMasterConfig.CampaignLevel == "TRUE")
                {
                    NWN2Toolset.NWN2.Data.Campaign.NWN2Campaign myCampaign = NWN2CampaignManager.Instance.ActiveCampaign;
                    myCampaign.Scripts.Add(newScript);
                }
                else
                {
                    mymodule = NWN2ToolsetMainForm.App.Module;
                    mymodule.Scripts.Add(newScript);
                }
            }

            // ------Database Changes-------
            // all the database changes for this plugin occur here
            if (checkBoxServerToServer.Checked == true)
            {
                // Check Database and setup if it doesnt exist.
                try
                {
                    // The existence check uses the old prefix from myConfig. Found, the tables are
                    // renamed and upgraded; not found, they are created under the new prefix.
                    string sqlSelect = "SELECT count(*) FROM information_schema.tables WHERE table_schema = @schema AND table_name = @table";
                    MySqlConnection mycnn = new MySqlConnection(mysConnect.ConString);
                    MySqlCommand mycmd = new MySqlCommand(sqlSelect, mycnn);
                    // A null database name matches no schema, so the tables are created.
                    mycmd.Parameters.AddWithValue("@schema", myMasterConfig.Database ?? "");
                    mycmd.Parameters.AddWithValue("@table", myConfig.TeleDBPrefix + "_portals");
                    mycnn.Open();
                    MySqlDataReader myrdr = mycmd.ExecuteReader();
                    myrdr.Read();
                    // Any count other than exactly 1 counts as missing. The CREATE statements use
                    // IF NOT EXISTS, so tables already under the new prefix are kept. Created
                    // tables already have every column checked below.
                    if (Convert.ToInt32(myrdr.GetString(0)) != 1)
                    {
                        // System version 1.5 or higher.
                        SQLConnect.SQLExecDirect("CREATE TABLE IF NOT EXISTS `" + QuoteName(textboxTablePrefix.Text) + "_portals` (" +
                            "`PortalID` varchar(32) NOT NULL, " +
                            "`PortalIP` varchar(64) NOT NULL, " +
                            "`PortalBase` varchar(5) NOT NULL, " +
                            "`Item` varchar(32) NOT NULL, " +
                            "`Feat` varchar(5) NOT NULL, " +
                            "`Password` varchar(32) NOT NULL, " +
                            "`MaxPlayers` int(11), " +
                            "`Type` varchar(12) NOT NULL" +
                            ") ENGINE=InnoDB DEFAULT CHARSET=utf8", 0);
                        SQLConnect.SQLExecDirect("CREATE TABLE IF NOT EXISTS `" + QuoteName(textboxTablePrefix.Text) + "_instances` (" +
                            "`PortalID` varchar(32) NOT NULL, " +
                            "`InstanceNumber` int(11) NOT NULL, " +
                            "`Active` int(11) NOT NULL, " +
                            "`Restarting` int(11) NOT NULL, " +
                            "`Hosted` int(11) NOT NULL" +
                            ") ENGINE=InnoDB DEFAULT CHARSET=utf8", 0);
                        SQLConnect.SQLExecDirect("CREATE TABLE IF NOT EXISTS `" + QuoteName(textboxTablePrefix.Text) + "_campsite` (" +
                            "`player` varchar(64) NOT NULL DEFAULT '~'," +
                            "`tag` varchar(64) NOT NULL DEFAULT '~'," +
                            "`name` varchar(64) NOT NULL DEFAULT '~'," +
                            "`val` text," +
                            "`expire` int(11) DEFAULT NULL," +
                            "`last` timestamp NOT NULL DEFAULT CURRENT_TIMESTAMP," +
                            "PRIMARY KEY (`player`,`tag`,`name`)" +
                            ") ENGINE=InnoDB DEFAULT CHARSET=utf8;", 0);
                    }
                    else
                    {
                        // Check if the tablename has changed if so then rename the tables.
                        if (myConfig.TeleDBPrefix != textboxTablePrefix.Text && myConfig.TeleDBPrefix != "" && myConfig.TeleDBPrefix != null)
                        {
                            // Renaming needs a known old prefix that differs from the new one. It
                            // runs before the column checks, which look under the new prefix.
                            SQLConnect.SQLExecDirect("RENAME TABLE `" + QuoteName(myConfig.TeleDBPrefix) + "_portals` TO `" + QuoteName(textboxTablePrefix.Text) + "_portals`;", 0);
                            SQLConnect.SQLExecDirect("RENAME TABLE `" + QuoteName(myConfig.TeleDBPrefix) + "_instances` TO `" + QuoteName(textboxTablePrefix.Text) + "_instances`;", 0);
                            SQLConnect.SQLExecDirect("RENAME TABLE `" + QuoteName(myConfig.TeleDBPrefix) + "_campsite` TO `" + QuoteName(textboxTablePrefix.Text) + "_campsite`;", 0);
                        }

                        // Each check opens its own connection because mycnn still has its reader
                        // open. A MySQL connection allows only one open reader.
                        string sqlSelect2 = "SELECT COUNT(*) FROM information_schema.COLUMNS WHERE " +
                            "TABLE_SCHEMA = @schema AND " +
                            "table_name = @table AND " +
                            "COLUMN_NAME = 'MaxPlayers'";
                        MySqlConnection mycnn2 = new MySqlConnection(mysConnect.ConString);
                        MySqlCommand mycmd2 = new MySqlCommand(sqlSelect2, mycnn2);
                        mycmd2.Parameters.AddWithValue("@schema", myMasterConfig.Database ?? "");
                        mycmd2.Parameters.AddWithValue("@table", textboxTablePrefix.Text + "_portals");
                        mycnn2.Open();
                        MySqlDataReader myrdr2 = mycmd2.ExecuteReader();
                        myrdr2.Read();
                        // Adding a NOT NULL column without a default fills existing rows with
                        // MySQL's implicit value, 0 or ''.
                        if (Convert.ToInt32(myrdr2.GetString(0)) != 1)
                        {
                            // System version 2.1 or higher.
                            SQLConnect.SQLExecDirect("ALTER TABLE `" + QuoteName(textboxTablePrefix.Text) + "_portals` ADD `MaxPlayers` int(11)", 0);
                        }
                        myrdr2.Close();
                        mycnn2.Close();

                        string sqlSelect3 = "SELECT COUNT(*) FROM information_schema.COLUMNS WHERE " +
                            "TABLE_SCHEMA = @schema AND " +
                            "table_name = @table AND " +
                            "COLUMN_NAME = 'Hosted'";
                        MySqlConnection mycnn3 = new MySqlConnection(mysConnect.ConString);
                        MySqlCommand mycmd3 = new MySqlCommand(sqlSelect3, mycnn3);
                        mycmd3.Parameters.AddWithValue("@schema", myMasterConfig.Database ?? "");
                        mycmd3.Parameters.AddWithValue("@table", textboxTablePrefix.Text + "_instances");
                        mycnn3.Open();
                        MySqlDataReader myrdr3 = mycmd3.ExecuteReader();
                        myrdr3.Read();
                        if (Convert.ToInt32(myrdr3.GetString(0)) != 1)
                        {
                            // System version 2.1 or higher.
                            SQLConnect.SQLExecDirect("ALTER TABLE `" + QuoteName(textboxTablePrefix.Text) + "_instances` ADD `Hosted` int(11) NOT NULL", 0);
                        }
                        myrdr3.Close();
                        mycnn3.Close();

                        string sqlSelect4 = "SELECT COUNT(*) FROM information_schema.COLUMNS WHERE " +
                            "TABLE_SCHEMA = @schema AND " +
                            "table_name = @table AND " +
                            "COLUMN_NAME = 'Type'";
                        MySqlConnection mycnn4 = new MySqlConnection(mysConnect.ConString);
                        MySqlCommand mycmd4 = new MySqlCommand(sqlSelect4, mycnn4);
                        mycmd4.Parameters.AddWithValue("@schema", myMasterConfig.Database ?? "");
                        mycmd4.Parameters.AddWithValue("@table", textboxTablePrefix.Text + "_portals");
                        mycnn4.Open();
                        MySqlDataReader myrdr4 = mycmd4.ExecuteReader();
                        myrdr4.Read();
                        if (Convert.ToInt32(myrdr4.GetString(0)) != 1)
                        {
                            // System version 2.1b or higher.
                            SQLConnect.SQLExecDirect("ALTER TABLE `" + QuoteName(textboxTablePrefix.Text) + "_portals` ADD `Type` varchar(12) NOT NULL", 0);
                        }
                        myrdr4.Close();
                        mycnn4.Close();
                    }
                    myrdr.Close();
                    mycnn.Close();

                    // These statements run whenever an old prefix is known, even on tables just
                    // created. PortalIP ends at 64 characters and PortalBase at 6.
                    if (myConfig.TeleDBPrefix != "" && myConfig.TeleDBPrefix != null)
                    {
                        SQLConnect.SQLExecDirect("ALTER TABLE `" + QuoteName(textboxTablePrefix.Text) + "_portals` MODIFY PortalIP VARCHAR(64) NOT NULL;", 0);
                        SQLConnect.SQLExecDirect("ALTER TABLE `" + QuoteName(textboxTablePrefix.Text) + "_portals` MODIFY PortalBase VARCHAR(6) NOT NULL;", 0);
                    }
                }
                catch (MySql.Data.MySqlClient.MySqlException ex)
                {
                    // On a MySQL error the rest of the database step is skipped. The files and
                    // module variables written above stay.
                    System.Windows.Forms.MessageBox.Show("Error " + ex.Number + " has occurred: " + ex.Message,
                                "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    // alert if database isn't configured or error
                    // doesn't exist
                    if (ex.Number == 0 || ex.Number == 1042)
                    {
                        // Error numbers 0 and 1042 get this extra note about a missing database
                        // setup.
                        System.Windows.Forms.MessageBox.Show("NOTE: A database has not been configured in the master configurator.  " +
                            "This rendalio plugin has some features that require a database.  " +
                            "Some features may still work without one." +
                            "\r\n\r\n" +
                            "IMPORTANT: If you add a database later you will need to come back here and click FINISH to complete THIS " +
                            "configuration to setup the database.");
                    }
                }
            }
            // Database End

            this.Hide();
            // The form closes even after a database error.
            this.Close();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonConfigurationCancel = new System.Windows.Forms.Button();
            this.buttonConfigurationFinish = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textboxTablePrefix = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.textBoxServerID = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxResetMins = new System.Windows.Forms.MaskedTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.checkBoxServerToServer = new System.Windows.Forms.CheckBox();
            this.checkBoxPCCampsites = new System.Windows.Forms.CheckBox();
            this.textBoxEntryWP = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.checkBoxSkywingsServerVault = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonConfigurationCancel
            // 
            this.buttonConfigurationCancel.Location = new System.Drawing.Point(12, 264);
            this.buttonConfigurationCancel.Name = "buttonConfigurationCancel";
            this.buttonConfigurationCancel.Size = new System.Drawing.Size(106, 33);
            this.buttonConfigurationCancel.TabIndex = 99;
            this.buttonConfigurationCancel.Text = "&Cancel";
            this.buttonConfigurationCancel.UseVisualStyleBackColor = true;
            this.buttonConfigurationCancel.Click += new System.EventHandler(this.buttonConfigurationCancel_Click);
            // 
            // buttonConfigurationFinish
            // 
            this.buttonConfigurationFinish.Location = new System.Drawing.Point(346, 264);
            this.buttonConfigurationFinish.Name = "buttonConfigurationFinish";
            this.buttonConfigurationFinish.Size = new System.Drawing.Size(106, 33);
            this.buttonConfigurationFinish.TabIndex = 199;
            this.buttonConfigurationFinish.Text = "&Finish";
            this.buttonConfigurationFinish.UseVisualStyleBackColor = true;
            this.buttonConfigurationFinish.Click += new System.EventHandler(this.buttonConfigurationFinish_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.textboxTablePrefix);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Location = new System.Drawing.Point(12, 198);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(440, 60);
            this.groupBox1.TabIndex = 66;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Database Options";
            // 
            // textboxTablePrefix
            // 
            this.textboxTablePrefix.Location = new System.Drawing.Point(117, 22);
            this.textboxTablePrefix.Name = "textboxTablePrefix";
            this.textboxTablePrefix.Size = new System.Drawing.Size(175, 20);
            this.textboxTablePrefix.TabIndex = 20;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(40, 25);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(66, 13);
            this.label6.TabIndex = 5;
            this.label6.Text = "Table Prefix:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.checkBoxSkywingsServerVault);
            this.groupBox2.Controls.Add(this.textBoxServerID);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.textBoxResetMins);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.checkBoxServerToServer);
            this.groupBox2.Controls.Add(this.checkBoxPCCampsites);
            this.groupBox2.Controls.Add(this.textBoxEntryWP);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Location = new System.Drawing.Point(12, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(440, 180);
            this.groupBox2.TabIndex = 67;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Teleport Configuration";
            // 
            // textBoxServerID
            // 
            this.textBoxServerID.Location = new System.Drawing.Point(127, 37);
            this.textBoxServerID.Name = "textBoxServerID";
            this.textBoxServerID.Size = new System.Drawing.Size(175, 20);
            this.textBoxServerID.TabIndex = 16;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(66, 40);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(55, 13);
            this.label3.TabIndex = 17;
            this.label3.Text = "Server ID:";
            // 
            // textBoxResetMins
            // 
            this.textBoxResetMins.Location = new System.Drawing.Point(127, 89);
            this.textBoxResetMins.Mask = "##";
            this.textBoxResetMins.Name = "textBoxResetMins";
            this.textBoxResetMins.Size = new System.Drawing.Size(34, 20);
            this.textBoxResetMins.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 92);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(118, 13);
            this.label2.TabIndex = 11;
            this.label2.Text = "Bind Stone Reset Mins:";
            // 
            // checkBoxServerToServer
            // 
            this.checkBoxServerToServer.AutoSize = true;
            this.checkBoxServerToServer.Location = new System.Drawing.Point(6, 130);
            this.checkBoxServerToServer.Name = "checkBoxServerToServer";
            this.checkBoxServerToServer.Size = new System.Drawing.Size(136, 17);
            this.checkBoxServerToServer.TabIndex = 10;
            this.checkBoxServerToServer.Text = "Server to Server Active";
            this.checkBoxServerToServer.UseVisualStyleBackColor = true;
            // 
            // checkBoxPCCampsites
            // 
            this.checkBoxPCCampsites.AutoSize = true;
            this.checkBoxPCCampsites.Location = new System.Drawing.Point(6, 153);
            this.checkBoxPCCampsites.Name = "checkBoxPCCampsites";
            this.checkBoxPCCampsites.Size = new System.Drawing.Size(129, 17);
            this.checkBoxPCCampsites.TabIndex = 15;
            this.checkBoxPCCampsites.Text = "Save Player Campsite";
            this.checkBoxPCCampsites.UseVisualStyleBackColor = true;
            // 
            // textBoxEntryWP
            // 
            this.textBoxEntryWP.Location = new System.Drawing.Point(127, 63);
            this.textBoxEntryWP.Name = "textBoxEntryWP";
            this.textBoxEntryWP.Size = new System.Drawing.Size(175, 20);
            this.textBoxEntryWP.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 66);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(115, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Module Entry WP Tag:";
            // 
            // checkBoxSkywingsServerVault
            // 
            this.checkBoxSkywingsServerVault.AutoSize = true;
            this.checkBoxSkywingsServerVault.Location = new System.Drawing.Point(166, 130);
            this.checkBoxSkywingsServerVault.Name = "checkBoxSkywingsServerVault";
            this.checkBoxSkywingsServerVault.Size = new System.Drawing.Size(134, 17);
            this.checkBoxSkywingsServerVault.TabIndex = 18;
            this.checkBoxSkywingsServerVault.Text = "Skywing\'s Server Vault";
            this.checkBoxSkywingsServerVault.UseVisualStyleBackColor = true;
            // 
            // Configuration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(462, 309);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonConfigurationFinish);
            this.Controls.Add(this.buttonConfigurationCancel);
            this.Name = "Configuration";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Configuration";
            this.Load += new System.EventHandler(this.Configuration_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
