/*
 * Edits the teleport destinations kept as LEG_TELE_ variables on one target that myType chooses: a
 * selected placeable, waypoint, door or trigger instance, the area in the active viewer, or a
 * selected blueprint. Teleport_Load fills the lookup lists and combos, then reads the target's
 * numbered variables into dataGridViewItems, one row per destination. Along the way it turns
 * stored numbers back into names and fetches server details from MySQL by portal ID. Add and
 * double-click move one destination between the fields and the grid. buttonFinish_Click removes
 * the old variables, writes each row back numbered from 1, updates the portal tables and, for
 * placeables, triggers and doors, hooks the portal script.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using OEIShared.IO.TwoDA;
using MySql.Data.MySqlClient;
using NWN2Toolset;
using NWN2Toolset.NWN2.Data;
using NWN2Toolset.NWN2.Data.Blueprints;
using NWN2Toolset.NWN2.Data.Instances;
using NWN2Toolset.NWN2.Data.Templates;
using NWN2Toolset.NWN2.Views;

namespace Rendalio_Teleport_Plugin
{
    public partial class Teleport : Form
    {
        /// <summary>
        /// Chooses the target and the branch taken by Load and Finish. 1 placeable, 2 waypoint, 3
        /// door and 8 trigger are area instances, 4 is the area itself, and 5, 6 and 7 are item,
        /// placeable and trigger blueprints. Only 1 to 5 and 8 set the sType string passed to the
        /// variable helpers; 6 and 7 match no case and pass an empty one.
        /// </summary>
        private int myType = 0;
        private enum myInstanceType
        {
            WP,
            Placeable,
            Door,
        };

        /// <summary>
        /// Read only for its QuestActive, RestActive and InfoActive strings. Load disables controls
        /// only when one of them equals "FALSE" exactly, while the quest handlers fill the
        /// requirement combo only when QuestActive equals "TRUE".
        /// </summary>
        private syvevia.MasterConfig myMasterConfig = new syvevia.MasterConfig();
        /// <summary>
        /// Supplies ServerToServer, which gates the server and instance modes and the bind point
        /// and campsite radios at Load. It also supplies TeleDBPrefix, which is put in front of
        /// _portals and _instances in every table name used in this form.
        /// </summary>
        private syvevia.TeleportConfig myConfig = new syvevia.TeleportConfig();
        /// <summary>
        /// Only its ConString is used, by the parameterized SELECTs in Load; Finish writes through
        /// the static SQLExecDirect instead of a connection made here.
        /// </summary>
        private syvevia.SQLConnect mysConnect = new syvevia.SQLConnect();
        /// <summary>
        /// Set by Load to the selected area object of the class myType asks for; the instance
        /// branch of Finish reads its old variables and writes the new ones to it, and may change
        /// its event scripts.
        /// </summary>
        private INWN2Instance myInstance;
        /// <summary>
        /// Set by Load to a selected blueprint of the class myType asks for; the blueprint branch
        /// of Finish writes its variables and, for item blueprints, also edits its properties and
        /// charges.
        /// </summary>
        private INWN2Blueprint myBlueprint;
        /// <summary>
        /// The area of the active area viewer. It is set whenever Load reaches an area viewer, but
        /// only the myType 4 branches of Load and Finish read or write its variables.
        /// </summary>
        private NWN2GameArea myArea;

        /// <summary>
        /// Effect names in the order Load built them. Finish stores an effect as the position of
        /// its name in this list. Load's decoding of a stored number assumes visualeffects labels
        /// come first, in row order, followed by the sj_sef_browser names. For example, with 500
        /// visualeffects rows, position 499 reads back as visualeffects row 499 and position 500 as
        /// sj_sef_browser row 0.
        /// </summary>
        private List<string> TPVFXTypes = new List<string>();
        /// <summary>
        /// Built the same way as TPVFXTypes but for the special delay effect combo. Finish stores
        /// the delay effect as a position in this list, and Load decodes it with the same split at
        /// the visualeffects row count.
        /// </summary>
        private List<string> SpecialVFXTypes = new List<string>();
        /// <summary>
        /// Display names of every item blueprint, with quotes stripped. sListItemReqResRef holds
        /// the resref at the same position. Finish finds an item requirement's name here and writes
        /// the resref from the other list, so both are filled only in Load, one entry each per
        /// blueprint, and must stay in step.
        /// </summary>
        private List<string> sListItemReq = new List<string>();
        private List<string> sListItemReqResRef = new List<string>();
        /// <summary>
        /// Filled through ref by PopulateQuestComboBox whenever a quest radio handler runs; titles
        /// and IDs share positions. The instance branch of Finish finds a quest title's position in
        /// sListQuestTitle and stores the ID at that position in sListQuestID.
        /// </summary>
        private List<string> sListQuestTitle = new List<string>();
        private List<string> sListQuestID = new List<string>();
        /// <summary>
        /// Race labels as returned when the race combo was last filled. Finish stores a race as the
        /// label's position here, and Load reads the stored number back with Get2DARow on the Label
        /// column of racialtypes.
        /// </summary>
        private List<string> sRaceList = new List<string>();
        /// <summary>
        /// Sub race labels from racialsubtypes, used the same way as sRaceList for the SubRace
        /// requirement.
        /// </summary>
        private List<string> sSubRaceList = new List<string>();
        /// <summary>
        /// Feat constants from the feat table, replaced by each run of the feat handler. A feat
        /// requirement is stored as the constant's position in this list, which Load turns back
        /// into the Constant text.
        /// </summary>
        private List<string> sFeatList = new List<string>();
        private List<string> sAnimations = new List<string>();
        /// <summary>
        /// Skill labels from the skills table, filled by the skill handler that Load calls
        /// directly. A skill requirement is stored as the label's position here, and Load turns a
        /// stored number back into a label with Get2DARow on skills.
        /// </summary>
        private List<string> sSkillList = new List<string>();

        /// <summary>
        /// Leaves myType at 0, which matches none of the cases in the type switches of Load and
        /// Finish.
        /// </summary>
        public Teleport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The target kind must be given here, before the form is shown, because Load reads myType
        /// once to pick the object whose variables it edits. See myType for the values.
        /// </summary>
        public Teleport(int iType)
        {
            InitializeComponent();

            myType = iType;
        }

        /// <summary>
        /// Closes without writing anything. Variables and database rows change only in Finish, so
        /// grid edits made so far are dropped.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Hide();
            this.Close();
        }

        /// <summary>
        /// CheckedChanged fires both when this radio is checked and when it is unchecked. The
        /// handler does not look at Checked, so it enables the destination box either way.
        /// </summary>
        private void radioButtonWPTag_CheckedChanged(object sender, EventArgs e)
        {
            textBoxWPTag.Enabled = true;
        }

        /// <summary>
        /// Runs on both check and uncheck and disables the destination box each time. Add keeps the
        /// box text only for WP rows, so a campsite row stores an empty destination whatever the
        /// box holds.
        /// </summary>
        private void radioButtonCampsite_CheckedChanged(object sender, EventArgs e)
        {
            textBoxWPTag.Enabled = false;
        }

        /// <summary>
        /// Disables the destination box only while the Standard mode radio is checked and enables
        /// it otherwise. Add still stores the box text only for WP rows, so a tag typed for a bind
        /// point is not kept.
        /// </summary>
        private void radioButtonBindPoint_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonStandard.Checked)
            {
                textBoxWPTag.Enabled = false;
            }
            else
            {
                textBoxWPTag.Enabled = true;
            }
        }

        /// <summary>
        /// Same rule as the bind point handler. The box is disabled while Standard is checked and
        /// enabled in the other modes.
        /// </summary>
        private void radioButtonRezSite_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonStandard.Checked)
            {
                textBoxWPTag.Enabled = false;
            }
            else
            {
                textBoxWPTag.Enabled = true;
            }
        }

        /// <summary>
        /// Resets the per-destination fields after Add and before double-click pulls a row back.
        /// The cooldown box is left alone because it holds one value for the whole object, not one
        /// per row. The skill DC, show skill and server ID fields are not reset here.
        /// </summary>
        private void ClearForm()
        {
            // Checking the Item radio runs radioButtonItem_CheckedChanged when its state changes.
            // That handler refills comboBoxMulti with item names and shows the Remove Item box.
            radioButtonWPTag.Checked = true;
            radioButtonItem.Checked = true;

            textBoxDelay.Text = "";
            textBoxWPTag.Text = "";
            checkBoxPartyTP.Checked = false;
            comboBoxSpecialDelayEffect.Text = "";
            comboBoxSoundEffect.Text = "";
            comboBoxMulti.Text = "";
            comboBoxTeleportEffect.Text = "";

            // Returning to Standard runs radioButtonStandard_CheckedChanged only if the mode
            // actually changes. The resets after this line repeat its work so they also hold when
            // Standard was already checked and no event fires.
            radioButtonStandard.Checked = true;
            radioButtonBindPoint.Enabled = true;
            radioButtonRezSite.Enabled = true;
            panelDestTypes.Enabled = true;
            textBoxWPTag.Enabled = true;

            labelInstances.Visible = false;
            labelIP.Visible = false;
            labelPort.Visible = false;
            labelPW.Visible = false;

            textBoxInstances.Visible = false;
            textBoxIP.Visible = false;
            textBoxPort.Visible = false;
            textBoxPW.Visible = false;
            textBoxPW.Text = "";
            textBoxPort.Text = "";
            textBoxIP.Text = "";
            textBoxInstances.Text = "";

            labelServer.Visible = false;
            textBoxServerID.Visible = false;
            radioButtonWPTag.Checked = true;
            comboBoxDelayAnimation.Text = "";

            textBoxMessage.Text = "";

            textBoxMaxPlayers.Text = "";
            textBoxMaxPlayers.Visible = false;
            textBoxMaxPlayers.Enabled = false;
            labelMaxPlayers.Visible = false;
        }

        /// <summary>
        /// Runs once when the form opens. It first builds every lookup list and combo, then finds
        /// the object named by myType and fills the grid from its variables. When the instance or
        /// area path finds nothing usable, it shows an error and closes the form.
        /// </summary>
        private void Teleport_Load(object sender, EventArgs e)
        {
            string sType = "";

            // sType names the object kind for the variable helpers, and the title names it for the
            // user. Finish repeats this same switch so variables are written under the kind they
            // were read with.
            switch (myType)
            {
                case 1: sType = "Placeable"; this.Text = "Placeable Instance"; break;
                case 2: sType = "WP"; this.Text = "Spawn Waypoint Instance"; break;
                case 3: sType = "Door"; this.Text = "Door Instance"; break;
                case 4: sType = "Area"; this.Text = "Area"; break;
                case 5: sType = "Item"; this.Text = "Item Blueprint"; break;
                case 8: sType = "Trigger"; this.Text = "Trigger Instance"; break;
            }

            // Only the exact string "FALSE" disables the three quest radios. Their handlers also
            // decline to fill the combo unless QuestActive is "TRUE".
            if (myMasterConfig.QuestActive == "FALSE")
            {
                radioButtonQuestFinished.Enabled = false;
                radioButtonQuestNotStarted.Enabled = false;
                radioButtonQuestStarted.Enabled = false;
            }

            // With server-to-server teleports off, the server and instance modes are unavailable,
            // and so are the bind point and campsite destinations.
            if (myConfig.ServerToServer == "FALSE")
            {
                radioButtonInstanceTP.Enabled = false;
                radioButtonServerTP.Enabled = false;

                radioButtonBindPoint.Enabled = false;
                radioButtonCampsite.Enabled = false;
            }

            if (myMasterConfig.RestActive == "FALSE")
            {
                radioButtonRezSite.Enabled = false;
            }

            // Without the info system the delay animation combo stays disabled and empty.
            // Otherwise it is filled from the ANIMATION column of nwn2_animstan. The animation is
            // stored as its text, so Finish needs no position list for it.
            if (myMasterConfig.InfoActive == "FALSE")
            {
                labelDelayAnimation.Enabled = false;
                comboBoxDelayAnimation.Enabled = false;
            }
            else
            {
                sAnimations = syvevia.ComboBoxes.Populate2DAComboBox(comboBoxDelayAnimation, "nwn2_animstan", "ANIMATION");
            }

            // Initial widths for the Type, Require, Value and Destination columns.
            dataGridViewItems.Columns[0].Width = 60;
            dataGridViewItems.Columns[1].Width = 70;
            dataGridViewItems.Columns[2].Width = 150;
            dataGridViewItems.Columns[3].Width = 150;

            // Each effect list is built in two steps: visualeffects labels first, then
            // sj_sef_browser names. This order matches the split Load uses to decode stored effect
            // numbers, and the position Finish stores.
            TPVFXTypes = syvevia.ComboBoxes.Populate2DAComboBox(comboBoxTeleportEffect, "visualeffects", "LABEL");
            TPVFXTypes = syvevia.ComboBoxes.AddTo2DAComboBox(comboBoxTeleportEffect, "sj_sef_browser", TPVFXTypes);

            SpecialVFXTypes = syvevia.ComboBoxes.Populate2DAComboBox(comboBoxSpecialDelayEffect, "visualeffects", "LABEL");
            SpecialVFXTypes = syvevia.ComboBoxes.AddTo2DAComboBox(comboBoxSpecialDelayEffect, "sj_sef_browser", SpecialVFXTypes);

            // Sound is stored as its combo text, so no name list is kept for it.
            syvevia.ComboBoxes.PopulateSoundComboBox(comboBoxSoundEffect);

            // These handlers are called directly, not through a click, so sSkillList, the quest
            // lists, sFeatList, sRaceList and sSubRaceList are filled before Finish looks names up
            // in them. That holds even if the user never picks those requirement types. Each call
            // replaces the combo contents.
            radioButtonSkill_CheckedChanged(null, e);
            radioButtonQuestStarted_CheckedChanged(null, e);
            radioButtonFeat_CheckedChanged(null, e);
            radioButtonRace_CheckedChanged(null, e);
            radioButtonSubRace_CheckedChanged(null, e);

            // The requirement handlers just called hide this box. It is shown again for the Item
            // requirement, which starts checked.
            checkBoxOption1.Checked = false;
            checkBoxOption1.Text = "Remove Item";
            checkBoxOption1.Visible = true;

            // This fills sListItemReq and sListItemReqResRef in step, one entry per item
            // blueprint, so a display name's position gives its resref.
            // radioButtonItem_CheckedChanged refills only the combo, not these lists. StripQuotes
            // is applied here and when an item requirement is shown in the grid, so the two names
            // compare equal. The combo is cleared first, as the Item radio is the one checked.
            comboBoxMulti.Items.Clear();
            foreach (NWN2ItemBlueprint item in NWN2GlobalBlueprintManager.GetBlueprintsOfType(NWN2ObjectType.Item, true, true, true))
            {
                string sListItemName = syvevia.Utility.StripQuotes(item.LocalizedName.ToString());
                string sListItemResRef = item.ResourceName.ToString();

                comboBoxMulti.Items.Add(sListItemName);

                sListItemReq.Add(sListItemName);
                sListItemReqResRef.Add(sListItemResRef);
            }

            // Holds the stored LEG_TELE_Destinations value as text. Empty means the object has no
            // destinations stored, and the grid stays empty.
            string sNoDest = "";

            // Instances (myType 1 to 3 and 8) and the area (myType 4) need an open area viewer.
            // Types 5 to 7 are taken from the blueprint view instead.
            if (myType <= 4 || myType == 8)
            {
                // Without an active viewer there is neither an area nor a selection to read, so
                // the form closes.
                if (NWN2ToolsetMainForm.App.GetActiveViewer() == null)
                {
                    MessageBox.Show("You must Load an Area first.", "No Area", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.Hide();
                    this.Close();
                }
                else
                {
                    //Cast to a AreaViewer
                    var viewer = NWN2ToolsetMainForm.App.GetActiveViewer() as NWN2AreaViewer;

                    // Is the cast good?
                    if (viewer != null)
                    {
                        // If the active viewer is not an NWN2AreaViewer, the cast gives null and
                        // nothing below runs. A viewer with a null area reaches the error at the
                        // end of this block instead.
                        myArea = viewer.Area;
                        if (myArea != null)
                        {
                            // Instance targets read the selected objects. myType 4 reads the
                            // area's own variables in the next branch.
                            if (myType < 4 || myType == 8)
                            {
                                // Walks the current selection of the area viewer. The first object
                                // of the expected class fills the grid and returns from Load at
                                // once, so later selected objects are not looked at.
                                var enumerator = NWN2ToolsetMainForm.App.AreaContents.AreaViewer.SelectedInstances.GetEnumerator();
                                enumerator.Reset();
                                // Becomes true as soon as the selection has one object. It stays
                                // false only when nothing is selected, which leads to the error
                                // after the loop.
                                bool bCheck = false;
                                while (enumerator.MoveNext())
                                {
                                    bCheck = true;

                                    //Setup based on type
                                    switch (myType)
                                    {
                                        // A new empty instance of the expected class is made only
                                        // to get its runtime type for the comparison below. It is
                                        // replaced when the selected object matches.
                                        case 1: myInstance = new NWN2PlaceableInstance(); break;
                                        case 2: myInstance = new NWN2WaypointInstance(); break;
                                        case 3: myInstance = new NWN2DoorInstance(); break;
                                        case 8: myInstance = new NWN2TriggerInstance(); break;
                                    }
                                    // Compares exact runtime types, so a selected object of any
                                    // other class, derived ones included, goes to the error
                                    // branch.
                                    if (enumerator.Current.GetType() == myInstance.GetType())
                                    {
                                        switch (myType)
                                        {
                                            case 1: myInstance = (NWN2PlaceableInstance)enumerator.Current; break;
                                            case 2: myInstance = (NWN2WaypointInstance)enumerator.Current; break;
                                            case 3: myInstance = (NWN2DoorInstance)enumerator.Current; break;
                                            case 8: myInstance = (NWN2TriggerInstance)enumerator.Current; break;
                                        }

                                        // The destination count and the cooldown are stored once
                                        // per object. Every other variable is stored once per
                                        // destination, with the suffix _1 to _N.
                                        sNoDest = syvevia.InstanceVars.GetInstanceVariable(myInstance, "LEG_TELE_Destinations", "Integer", sType);
                                        textBoxCooldown.Text = syvevia.InstanceVars.GetInstanceVariable(myInstance, "LEG_TELE_Cooldown", "Integer", sType);
                                        if (sNoDest != "")
                                        {
                                            string sCountDest = "";

                                            string sListItemName = "";

                                            // Convert.ToInt32 throws on a stored count that is not
                                            // a number. A count of 0 or less adds no rows.
                                            int iNoDest = Convert.ToInt32(sNoDest);
                                            for (int iDestCount = 1; iDestCount <= iNoDest; iDestCount++)
                                            {
                                                //Get the variables into the grid
                                                sCountDest = iDestCount.ToString();
                                                sListItemName = "";

                                                // Every variable of this destination is read. Only
                                                // the one matching the requirement type reaches the
                                                // Value column; the others fill hidden cells or are
                                                // not used.
                                                string sDest = syvevia.InstanceVars.GetInstanceVariable(myInstance, "LEG_TELE_WPName_" + sCountDest, "String", sType);
                                                string sDestType = syvevia.InstanceVars.GetInstanceVariable(myInstance, "LEG_TELE_DestType_" + sCountDest, "String", sType);

                                                string sReq = syvevia.InstanceVars.GetInstanceVariable(myInstance, "LEG_TELE_RequirementType_" + sCountDest, "String", sType);

                                                string sItem = syvevia.InstanceVars.GetInstanceVariable(myInstance, "LEG_TELE_Item_" + sCountDest, "String", sType);
                                                string sFeat = syvevia.InstanceVars.GetInstanceVariable(myInstance, "LEG_TELE_Feat_" + sCountDest, "Integer", sType);
                                                string sMinLevel = syvevia.InstanceVars.GetInstanceVariable(myInstance, "LEG_TELE_MinLevel_" + sCountDest, "Integer", sType);
                                                string sMaxLevel = syvevia.InstanceVars.GetInstanceVariable(myInstance, "LEG_TELE_MaxLevel_" + sCountDest, "Integer", sType);
                                                string sQSReq = syvevia.InstanceVars.GetInstanceVariable(myInstance, "LEG_TELE_QuestStarted_" + sCountDest, "String", sType);
                                                string sQNSReq = syvevia.InstanceVars.GetInstanceVariable(myInstance, "LEG_TELE_QuestNotStarted_" + sCountDest, "String", sType);
                                                string sQFReq = syvevia.InstanceVars.GetInstanceVariable(myInstance, "LEG_TELE_QuestFinished_" + sCountDest, "String", sType);
                                                string sRace = syvevia.InstanceVars.GetInstanceVariable(myInstance, "LEG_TELE_Race_" + sCountDest, "Integer", sType);
                                                string sSubRace = syvevia.InstanceVars.GetInstanceVariable(myInstance, "LEG_TELE_SubRace_" + sCountDest, "Integer", sType);
                                                string sAlign = syvevia.InstanceVars.GetInstanceVariable(myInstance, "LEG_TELE_Alignment_" + sCountDest, "String", sType);
                                                string sTPEffect = syvevia.InstanceVars.GetInstanceVariable(myInstance, "LEG_TELE_Effect_" + sCountDest, "Integer", sType);
                                                string sDelay = syvevia.InstanceVars.GetInstanceVariable(myInstance, "LEG_TELE_Delay_" + sCountDest, "Integer", sType);
                                                string sSoundEffect = syvevia.InstanceVars.GetInstanceVariable(myInstance, "LEG_TELE_SoundEffect_" + sCountDest, "String", sType);
                                                string sSpecialDelayEffect = syvevia.InstanceVars.GetInstanceVariable(myInstance, "LEG_TELE_SpecialDelayEffect_" + sCountDest, "Integer", sType);
                                                string sPartyTele = syvevia.InstanceVars.GetInstanceVariable(myInstance, "LEG_TELE_TPParty_" + sCountDest, "Integer", sType);
                                                string sPID = syvevia.InstanceVars.GetInstanceVariable(myInstance, "LEG_TELE_PortalID_" + sCountDest, "String", sType);
                                                string sDelayAnim = syvevia.InstanceVars.GetInstanceVariable(myInstance, "LEG_TELE_DelayAnimation_" + sCountDest, "String", sType);
                                                string sSkill = syvevia.InstanceVars.GetInstanceVariable(myInstance, "LEG_TELE_Skill_" + sCountDest, "Integer", sType);
                                                string sSkillDC = syvevia.InstanceVars.GetInstanceVariable(myInstance, "LEG_TELE_SkillDC_" + sCountDest, "Integer", sType);
                                                string sSkillShow = syvevia.InstanceVars.GetInstanceVariable(myInstance, "LEG_TELE_SkillShow_" + sCountDest, "Integer", sType);
                                                string sMessage = syvevia.InstanceVars.GetInstanceVariable(myInstance, "LEG_TELE_Message_" + sCountDest, "String", sType);
                                                string sOption1 = syvevia.InstanceVars.GetInstanceVariable(myInstance, "LEG_TELE_Option1_" + sCountDest, "Integer", sType);

                                                // These stay empty unless the destination has a
                                                // portal ID, which marks a server or instance
                                                // destination.
                                                string ServerIP = "";
                                                string ServerBPort = "";
                                                string ServerPW = "";
                                                string ServerInstances = "";
                                                string ServerMaxPlayers = "";
                                                if (sPID != "")
                                                {
                                                    // The portal ID goes in as a parameter; only the
                                                    // table name is built from TeleDBPrefix.
                                                    string query = "SELECT * FROM `" + myConfig.TeleDBPrefix + "_portals` WHERE `PortalID` = @PortalID;";
                                                    try
                                                    {
                                                        MySqlConnection conn = new MySqlConnection(mysConnect.ConString);
                                                        MySqlCommand cmd = new MySqlCommand(query, conn);
                                                        cmd.Parameters.AddWithValue("@PortalID", sPID);
                                                        conn.Open();
                                                        MySqlDataReader reader = cmd.ExecuteReader();
                                                        while (reader.Read())
                                                        {
                                                            // Columns are read by position from SELECT *, so the
                                                            // grid depends on the portals table keeping its
                                                            // column order. If several rows match, the last one
                                                            // read wins; if none matches, the fields stay empty.
                                                            ServerIP = reader.GetString(1);
                                                            ServerBPort = reader.GetString(2);
                                                            ServerPW = reader.GetValue(5).ToString();
                                                            ServerMaxPlayers = reader.GetValue(6).ToString();
                                                        }
                                                        reader.Close();
                                                        conn.Close();
                                                    }
                                                    catch (MySqlException ex)
                                                    {
                                                        // A MySQL error is shown and loading continues; any
                                                        // field not yet read stays empty.
                                                        MessageBox.Show("Error " + ex.Number + " has occurred: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                    }
                                                    // The instance count is not stored on the object. It
                                                    // is the number of rows in the instances table for
                                                    // this portal. Finish inserts one row per instance,
                                                    // numbered from 0, so a portal saved with 3
                                                    // instances counts 3 here.
                                                    query = "SELECT COUNT(*) FROM `" + myConfig.TeleDBPrefix + "_instances` WHERE `PortalID` = @PortalID;";
                                                    try
                                                    {
                                                        MySqlConnection conn = new MySqlConnection(mysConnect.ConString);
                                                        MySqlCommand cmd = new MySqlCommand(query, conn);
                                                        cmd.Parameters.AddWithValue("@PortalID", sPID);
                                                        conn.Open();
                                                        MySqlDataReader reader = cmd.ExecuteReader();
                                                        while (reader.Read())
                                                        {
                                                            ServerInstances = reader.GetValue(0).ToString();
                                                        }
                                                        reader.Close();
                                                        conn.Close();
                                                    }
                                                    catch (MySqlException ex)
                                                    {
                                                        MessageBox.Show("Error " + ex.Number + " has occurred: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                    }
                                                }

                                                //get legend effect
                                                string sFullDataEffect = "";
                                                string sFullDataSpecialDelay = "";
                                                // A stored effect number below the visualeffects row
                                                // count is a row of that table. A higher number is a
                                                // row of sj_sef_browser, counted from that point.
                                                // With 500 visualeffects rows, 12 gives
                                                // visualeffects row 12 and 503 gives sj_sef_browser
                                                // row 3. The values "" and "-1" mean no effect and
                                                // leave the cell empty.
                                                int iVFXRowCount = TwoDAManager.Instance.Get("visualeffects").RowCount;
                                                if (sTPEffect != "" && sTPEffect != "-1")
                                                {
                                                    if (Convert.ToInt32(sTPEffect) <= (iVFXRowCount - 1))
                                                    {
                                                        sFullDataEffect = syvevia.ComboBoxes.Get2DARow("visualeffects", "LABEL", Convert.ToInt32(sTPEffect));
                                                    }
                                                    else
                                                    {
                                                        sFullDataEffect = syvevia.ComboBoxes.Get2DARow("sj_sef_browser", "NAME", (Convert.ToInt32(sTPEffect) - iVFXRowCount));
                                                    }
                                                }
                                                // The special delay effect is decoded with the same
                                                // split.
                                                if (sSpecialDelayEffect != "" && sSpecialDelayEffect != "-1")
                                                {
                                                    if (Convert.ToInt32(sSpecialDelayEffect) <= (iVFXRowCount - 1))
                                                    {
                                                        sFullDataSpecialDelay = syvevia.ComboBoxes.Get2DARow("visualeffects", "LABEL", Convert.ToInt32(sSpecialDelayEffect));
                                                    }
                                                    else
                                                    {
                                                        sFullDataSpecialDelay = syvevia.ComboBoxes.Get2DARow("sj_sef_browser", "NAME", (Convert.ToInt32(sSpecialDelayEffect) - iVFXRowCount));
                                                    }
                                                }
                                                // A stored skill number becomes its skills LABEL.
                                                // That is the text the skill combo shows, so Finish
                                                // can find it again in sSkillList.
                                                if (sSkill != "" && sSkill != "-1")
                                                {
                                                    sSkill = syvevia.ComboBoxes.Get2DARow("skills", "LABEL", Convert.ToInt32(sSkill));
                                                }

                                                // Quest IDs are turned into quest names for display.
                                                // The instance branch of Finish turns the name back
                                                // into the ID through sListQuestTitle and
                                                // sListQuestID.
                                                if (sQFReq != "")
                                                {
                                                    sQFReq = syvevia.Quests.GetQuestName(sQFReq);
                                                }
                                                if (sQNSReq != "")
                                                {
                                                    sQNSReq = syvevia.Quests.GetQuestName(sQNSReq);
                                                }
                                                if (sQSReq != "")
                                                {
                                                    sQSReq = syvevia.Quests.GetQuestName(sQSReq);
                                                }

                                                // Chooses the Value cell from the requirement type;
                                                // an empty or unknown type leaves it empty. The case
                                                // strings must match those Add writes and Finish
                                                // switches on.
                                                switch (sReq)
                                                {
                                                    // The stored item value is looked up with
                                                    // FindItemBlueprintByTag. Its localized name is
                                                    // quote-stripped like the names in sListItemReq, so
                                                    // Finish can find it there.
                                                    case "Item": sListItemName = syvevia.Utility.StripQuotes(syvevia.BlueprintSearch.FindItemBlueprintByTag(sItem).LocalizedName.ToString()); break;
                                                    // Feat, race and sub race numbers are 2DA rows. They
                                                    // are turned back into the same column text their
                                                    // combos show, so the name can be found in the
                                                    // matching list again.
                                                    case "Feat": sListItemName = syvevia.ComboBoxes.Get2DARow("feat", "Constant", Convert.ToInt32(sFeat)); break;
                                                    case "Race": sListItemName = syvevia.ComboBoxes.Get2DARow("racialtypes", "Label", Convert.ToInt32(sRace)); break;
                                                    case "SubRace": sListItemName = syvevia.ComboBoxes.Get2DARow("racialsubtypes", "Label", Convert.ToInt32(sSubRace)); break;
                                                    case "Min Level": sListItemName = sMinLevel; break;
                                                    case "Max Level": sListItemName = sMaxLevel; break;
                                                    case "Alignment": sListItemName = sAlign; break;
                                                    case "Quest Started": sListItemName = sQSReq; break;
                                                    case "Quest Not Started": sListItemName = sQNSReq; break;
                                                    case "Quest Finished": sListItemName = sQFReq; break;
                                                    case "Skill": sListItemName = sSkill; break;
                                                }

                                                // Values go in column order: type, requirement type,
                                                // value, destination, effect, delay, sound, delay
                                                // effect, party flag, portal ID, IP, port, password,
                                                // instance count, delay animation, skill DC, show
                                                // skill, message, option 1 and max players.
                                                // Double-click and Finish read cells by these
                                                // positions.
                                                dataGridViewItems.Rows.Add(new object[] {
                                                sDestType,
                                                sReq,
                                                sListItemName,
                                                sDest,
                                                sFullDataEffect,
                                                sDelay,
                                                sSoundEffect,
                                                sFullDataSpecialDelay,
                                                sPartyTele,
                                                sPID,
                                                ServerIP,
                                                ServerBPort,
                                                ServerPW,
                                                ServerInstances,
                                                sDelayAnim,
                                                sSkillDC,
                                                sSkillShow,
                                                sMessage,
                                                sOption1,
                                                ServerMaxPlayers
                                            });
                                            }
                                        }
                                        // Only the first matching object is loaded. Returning here
                                        // also skips the no-selection check after the loop.
                                        return;
                                    }
                                    else
                                    {
                                        // Shown for each selected object whose class differs from
                                        // the one myType asks for.
                                        MessageBox.Show("You must select a teleport object first.", "No Object", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        this.Hide();
                                        this.Close();
                                    }
                                }
                                // An empty selection reaches this check with bCheck still false.
                                // When objects were selected but none matched, the message was
                                // already shown inside the loop.
                                if (bCheck == false)
                                {
                                    MessageBox.Show("You must select a teleport object first.", "No Object", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    this.Hide();
                                    this.Close();
                                }
                            }
                            else if (myType == 4)
                            {
                                // The area stores the same set of variables as instances, read
                                // through ModAreaVars without an object kind.
                                sNoDest = syvevia.ModAreaVars.GetAreaVariable(myArea, "LEG_TELE_Destinations", "Integer");
                                textBoxCooldown.Text = syvevia.ModAreaVars.GetAreaVariable(myArea, "LEG_TELE_Cooldown", "Integer");
                                if (sNoDest != "")
                                {
                                    string sCountDest = "";

                                    string sListItemName = "";

                                    int iNoDest = Convert.ToInt32(sNoDest);
                                    for (int iDestCount = 1; iDestCount <= iNoDest; iDestCount++)
                                    {
                                        //Get the variables into the grid
                                        sCountDest = iDestCount.ToString();
                                        sListItemName = "";

                                        string sDest = syvevia.ModAreaVars.GetAreaVariable(myArea, "LEG_TELE_WPName_" + sCountDest, "String");
                                        string sDestType = syvevia.ModAreaVars.GetAreaVariable(myArea, "LEG_TELE_DestType_" + sCountDest, "String");
                                        string sReq = syvevia.ModAreaVars.GetAreaVariable(myArea, "LEG_TELE_RequirementType_" + sCountDest, "String");

                                        string sItem = syvevia.ModAreaVars.GetAreaVariable(myArea, "LEG_TELE_Item_" + sCountDest, "String");
                                        string sFeat = syvevia.ModAreaVars.GetAreaVariable(myArea, "LEG_TELE_Feat_" + sCountDest, "Integer");
                                        string sMinLevel = syvevia.ModAreaVars.GetAreaVariable(myArea, "LEG_TELE_MinLevel_" + sCountDest, "Integer");
                                        string sMaxLevel = syvevia.ModAreaVars.GetAreaVariable(myArea, "LEG_TELE_MaxLevel_" + sCountDest, "Integer");
                                        string sQSReq = syvevia.ModAreaVars.GetAreaVariable(myArea, "LEG_TELE_QuestStarted_" + sCountDest, "String");
                                        string sQNSReq = syvevia.ModAreaVars.GetAreaVariable(myArea, "LEG_TELE_QuestNotStarted_" + sCountDest, "String");
                                        string sQFReq = syvevia.ModAreaVars.GetAreaVariable(myArea, "LEG_TELE_QuestFinished_" + sCountDest, "String");
                                        string sRace = syvevia.ModAreaVars.GetAreaVariable(myArea, "LEG_TELE_Race_" + sCountDest, "Integer");
                                        string sSubRace = syvevia.ModAreaVars.GetAreaVariable(myArea, "LEG_TELE_SubRace_" + sCountDest, "Integer");
                                        string sAlign = syvevia.ModAreaVars.GetAreaVariable(myArea, "LEG_TELE_Alignment_" + sCountDest, "String");
                                        string sTPEffect = syvevia.ModAreaVars.GetAreaVariable(myArea, "LEG_TELE_Effect_" + sCountDest, "Integer");
                                        string sDelay = syvevia.ModAreaVars.GetAreaVariable(myArea, "LEG_TELE_Delay_" + sCountDest, "Integer");
                                        string sSoundEffect = syvevia.ModAreaVars.GetAreaVariable(myArea, "LEG_TELE_SoundEffect_" + sCountDest, "String");
                                        string sSpecialDelayEffect = syvevia.ModAreaVars.GetAreaVariable(myArea, "LEG_TELE_SpecialDelayEffect_" + sCountDest, "Integer");
                                        string sPartyTele = syvevia.ModAreaVars.GetAreaVariable(myArea, "LEG_TELE_TPParty_" + sCountDest, "Integer");
                                        string sPID = syvevia.ModAreaVars.GetAreaVariable(myArea, "LEG_TELE_PortalID_" + sCountDest, "String");
                                        string sDelayAnim = syvevia.ModAreaVars.GetAreaVariable(myArea, "LEG_TELE_DelayAnimation_" + sCountDest, "String");
                                        string sSkill = syvevia.ModAreaVars.GetAreaVariable(myArea, "LEG_TELE_Skill_" + sCountDest, "Integer");
                                        string sSkillDC = syvevia.ModAreaVars.GetAreaVariable(myArea, "LEG_TELE_SkillDC_" + sCountDest, "Integer");
                                        string sSkillShow = syvevia.ModAreaVars.GetAreaVariable(myArea, "LEG_TELE_SkillShow_" + sCountDest, "Integer");
                                        string sMessage = syvevia.ModAreaVars.GetAreaVariable(myArea, "LEG_TELE_Message_" + sCountDest, "String");
                                        string sOption1 = syvevia.ModAreaVars.GetAreaVariable(myArea, "LEG_TELE_Option1_" + sCountDest, "Integer");

                                        // Unlike the instance branch, no max players value is read
                                        // from the portals table here.
                                        string ServerIP = "";
                                        string ServerBPort = "";
                                        string ServerPW = "";
                                        string ServerInstances = "";
                                        if (sPID != "")
                                        {
                                            string query = "SELECT * FROM `" + myConfig.TeleDBPrefix + "_portals` WHERE `PortalID` = @PortalID;";
                                            try
                                            {
                                                MySqlConnection conn = new MySqlConnection(mysConnect.ConString);
                                                MySqlCommand cmd = new MySqlCommand(query, conn);
                                                cmd.Parameters.AddWithValue("@PortalID", sPID);
                                                conn.Open();
                                                MySqlDataReader reader = cmd.ExecuteReader();
                                                while (reader.Read())
                                                {
                                                    ServerIP = reader.GetString(1);
                                                    ServerBPort = reader.GetString(2);
                                                    ServerPW = reader.GetValue(5).ToString();
                                                }
                                                reader.Close();
                                                conn.Close();
                                            }
                                            catch (MySqlException ex)
                                            {
                                                MessageBox.Show("Error " + ex.Number + " has occurred: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            }
                                            query = "SELECT COUNT(*) FROM `" + myConfig.TeleDBPrefix + "_instances` WHERE `PortalID` = @PortalID;";
                                            try
                                            {
                                                MySqlConnection conn = new MySqlConnection(mysConnect.ConString);
                                                MySqlCommand cmd = new MySqlCommand(query, conn);
                                                cmd.Parameters.AddWithValue("@PortalID", sPID);
                                                conn.Open();
                                                MySqlDataReader reader = cmd.ExecuteReader();
                                                while (reader.Read())
                                                {
                                                    ServerInstances = reader.GetValue(0).ToString();
                                                }
                                                reader.Close();
                                                conn.Close();
                                            }
                                            catch (MySqlException ex)
                                            {
                                                MessageBox.Show("Error " + ex.Number + " has occurred: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            }
                                        }

                                        //get legend effect
                                        string sFullDataEffect = "";
                                        string sFullDataSpecialDelay = "";
                                        int iVFXRowCount = TwoDAManager.Instance.Get("visualeffects").RowCount;
                                        // Same effect decoding as the instance branch.
                                        if (sTPEffect != "" && sTPEffect != "-1")
                                        {
                                            if (Convert.ToInt32(sTPEffect) <= (iVFXRowCount - 1))
                                            {
                                                sFullDataEffect = syvevia.ComboBoxes.Get2DARow("visualeffects", "LABEL", Convert.ToInt32(sTPEffect));
                                            }
                                            else
                                            {
                                                sFullDataEffect = syvevia.ComboBoxes.Get2DARow("sj_sef_browser", "NAME", (Convert.ToInt32(sTPEffect) - iVFXRowCount));
                                            }
                                        }
                                        if (sSpecialDelayEffect != "" && sSpecialDelayEffect != "-1")
                                        {
                                            if (Convert.ToInt32(sSpecialDelayEffect) <= (iVFXRowCount - 1))
                                            {
                                                sFullDataSpecialDelay = syvevia.ComboBoxes.Get2DARow("visualeffects", "LABEL", Convert.ToInt32(sSpecialDelayEffect));
                                            }
                                            else
                                            {
                                                sFullDataSpecialDelay = syvevia.ComboBoxes.Get2DARow("sj_sef_browser", "NAME", (Convert.ToInt32(sSpecialDelayEffect) - iVFXRowCount));
                                            }
                                        }
                                        if (sSkill != "" && sSkill != "-1")
                                        {
                                            sSkill = syvevia.ComboBoxes.Get2DARow("skills", "LABEL", Convert.ToInt32(sSkill));
                                        }

                                        // Quest values are shown as stored, without GetQuestName.
                                        // The area branch of Finish likewise writes the quest text
                                        // as it stands in the grid.
                                        switch (sReq)
                                        {
                                            case "Item": sListItemName = syvevia.Utility.StripQuotes(syvevia.BlueprintSearch.FindItemBlueprintByTag(sItem).LocalizedName.ToString()); break;
                                            case "Feat": sListItemName = syvevia.ComboBoxes.Get2DARow("feat", "Constant", Convert.ToInt32(sFeat)); break;
                                            case "Race": sListItemName = syvevia.ComboBoxes.Get2DARow("racialtypes", "Label", Convert.ToInt32(sRace)); break;
                                            case "SubRace": sListItemName = syvevia.ComboBoxes.Get2DARow("racialsubtypes", "Label", Convert.ToInt32(sSubRace)); break;
                                            case "Min Level": sListItemName = sMinLevel; break;
                                            case "Max Level": sListItemName = sMaxLevel; break;
                                            case "Alignment": sListItemName = sAlign; break;
                                            case "Quest Started": sListItemName = sQSReq; break;
                                            case "Quest Not Started": sListItemName = sQNSReq; break;
                                            case "Quest Finished": sListItemName = sQFReq; break;
                                            case "Skill": sListItemName = sSkill; break;
                                        }

                                        // Nineteen values fill cells 0 to 18 and leave the max
                                        // players cell null. The area and blueprint branches of
                                        // Finish read no further than cell 18.
                                        dataGridViewItems.Rows.Add(new object[] {
                                                sDestType,
                                                sReq,
                                                sListItemName,
                                                sDest,
                                                sFullDataEffect,
                                                sDelay,
                                                sSoundEffect,
                                                sFullDataSpecialDelay,
                                                sPartyTele,
                                                sPID,
                                                ServerIP,
                                                ServerBPort,
                                                ServerPW,
                                                ServerInstances,
                                                sDelayAnim,
                                                sSkillDC,
                                                sSkillShow,
                                                sMessage,
                                                sOption1
                                            });
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Reached when the active area viewer has no area.
                            MessageBox.Show("You must select a teleport object first.", "No Waypoint", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            this.Hide();
                            this.Close();
                        }
                    }
                }
            }
            else if (myType >= 5)
            {
                // The loop returns only after a blueprint with stored destinations is loaded. A
                // matching blueprint without destinations still sets myBlueprint and the loop goes
                // on, so the last such selection becomes the object Finish writes to.
                var enumerator = NWN2ToolsetMainForm.App.BlueprintView.Selection.GetEnumerator();
                enumerator.Reset();
                while (enumerator.MoveNext())
                {
                    //Setup based on type
                    switch (myType)
                    {
                        // As for instances, a new blueprint of the expected class only supplies
                        // the type to compare against. Types 5, 6 and 7 each pick one class.
                        case 5: myBlueprint = new NWN2ItemBlueprint(); break;
                        case 6: myBlueprint = new NWN2PlaceableBlueprint(); break;
                        case 7: myBlueprint = new NWN2TriggerBlueprint(); break;
                    }

                    // Exact runtime type comparison. Blueprints of any other class are skipped
                    // without a message.
                    if (enumerator.Current.GetType() == myBlueprint.GetType())
                    {
                        switch (myType)
                        {
                            case 5: myBlueprint = (NWN2ItemBlueprint)enumerator.Current; break;
                            case 6: myBlueprint = (NWN2PlaceableBlueprint)enumerator.Current; break;
                            case 7: myBlueprint = (NWN2TriggerBlueprint)enumerator.Current; break;
                        }

                        if (myBlueprint != null)
                        {
                            // Same variables as the instance branch, read through BlueprintVars
                            // with sType.
                            sNoDest = syvevia.BlueprintVars.GetBluePrintVariable(myBlueprint, "LEG_TELE_Destinations", "Integer", sType);
                            textBoxCooldown.Text = syvevia.BlueprintVars.GetBluePrintVariable(myBlueprint, "LEG_TELE_Cooldown", "Integer", sType);
                            if (sNoDest != "")
                            {
                                string sCountDest = "";

                                string sListItemName = "";

                                int iNoDest = Convert.ToInt32(sNoDest);
                                for (int iDestCount = 1; iDestCount <= iNoDest; iDestCount++)
                                {
                                    //Get the variables into the grid
                                    sCountDest = iDestCount.ToString();
                                    sListItemName = "";

                                    string sDest = syvevia.BlueprintVars.GetBluePrintVariable(myBlueprint, "LEG_TELE_WPName_" + sCountDest, "String", sType);
                                    string sDestType = syvevia.BlueprintVars.GetBluePrintVariable(myBlueprint, "LEG_TELE_DestType_" + sCountDest, "String", sType);
                                    string sReq = syvevia.BlueprintVars.GetBluePrintVariable(myBlueprint, "LEG_TELE_RequirementType_" + sCountDest, "String", sType);

                                    string sItem = syvevia.BlueprintVars.GetBluePrintVariable(myBlueprint, "LEG_TELE_Item_" + sCountDest, "String", sType);
                                    string sFeat = syvevia.BlueprintVars.GetBluePrintVariable(myBlueprint, "LEG_TELE_Feat_" + sCountDest, "Integer", sType);
                                    string sMinLevel = syvevia.BlueprintVars.GetBluePrintVariable(myBlueprint, "LEG_TELE_MinLevel_" + sCountDest, "Integer", sType);
                                    string sMaxLevel = syvevia.BlueprintVars.GetBluePrintVariable(myBlueprint, "LEG_TELE_MaxLevel_" + sCountDest, "Integer", sType);
                                    string sQSReq = syvevia.BlueprintVars.GetBluePrintVariable(myBlueprint, "LEG_TELE_QuestStarted_" + sCountDest, "String", sType);
                                    string sQNSReq = syvevia.BlueprintVars.GetBluePrintVariable(myBlueprint, "LEG_TELE_QuestNotStarted_" + sCountDest, "String", sType);
                                    string sQFReq = syvevia.BlueprintVars.GetBluePrintVariable(myBlueprint, "LEG_TELE_QuestFinished_" + sCountDest, "String", sType);
                                    string sRace = syvevia.BlueprintVars.GetBluePrintVariable(myBlueprint, "LEG_TELE_Race_" + sCountDest, "Integer", sType);
                                    string sSubRace = syvevia.BlueprintVars.GetBluePrintVariable(myBlueprint, "LEG_TELE_SubRace_" + sCountDest, "Integer", sType);
                                    string sAlign = syvevia.BlueprintVars.GetBluePrintVariable(myBlueprint, "LEG_TELE_Alignment_" + sCountDest, "String", sType);
                                    string sTPEffect = syvevia.BlueprintVars.GetBluePrintVariable(myBlueprint, "LEG_TELE_Effect_" + sCountDest, "Integer", sType);
                                    string sDelay = syvevia.BlueprintVars.GetBluePrintVariable(myBlueprint, "LEG_TELE_Delay_" + sCountDest, "Integer", sType);
                                    string sSoundEffect = syvevia.BlueprintVars.GetBluePrintVariable(myBlueprint, "LEG_TELE_SoundEffect_" + sCountDest, "String", sType);
                                    string sSpecialDelayEffect = syvevia.BlueprintVars.GetBluePrintVariable(myBlueprint, "LEG_TELE_SpecialDelayEffect_" + sCountDest, "Integer", sType);
                                    string sPartyTele = syvevia.BlueprintVars.GetBluePrintVariable(myBlueprint, "LEG_TELE_TPParty_" + sCountDest, "Integer", sType);
                                    string sPID = syvevia.BlueprintVars.GetBluePrintVariable(myBlueprint, "LEG_TELE_PortalID_" + sCountDest, "String", sType);
                                    string sDelayAnim = syvevia.BlueprintVars.GetBluePrintVariable(myBlueprint, "LEG_TELE_DelayAnimation_" + sCountDest, "String", sType);
                                    string sSkill = syvevia.BlueprintVars.GetBluePrintVariable(myBlueprint, "LEG_TELE_Skill_" + sCountDest, "Integer", sType);
                                    string sSkillDC = syvevia.BlueprintVars.GetBluePrintVariable(myBlueprint, "LEG_TELE_SkillDC_" + sCountDest, "Integer", sType);
                                    string sSkillShow = syvevia.BlueprintVars.GetBluePrintVariable(myBlueprint, "LEG_TELE_SkillShow_" + sCountDest, "Integer", sType);
                                    string sMessage = syvevia.BlueprintVars.GetBluePrintVariable(myBlueprint, "LEG_TELE_Message_" + sCountDest, "String", sType);
                                    string sOption1 = syvevia.BlueprintVars.GetBluePrintVariable(myBlueprint, "LEG_TELE_Option1_" + sCountDest, "Integer", sType);

                                    string ServerIP = "";
                                    string ServerBPort = "";
                                    string ServerPW = "";
                                    string ServerInstances = "";

                                    // Like the area branch, this reads no max players value.
                                    if (sPID != "")
                                    {
                                        string query = "SELECT * FROM `" + myConfig.TeleDBPrefix + "_portals` WHERE `PortalID` = @PortalID;";
                                        try
                                        {
                                            MySqlConnection conn = new MySqlConnection(mysConnect.ConString);
                                            MySqlCommand cmd = new MySqlCommand(query, conn);
                                            cmd.Parameters.AddWithValue("@PortalID", sPID);
                                            conn.Open();
                                            MySqlDataReader reader = cmd.ExecuteReader();
                                            while (reader.Read())
                                            {
                                                ServerIP = reader.GetString(1);
                                                ServerBPort = reader.GetString(2);
                                                ServerPW = reader.GetValue(5).ToString();
                                            }
                                            reader.Close();
                                            conn.Close();
                                        }
                                        catch (MySqlException ex)
                                        {
                                            MessageBox.Show("Error " + ex.Number + " has occurred: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        }
                                        query = "SELECT COUNT(*) FROM `" + myConfig.TeleDBPrefix + "_instances` WHERE `PortalID` = @PortalID;";
                                        try
                                        {
                                            MySqlConnection conn = new MySqlConnection(mysConnect.ConString);
                                            MySqlCommand cmd = new MySqlCommand(query, conn);
                                            cmd.Parameters.AddWithValue("@PortalID", sPID);
                                            conn.Open();
                                            MySqlDataReader reader = cmd.ExecuteReader();
                                            while (reader.Read())
                                            {
                                                ServerInstances = reader.GetValue(0).ToString();
                                            }
                                            reader.Close();
                                            conn.Close();
                                        }
                                        catch (MySqlException ex)
                                        {
                                            MessageBox.Show("Error " + ex.Number + " has occurred: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        }
                                    }

                                    //get legend effect
                                    string sFullDataEffect = "";
                                    string sFullDataSpecialDelay = "";
                                    int iVFXRowCount = TwoDAManager.Instance.Get("visualeffects").RowCount;
                                    if (sTPEffect != "" && sTPEffect != "-1")
                                    {
                                        if (Convert.ToInt32(sTPEffect) <= (iVFXRowCount - 1))
                                        {
                                            sFullDataEffect = syvevia.ComboBoxes.Get2DARow("visualeffects", "LABEL", Convert.ToInt32(sTPEffect));
                                        }
                                        else
                                        {
                                            sFullDataEffect = syvevia.ComboBoxes.Get2DARow("sj_sef_browser", "NAME", (Convert.ToInt32(sTPEffect) - iVFXRowCount));
                                        }
                                    }
                                    if (sSpecialDelayEffect != "" && sSpecialDelayEffect != "-1")
                                    {
                                        if (Convert.ToInt32(sSpecialDelayEffect) <= (iVFXRowCount - 1))
                                        {
                                            sFullDataSpecialDelay = syvevia.ComboBoxes.Get2DARow("visualeffects", "LABEL", Convert.ToInt32(sSpecialDelayEffect));
                                        }
                                        else
                                        {
                                            sFullDataSpecialDelay = syvevia.ComboBoxes.Get2DARow("sj_sef_browser", "NAME", (Convert.ToInt32(sSpecialDelayEffect) - iVFXRowCount));
                                        }
                                    }
                                    if (sSkill != "" && sSkill != "-1")
                                    {
                                        sSkill = syvevia.ComboBoxes.Get2DARow("skills", "LABEL", Convert.ToInt32(sSkill));
                                    }

                                    // Quest values are shown as stored, as in the area branch.
                                    switch (sReq)
                                    {
                                        case "Item": sListItemName = syvevia.Utility.StripQuotes(syvevia.BlueprintSearch.FindItemBlueprintByTag(sItem).LocalizedName.ToString()); break;
                                        case "Feat": sListItemName = syvevia.ComboBoxes.Get2DARow("feat", "Constant", Convert.ToInt32(sFeat)); break;
                                        case "Race": sListItemName = syvevia.ComboBoxes.Get2DARow("racialtypes", "Label", Convert.ToInt32(sRace)); break;
                                        case "SubRace": sListItemName = syvevia.ComboBoxes.Get2DARow("racialsubtypes", "Label", Convert.ToInt32(sSubRace)); break;
                                        case "Min Level": sListItemName = sMinLevel; break;
                                        case "Max Level": sListItemName = sMaxLevel; break;
                                        case "Alignment": sListItemName = sAlign; break;
                                        case "Quest Started": sListItemName = sQSReq; break;
                                        case "Quest Not Started": sListItemName = sQNSReq; break;
                                        case "Quest Finished": sListItemName = sQFReq; break;
                                        case "Skill": sListItemName = sSkill; break;
                                    }

                                    dataGridViewItems.Rows.Add(new object[] {
                                                sDestType,
                                                sReq,
                                                sListItemName,
                                                sDest,
                                                sFullDataEffect,
                                                sDelay,
                                                sSoundEffect,
                                                sFullDataSpecialDelay,
                                                sPartyTele,
                                                sPID,
                                                ServerIP,
                                                ServerBPort,
                                                ServerPW,
                                                ServerInstances,
                                                sDelayAnim,
                                                sSkillDC,
                                                sSkillShow,
                                                sMessage,
                                                sOption1
                                            });
                                }
                                return;
                            }
                        }
                    }
                }
            }
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            // Removes the row holding the current cell; the rows after it move up and are
            // renumbered at Finish. With no current cell, as in an empty grid, nothing is removed.
            if (dataGridViewItems.CurrentCell == null)
                return;
            dataGridViewItems.Rows.RemoveAt(dataGridViewItems.CurrentCell.RowIndex);
        }

        /// <summary>
        /// Builds one grid row from the form fields and then clears them. Nothing reaches the
        /// object or the database until Finish, which numbers rows by their grid position at that
        /// moment.
        /// </summary>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            string sDestType = "";
            string sReqType = "";
            string sReqVal = "";
            string sWPTag = "";
            string sEffect = "";
            string sDelay = "";
            string sSound = "";
            string sSpecialDelayEffect = "";
            string sPartyTP = "";
            string sSkillDC = "";
            string sSkillShow = "";
            string sMessage = "";
            // The server fields are read in every mode. Outside server and instance mode they are
            // hidden and emptied by the mode handlers, so standard rows carry empty strings.
            string sIP = textBoxIP.Text;
            string sPort = textBoxPort.Text;
            string sPW = textBoxPW.Text;
            string sInstances = textBoxInstances.Text;
            string sOption1 = "";
            string sMaxP = "";

            // These strings are what Finish stores as LEG_TELE_DestType and what double-click
            // switches on. The area branch of Finish also tests for "Campsite".
            if (radioButtonWPTag.Checked)
            {
                sDestType = "WP";
            }
            else if (radioButtonCampsite.Checked)
            {
                sDestType = "Campsite";
            }
            else if (radioButtonBindPoint.Checked)
            {
                sDestType = "BindPoint";
            }
            else if (radioButtonRezSite.Checked)
            {
                sDestType = "RezSite";
            }

            // The requirement strings must match the cases in Load, in double-click and in Finish.
            if (radioButtonItem.Checked)
            {
                sReqType = "Item";
            }
            else if (radioButtonFeat.Checked)
            {
                sReqType = "Feat";
            }
            else if (radioButtonRace.Checked)
            {
                sReqType = "Race";
            }
            else if (radioButtonSubRace.Checked)
            {
                sReqType = "SubRace";
            }
            else if (radioButtonMinLevel.Checked)
            {
                sReqType = "Min Level";
            }
            else if (radioButtonMaxLevel.Checked)
            {
                sReqType = "Max Level";
            }
            else if (radioButtonAlignment.Checked)
            {
                sReqType = "Alignment";
            }
            else if (radioButtonQuestStarted.Checked)
            {
                sReqType = "Quest Started";
            }
            else if (radioButtonQuestNotStarted.Checked)
            {
                sReqType = "Quest Not Started";
            }
            else if (radioButtonQuestFinished.Checked)
            {
                sReqType = "Quest Finished";
            }
            else if (radioButtonSkill.Checked)
            {
                sReqType = "Skill";
                // Show skill is "1" when ticked and empty otherwise; double-click treats anything
                // other than "1" as unticked.
                if (checkBoxShowSkill.Checked)
                {
                    sSkillShow = "1";
                }
                sSkillDC = textBoxSkillDC.Text;
                if (sSkillDC == "")
                {
                    // A blank DC becomes 12.
                    sSkillDC = "12";
                }
            }

            sReqVal = comboBoxMulti.Text;

            // Without a value, the row gets an empty requirement type. Finish then writes no
            // requirement variable beyond the -1 defaults for race, sub race and feat.
            if (sReqVal == "")
            {
                sReqType = "";
            }

            sDelay = textBoxDelay.Text;
            sEffect = comboBoxTeleportEffect.Text;
            sSound = comboBoxSoundEffect.Text;
            sSpecialDelayEffect = comboBoxSpecialDelayEffect.Text;
            string sDelayAnim = comboBoxDelayAnimation.Text;
            // An empty server ID is what makes Finish treat the row as a standard destination. The
            // server and instance handlers empty this box whenever their radio changes state.
            string sServerID = textBoxServerID.Text;
            sMessage = textBoxMessage.Text;

            // Only WP rows keep a destination tag. Campsite, bind point and rez site rows store an
            // empty one.
            if (sDestType == "WP")
            {
                sWPTag = textBoxWPTag.Text;
            }
            else
            {
                sWPTag = "";
            }

            // Flags are stored as "1" or "0". Load passes the stored values through unchanged, and
            // double-click ticks the box only for "1".
            if (checkBoxPartyTP.Checked)
            {
                sPartyTP = "1";
            }
            else
            {
                sPartyTP = "0";
            }

            if (checkBoxOption1.Checked)
            {
                sOption1 = "1";
            }
            else
            {
                sOption1 = "0";
            }

            // Instance mode enables the box; the server and standard handlers and ClearForm
            // disable it. While it is disabled the row gets 96, which the instance branch of
            // Finish writes to the portals table for any row with a portal ID.
            if (textBoxMaxPlayers.Enabled)
            {
                sMaxP = textBoxMaxPlayers.Text;
            }
            else
            {
                sMaxP = "96";
            }

            // Twenty values, in the column order listed where Load adds rows.
            dataGridViewItems.Rows.Add(new object[] { sDestType, sReqType, sReqVal, sWPTag, sEffect, sDelay, sSound, sSpecialDelayEffect, sPartyTP, sServerID, sIP, sPort, sPW, sInstances, sDelayAnim, sSkillDC, sSkillShow, sMessage, sOption1, sMaxP });

            // Clears the fields for the next destination. The new row stays at the end of the
            // grid.
            ClearForm();
        }

        /// <summary>
        /// Refills the requirement combo with every item blueprint's quote-stripped name.
        /// sListItemReq and sListItemReqResRef are not touched, so the lookup lists Finish uses
        /// stay as Load built them.
        /// </summary>
        private void radioButtonItem_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxMulti.Items.Clear();
            comboBoxMulti.Text = "";

            checkBoxOption1.Checked = false;
            checkBoxOption1.Text = "Remove Item";
            checkBoxOption1.Visible = true;

            foreach (NWN2ItemBlueprint item in NWN2GlobalBlueprintManager.GetBlueprintsOfType(NWN2ObjectType.Item, true, true, true))
            {
                string sListItemName = syvevia.Utility.StripQuotes(item.LocalizedName.ToString());

                comboBoxMulti.Items.Add(sListItemName);
            }

            comboBoxMulti.Sorted = true;
        }

        /// <summary>
        /// Refills the combo with feat constants and replaces sFeatList with the returned list, so
        /// positions always come from the latest fill. The Remove Item box applies to items only
        /// and is hidden.
        /// </summary>
        private void radioButtonFeat_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxMulti.Items.Clear();
            comboBoxMulti.Text = "";

            checkBoxOption1.Checked = false;
            checkBoxOption1.Visible = false;

            sFeatList = syvevia.ComboBoxes.Populate2DAComboBox(comboBoxMulti, "feat", "Constant");

            comboBoxMulti.Sorted = true;
        }

        /// <summary>
        /// Loads a grid row back into the form for editing and removes it from the grid. The
        /// destination returns only when Add is pressed, and then at the end of the grid, so its
        /// destination number can change. Pressing Finish before Add drops it.
        /// </summary>
        private void dataGridViewItems_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            int iRow = dataGridViewItems.CurrentCell.RowIndex;

            // ClearForm runs first so that fields the row does not set start from their defaults.
            ClearForm();

            // A portal ID marks a server or instance row. An instance count of "0" selects server
            // mode; any other text selects instance mode.
            string sPortalID = dataGridViewItems.Rows[iRow].Cells[9].Value.ToString();
            if (sPortalID != "")
            {
                string sITotal = dataGridViewItems.Rows[iRow].Cells[13].Value.ToString();
                if (sITotal != "0")
                {
                    radioButtonInstanceTP.Checked = true;
                    // Rows loaded from an area or a blueprint hold no max players value.
                    textBoxMaxPlayers.Text = Convert.ToString(dataGridViewItems.Rows[iRow].Cells[19].Value);
                }
                else
                {
                    radioButtonServerTP.Checked = true;
                }
                // The server fields are filled only after the mode radio above is set, because
                // that radio's handler empties these boxes and the server ID.
                textBoxServerID.Text = sPortalID;
                textBoxIP.Text = dataGridViewItems.Rows[iRow].Cells[10].Value.ToString();
                textBoxPort.Text = dataGridViewItems.Rows[iRow].Cells[11].Value.ToString();
                textBoxPW.Text = dataGridViewItems.Rows[iRow].Cells[12].Value.ToString();
                textBoxInstances.Text = sITotal;
            }

            // The destination radio is set after the mode, since the server and instance handlers
            // force the WP radio.
            string sDestType = dataGridViewItems.Rows[iRow].Cells[0].Value.ToString();
            switch (sDestType)
            {
                case "WP": radioButtonWPTag.Checked = true; break;
                case "Campsite": radioButtonCampsite.Checked = true; break;
                case "BindPoint": radioButtonBindPoint.Checked = true; break;
                case "RezSite": radioButtonRezSite.Checked = true; break;
            }

            // Checking a requirement radio runs its handler, which refills comboBoxMulti and
            // clears its text. A type that is already checked fires no event and keeps the current
            // list.
            string sReqType = dataGridViewItems.Rows[iRow].Cells[1].Value.ToString();
            switch (sReqType)
            {
                case "Item": radioButtonItem.Checked = true; break;
                case "Feat": radioButtonFeat.Checked = true; break;
                case "Race": radioButtonRace.Checked = true; break;
                case "SubRace": radioButtonSubRace.Checked = true; break;
                case "Min Level": radioButtonMinLevel.Checked = true; break;
                case "Max Level": radioButtonMaxLevel.Checked = true; break;
                case "Alignment": radioButtonAlignment.Checked = true; break;
                case "Quest Started": radioButtonQuestStarted.Checked = true; break;
                case "Quest Not Started": radioButtonQuestNotStarted.Checked = true; break;
                case "Quest Finished": radioButtonQuestFinished.Checked = true; break;
                case "Skill": radioButtonSkill.Checked = true; break;
            }

            // The value is written after the requirement radio, so the handler's clearing does not
            // wipe it.
            comboBoxMulti.Text = dataGridViewItems.Rows[iRow].Cells[2].Value.ToString();
            textBoxWPTag.Text = dataGridViewItems.Rows[iRow].Cells[3].Value.ToString();
            comboBoxTeleportEffect.Text = dataGridViewItems.Rows[iRow].Cells[4].Value.ToString();
            textBoxDelay.Text = dataGridViewItems.Rows[iRow].Cells[5].Value.ToString();
            comboBoxSoundEffect.Text = dataGridViewItems.Rows[iRow].Cells[6].Value.ToString();
            comboBoxSpecialDelayEffect.Text = dataGridViewItems.Rows[iRow].Cells[7].Value.ToString();
            comboBoxDelayAnimation.Text = dataGridViewItems.Rows[iRow].Cells[14].Value.ToString();
            textBoxSkillDC.Text = dataGridViewItems.Rows[iRow].Cells[15].Value.ToString();
            textBoxMessage.Text = dataGridViewItems.Rows[iRow].Cells[17].Value.ToString();
            if (dataGridViewItems.Rows[iRow].Cells[16].Value.ToString() == "1")
            {
                checkBoxShowSkill.Checked = true;
            }
            else
            {
                checkBoxShowSkill.Checked = false;
            }
            if (dataGridViewItems.Rows[iRow].Cells[8].Value.ToString() == "1")
            {
                checkBoxPartyTP.Checked = true;
            }
            else
            {
                checkBoxPartyTP.Checked = false;
            }
            if (dataGridViewItems.Rows[iRow].Cells[18].Value.ToString() == "1")
            {
                checkBoxOption1.Checked = true;
            }
            else
            {
                checkBoxOption1.Checked = false;
            }

            // The row is removed last, after every cell has been read into the form.
            dataGridViewItems.Rows.RemoveAt(dataGridViewItems.CurrentCell.RowIndex);
        }

        /// <summary>
        /// Fills the combo from the Label column of racialtypes and keeps the returned list in
        /// sRaceList. Finish stores a race as a position in that list.
        /// </summary>
        private void radioButtonRace_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxMulti.Items.Clear();
            comboBoxMulti.Text = "";
            checkBoxOption1.Checked = false;
            checkBoxOption1.Visible = false;
            sRaceList = syvevia.ComboBoxes.Populate2DAComboBox(comboBoxMulti, "racialtypes", "Label");
            // Turning Sorted off does not reorder the items. The stored number comes from the
            // position in sRaceList, so the combo's display order does not affect it.
            comboBoxMulti.Sorted = false;
        }

        private void radioButtonSubRace_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxMulti.Items.Clear();
            comboBoxMulti.Text = "";

            checkBoxOption1.Checked = false;
            checkBoxOption1.Visible = false;

            // Same steps as the race handler, using racialsubtypes and sSubRaceList.
            sSubRaceList = syvevia.ComboBoxes.Populate2DAComboBox(comboBoxMulti, "racialsubtypes", "Label");
            comboBoxMulti.Sorted = false;
        }

        /// <summary>
        /// Offers levels 1 to 40 as text, and the chosen text is stored as the level itself. Sorted
        /// is turned off before adding; sorted as strings, the list would run 1, 10, 11 and on
        /// before 2.
        /// </summary>
        private void radioButtonMinLevel_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxMulti.Items.Clear();
            comboBoxMulti.Sorted = false;
            comboBoxMulti.Text = "";

            checkBoxOption1.Checked = false;
            checkBoxOption1.Visible = false;

            for (int i = 1; i <= 40; i++)
            {
                comboBoxMulti.Items.Add(i.ToString());
            }
        }

        /// <summary>
        /// Same list as Min Level; the value is stored in LEG_TELE_MaxLevel.
        /// </summary>
        private void radioButtonMaxLevel_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxMulti.Items.Clear();
            comboBoxMulti.Sorted = false;
            comboBoxMulti.Text = "";

            checkBoxOption1.Checked = false;
            checkBoxOption1.Visible = false;

            for (int i = 1; i <= 40; i++)
            {
                comboBoxMulti.Items.Add(i.ToString());
            }
        }

        /// <summary>
        /// The alignment is stored as the chosen text, so these seven strings are the values this
        /// requirement normally holds.
        /// </summary>
        private void radioButtonAlignment_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxOption1.Checked = false;
            checkBoxOption1.Visible = false;

            comboBoxMulti.Items.Clear();
            comboBoxMulti.Text = "";

            comboBoxMulti.Items.Add("Lawful Good");
            comboBoxMulti.Items.Add("Lawful Neutral");
            comboBoxMulti.Items.Add("Lawful Evil");
            comboBoxMulti.Items.Add("Neutral");
            comboBoxMulti.Items.Add("Chaotic Good");
            comboBoxMulti.Items.Add("Chaotic Neutral");
            comboBoxMulti.Items.Add("Chaotic Evil");
            comboBoxMulti.Sorted = false;
        }

        /// <summary>
        /// Returns at once unless quests are active, leaving the combo as it was. All three quest
        /// handlers fill the same title and ID lists.
        /// </summary>
        private void radioButtonQuestNotStarted_CheckedChanged(object sender, EventArgs e)
        {
            if (myMasterConfig.QuestActive != "TRUE")
                return;

            checkBoxOption1.Checked = false;
            checkBoxOption1.Visible = false;

            comboBoxMulti.Items.Clear();
            comboBoxMulti.Text = "";

            syvevia.Quests.PopulateQuestComboBox(comboBoxMulti, ref sListQuestTitle, ref sListQuestID);

            comboBoxMulti.Sorted = true;
        }

        /// <summary>
        /// Load also calls this directly to fill sListQuestTitle and sListQuestID before any
        /// destination reaches Finish.
        /// </summary>
        private void radioButtonQuestStarted_CheckedChanged(object sender, EventArgs e)
        {
            if (myMasterConfig.QuestActive != "TRUE")
                return;

            checkBoxOption1.Checked = false;
            checkBoxOption1.Visible = false;

            comboBoxMulti.Items.Clear();
            comboBoxMulti.Text = "";

            syvevia.Quests.PopulateQuestComboBox(comboBoxMulti, ref sListQuestTitle, ref sListQuestID);

            comboBoxMulti.Sorted = true;
        }

        /// <summary>
        /// Same steps as the other two quest handlers.
        /// </summary>
        private void radioButtonQuestFinished_CheckedChanged(object sender, EventArgs e)
        {
            if (myMasterConfig.QuestActive != "TRUE")
                return;

            checkBoxOption1.Checked = false;
            checkBoxOption1.Visible = false;

            comboBoxMulti.Items.Clear();
            comboBoxMulti.Text = "";

            syvevia.Quests.PopulateQuestComboBox(comboBoxMulti, ref sListQuestTitle, ref sListQuestID);

            comboBoxMulti.Sorted = true;
        }

        /// <summary>
        /// Runs when the Server radio is checked and again when it is unchecked, and each time it
        /// empties the server fields and the server ID. Bind point and rez site are disabled,
        /// leaving WP and campsite. Max players is disabled, so Add stores 96.
        /// </summary>
        private void radioButtonServerTP_CheckedChanged(object sender, EventArgs e)
        {
            radioButtonBindPoint.Enabled = false;
            radioButtonRezSite.Enabled = false;
            panelDestTypes.Enabled = true;
            labelInstances.Visible = false;
            labelIP.Visible = true;
            labelPort.Visible = true;
            labelPW.Visible = true;

            labelServer.Text = "Server ID:";
            textBoxInstances.Visible = false;
            textBoxIP.Visible = true;
            textBoxPort.Visible = true;
            textBoxPW.Visible = true;
            textBoxPW.Text = "";
            textBoxPort.Text = "";
            textBoxIP.Text = "";
            textBoxInstances.Text = "";
            textBoxServerID.Text = "";
            // The label sits at x 63 for the shorter Server ID text and at 53 for Instance ID,
            // which keeps its end beside the box.
            labelServer.Location = new System.Drawing.Point(63, 100);
            labelServer.Visible = true;
            textBoxServerID.Visible = true;
            radioButtonWPTag.Checked = true;
            textBoxMaxPlayers.Enabled = false;
            textBoxMaxPlayers.Visible = false;
            labelMaxPlayers.Visible = false;
        }

        /// <summary>
        /// Checks WP and then disables the whole destination panel, so new instance rows use WP
        /// destinations. It shows the instance count and enables max players, which Add reads only
        /// while the box is enabled.
        /// </summary>
        private void radioButtonInstanceTP_CheckedChanged(object sender, EventArgs e)
        {
            radioButtonWPTag.Checked = true;
            panelDestTypes.Enabled = false;
            labelInstances.Visible = true;
            labelIP.Visible = true;
            labelPort.Visible = true;
            labelPW.Visible = true;

            labelServer.Text = "Instance ID:";
            textBoxInstances.Visible = true;
            textBoxIP.Visible = true;
            textBoxPort.Visible = true;
            textBoxPW.Visible = true;
            textBoxPW.Text = "";
            textBoxPort.Text = "";
            textBoxIP.Text = "";
            textBoxInstances.Text = "";
            textBoxServerID.Text = "";
            // Moved left to make room for the longer Instance ID text.
            labelServer.Location = new System.Drawing.Point(53, 100);
            labelServer.Visible = true;
            textBoxServerID.Visible = true;
            radioButtonWPTag.Checked = true;
            textBoxMaxPlayers.Enabled = true;
            textBoxMaxPlayers.Visible = true;
            labelMaxPlayers.Visible = true;
        }

        /// <summary>
        /// Re-enables every destination type and hides the server fields, emptying all of them
        /// except the server ID. The server and instance handlers empty the server ID themselves
        /// when they are unchecked.
        /// </summary>
        private void radioButtonStandard_CheckedChanged(object sender, EventArgs e)
        {
            radioButtonBindPoint.Enabled = true;
            radioButtonRezSite.Enabled = true;
            panelDestTypes.Enabled = true;

            textBoxWPTag.Enabled = true;

            labelInstances.Visible = false;
            labelIP.Visible = false;
            labelPort.Visible = false;
            labelPW.Visible = false;

            textBoxInstances.Visible = false;
            textBoxIP.Visible = false;
            textBoxPort.Visible = false;
            textBoxPW.Visible = false;
            textBoxPW.Text = "";
            textBoxPort.Text = "";
            textBoxIP.Text = "";
            textBoxInstances.Text = "";

            labelServer.Visible = false;
            textBoxServerID.Visible = false;
            radioButtonWPTag.Checked = true;

            textBoxMaxPlayers.Enabled = false;
            textBoxMaxPlayers.Visible = false;
            labelMaxPlayers.Visible = false;
        }

        /// <summary>
        /// Writes the grid back to the target object. It removes the variables of the old
        /// destination count, writes one numbered set per row in grid order, updates the portal
        /// tables for rows with a portal ID, and closes the form. Each target kind has its own
        /// branch; only the instance branch changes event scripts.
        /// </summary>
        private void buttonFinish_Click(object sender, EventArgs e)
        {
            string sType = "";

            // Recomputes sType exactly as Load did, so variables are written under the same object
            // kind they were read with.
            switch (myType)
            {
                case 1: sType = "Placeable"; this.Text = "Placeable Instance"; break;
                case 2: sType = "WP"; this.Text = "Spawn Waypoint Instance"; break;
                case 3: sType = "Door"; this.Text = "Door Instance"; break;
                case 4: sType = "Area"; this.Text = "Area"; break;
                case 5: sType = "Item"; this.Text = "Item Blueprint"; break;
                case 8: sType = "Trigger"; this.Text = "Trigger Instance"; break;
            }

            string sDestNo = "";
            string sNoDest = "";
            string sPortalType = "";
            // Instance branch for placeables, waypoints, doors and triggers.
            if (myType < 4 || myType == 8)
            {
                // Reads the count saved before this edit so that every old numbered variable is
                // removed. For example, with 5 old destinations and 3 rows, _4 and _5 are removed
                // and not written again.
                sNoDest = syvevia.InstanceVars.GetInstanceVariable(myInstance, "LEG_TELE_Destinations", "Integer", sType);
                if (sNoDest != "")
                {
                    int iNoDest = Convert.ToInt32(sNoDest);
                    // LEG_TELE_Script is removed here and written again after the loop, from the
                    // last row's portal type.
                    syvevia.InstanceVars.RemoveInstanceVariable(myInstance, "LEG_TELE_Script", "String", sType);
                    for (int iDestCount = 1; iDestCount <= iNoDest; iDestCount++)
                    {
                        sDestNo = iDestCount.ToString();
                        syvevia.InstanceVars.RemoveInstanceVariable(myInstance, "LEG_TELE_WPName_" + sDestNo, "String", sType);
                        syvevia.InstanceVars.RemoveInstanceVariable(myInstance, "LEG_TELE_DestType_" + sDestNo, "String", sType);
                        syvevia.InstanceVars.RemoveInstanceVariable(myInstance, "LEG_TELE_RequirementType_" + sDestNo, "String", sType);
                        syvevia.InstanceVars.RemoveInstanceVariable(myInstance, "LEG_TELE_MinLevel_" + sDestNo, "Integer", sType);
                        syvevia.InstanceVars.RemoveInstanceVariable(myInstance, "LEG_TELE_MaxLevel_" + sDestNo, "Integer", sType);
                        syvevia.InstanceVars.RemoveInstanceVariable(myInstance, "LEG_TELE_QuestStarted_" + sDestNo, "String", sType);
                        syvevia.InstanceVars.RemoveInstanceVariable(myInstance, "LEG_TELE_QuestNotStarted_" + sDestNo, "String", sType);
                        syvevia.InstanceVars.RemoveInstanceVariable(myInstance, "LEG_TELE_QuestFinished_" + sDestNo, "String", sType);
                        syvevia.InstanceVars.RemoveInstanceVariable(myInstance, "LEG_TELE_Alignment_" + sDestNo, "String", sType);
                        syvevia.InstanceVars.RemoveInstanceVariable(myInstance, "LEG_TELE_Delay_" + sDestNo, "Integer", sType);
                        syvevia.InstanceVars.RemoveInstanceVariable(myInstance, "LEG_TELE_SoundEffect_" + sDestNo, "String", sType);
                        syvevia.InstanceVars.RemoveInstanceVariable(myInstance, "LEG_TELE_TPParty_" + sDestNo, "Integer", sType);
                        syvevia.InstanceVars.RemoveInstanceVariable(myInstance, "LEG_TELE_PortalID_" + sDestNo, "String", sType);
                        syvevia.InstanceVars.RemoveInstanceVariable(myInstance, "LEG_TELE_Item_" + sDestNo, "String", sType);
                        syvevia.InstanceVars.RemoveInstanceVariable(myInstance, "LEG_TELE_Feat_" + sDestNo, "String", sType);
                        syvevia.InstanceVars.RemoveInstanceVariable(myInstance, "LEG_TELE_Race_" + sDestNo, "Integer", sType);
                        syvevia.InstanceVars.RemoveInstanceVariable(myInstance, "LEG_TELE_SubRace_" + sDestNo, "Integer", sType);
                        syvevia.InstanceVars.RemoveInstanceVariable(myInstance, "LEG_TELE_Effect_" + sDestNo, "Integer", sType);
                        syvevia.InstanceVars.RemoveInstanceVariable(myInstance, "LEG_TELE_SpecialDelayEffect_" + sDestNo, "Integer", sType);
                        syvevia.InstanceVars.RemoveInstanceVariable(myInstance, "LEG_TELE_DelayAnimation_" + sDestNo, "String", sType);
                        syvevia.InstanceVars.RemoveInstanceVariable(myInstance, "LEG_TELE_Skill_" + sDestNo, "Integer", sType);
                        syvevia.InstanceVars.RemoveInstanceVariable(myInstance, "LEG_TELE_SkillDC_" + sDestNo, "Integer", sType);
                        syvevia.InstanceVars.RemoveInstanceVariable(myInstance, "LEG_TELE_SkillShow_" + sDestNo, "Integer", sType);
                        syvevia.InstanceVars.RemoveInstanceVariable(myInstance, "LEG_TELE_Message_" + sDestNo, "String", sType);
                        syvevia.InstanceVars.RemoveInstanceVariable(myInstance, "LEG_TELE_Option1_" + sDestNo, "Integer", sType);
                    }
                }
                // With an empty grid the object keeps no teleport count or cooldown, and no script
                // name is written.
                if (dataGridViewItems.Rows.Count <= 0)
                {
                    syvevia.InstanceVars.RemoveInstanceVariable(myInstance, "LEG_TELE_Destinations", "Integer", sType);
                    syvevia.InstanceVars.RemoveInstanceVariable(myInstance, "LEG_TELE_Cooldown", "Integer", sType);
                    this.Hide();
                    this.Close();
                    return;
                }

                // Rows are numbered from 1 in grid order, so a destination's number is its grid
                // position at the time of Finish.
                int iCountRow = dataGridViewItems.Rows.Count;
                syvevia.InstanceVars.UpdateInstanceVariable(myInstance, "LEG_TELE_Destinations", "Integer", iCountRow.ToString(), sType);
                syvevia.InstanceVars.UpdateInstanceVariable(myInstance, "LEG_TELE_Cooldown", "Integer", textBoxCooldown.Text, sType);

                // Cell positions follow the column order used when rows are added.
                for (int iDestCount = 1; iDestCount <= iCountRow; iDestCount++)
                {
                    sDestNo = iDestCount.ToString();
                    string sDestType = dataGridViewItems.Rows[iDestCount - 1].Cells[0].Value.ToString();
                    string sReqType = dataGridViewItems.Rows[iDestCount - 1].Cells[1].Value.ToString();
                    string sListItemName = dataGridViewItems.Rows[iDestCount - 1].Cells[2].Value.ToString();
                    string sWPLocation = dataGridViewItems.Rows[iDestCount - 1].Cells[3].Value.ToString();
                    string sTPEffect = dataGridViewItems.Rows[iDestCount - 1].Cells[4].Value.ToString();
                    string sDelay = dataGridViewItems.Rows[iDestCount - 1].Cells[5].Value.ToString();
                    string sSoundEffect = dataGridViewItems.Rows[iDestCount - 1].Cells[6].Value.ToString();
                    string sSpecialDelayEffect = dataGridViewItems.Rows[iDestCount - 1].Cells[7].Value.ToString();
                    string sPartyTele = dataGridViewItems.Rows[iDestCount - 1].Cells[8].Value.ToString();
                    string sPID = dataGridViewItems.Rows[iDestCount - 1].Cells[9].Value.ToString();
                    string sIP = dataGridViewItems.Rows[iDestCount - 1].Cells[10].Value.ToString();
                    string sPort = dataGridViewItems.Rows[iDestCount - 1].Cells[11].Value.ToString();
                    string sPW = dataGridViewItems.Rows[iDestCount - 1].Cells[12].Value.ToString();
                    string sInscount = dataGridViewItems.Rows[iDestCount - 1].Cells[13].Value.ToString();
                    string sDelayAnim = dataGridViewItems.Rows[iDestCount - 1].Cells[14].Value.ToString();
                    string sSkillDC = dataGridViewItems.Rows[iDestCount - 1].Cells[15].Value.ToString();
                    string sSkillShow = dataGridViewItems.Rows[iDestCount - 1].Cells[16].Value.ToString();
                    string sMessage = dataGridViewItems.Rows[iDestCount - 1].Cells[17].Value.ToString();
                    string sOption1 = dataGridViewItems.Rows[iDestCount - 1].Cells[18].Value.ToString();
                    string sMaxP = dataGridViewItems.Rows[iDestCount - 1].Cells[19].Value.ToString();

                    // The portal row is replaced by deleting and then inserting under the same ID,
                    // so repeating Finish does not add a second portal row. Every value is passed
                    // through EscapeSql because it is spliced into the SQL text.
                    if (sPID != "")
                    {
                        syvevia.SQLConnect.SQLExecDirect("DELETE FROM `" + myConfig.TeleDBPrefix + "_portals` WHERE `PortalID` = '" + EscapeSql(sPID) + "';", 0);
                        syvevia.SQLConnect.SQLExecDirect("INSERT INTO `" + myConfig.TeleDBPrefix + "_portals` (`PortalID`, `PortalIP`, `PortalBase`, `Password`, `Item`, `Feat`, `MaxPlayers`, `Type`) VALUES ('" + EscapeSql(sPID) + "', '" + EscapeSql(sIP) + "', '" + EscapeSql(sPort) + "', '" + EscapeSql(sPW) + "', '', '', '" + EscapeSql(sMaxP) + "', '');", 0);
                        sPortalType = "Server";
                        // A non-empty, non-zero instance count rebuilds the instance rows.
                        // Convert.ToInt32 throws on a count that is not a number.
                        if (sInscount != "" && sInscount != "0" && sInscount != null)
                        {
                            syvevia.SQLConnect.SQLExecDirect("DELETE FROM `" + myConfig.TeleDBPrefix + "_instances` WHERE `PortalID` = '" + EscapeSql(sPID) + "';", 0);
                            // Inserts rows numbered 0 to count minus 1, each with Active,
                            // Restarting and Hosted set to 0. A count of 3 gives 0, 1 and 2, which
                            // Load counts back as 3. sPortalType becomes Instance only if at least
                            // one row is inserted.
                            for (int intCount = Convert.ToInt32(sInscount), InstCount = 0; InstCount < intCount; InstCount++)
                            {
                                syvevia.SQLConnect.SQLExecDirect("INSERT INTO `" + myConfig.TeleDBPrefix + "_instances` (`PortalID`, `InstanceNumber`, `Active`, `Restarting`, `Hosted`) VALUES ('" + EscapeSql(sPID) + "', '" + InstCount.ToString() + "', '0', '0', '0');", 0);
                                sPortalType = "Instance";
                            }
                        }
                    }
                    else
                    {
                        // sPortalType is overwritten for every row, so the last row alone picks
                        // the script. For example, a standard row followed by a server row gives
                        // "Server".
                        sPortalType = "Standard";
                    }

                    syvevia.InstanceVars.UpdateInstanceVariable(myInstance, "LEG_TELE_WPName_" + sDestNo, "String", sWPLocation, sType);
                    syvevia.InstanceVars.UpdateInstanceVariable(myInstance, "LEG_TELE_DestType_" + sDestNo, "String", sDestType, sType);
                    syvevia.InstanceVars.UpdateInstanceVariable(myInstance, "LEG_TELE_RequirementType_" + sDestNo, "String", sReqType, sType);

                    syvevia.InstanceVars.UpdateInstanceVariable(myInstance, "LEG_TELE_DelayAnimation_" + sDestNo, "String", sDelayAnim, sType);

                    // Race, sub race and feat get -1 on every row and are overwritten below only
                    // for their own requirement type, so all three are written for every
                    // destination.
                    syvevia.InstanceVars.UpdateInstanceVariable(myInstance, "LEG_TELE_Race_" + sDestNo, "Integer", "-1", sType);
                    syvevia.InstanceVars.UpdateInstanceVariable(myInstance, "LEG_TELE_SubRace_" + sDestNo, "Integer", "-1", sType);
                    syvevia.InstanceVars.UpdateInstanceVariable(myInstance, "LEG_TELE_Feat_" + sDestNo, "Integer", "-1", sType);

                    // The Value text's position among quest titles is worked out for every row.
                    // Only the quest cases use it, to pick the ID at the same position in
                    // sListQuestID.
                    int iListTempPos = syvevia.ComboBoxes.Get2DARowFromArray(sListQuestTitle, sListItemName);

                    switch (sReqType)
                    {
                        case "Item":
                            // The item's display name is found in sListItemReq, and the resref at
                            // the same position is stored rather than the name.
                            int iID = syvevia.ComboBoxes.Get2DARowFromArray(sListItemReq, sListItemName);
                            string sItemRef = sListItemReqResRef[iID];
                            syvevia.InstanceVars.UpdateInstanceVariable(myInstance, "LEG_TELE_Item_" + sDestNo, "String", sItemRef, sType);
                            break;

                        case "Feat":
                            // The feat is stored as the constant's position in sFeatList.
                            syvevia.InstanceVars.UpdateInstanceVariable(myInstance, "LEG_TELE_Feat_" + sDestNo, "Integer", Convert.ToString(syvevia.ComboBoxes.Get2DARowFromArray(sFeatList, sListItemName)), sType);
                            radioButtonFeat.Checked = true;
                            break;

                        case "Race":
                            syvevia.InstanceVars.UpdateInstanceVariable(myInstance, "LEG_TELE_Race_" + sDestNo, "Integer", Convert.ToString(syvevia.ComboBoxes.Get2DARowFromArray(sRaceList, sListItemName)), sType);

                            break;

                        case "Min Level":
                            // Levels are stored as the Value text, unchanged.
                            syvevia.InstanceVars.UpdateInstanceVariable(myInstance, "LEG_TELE_MinLevel_" + sDestNo, "Integer", sListItemName, sType);

                            break;

                        case "Max Level":
                            syvevia.InstanceVars.UpdateInstanceVariable(myInstance, "LEG_TELE_MaxLevel_" + sDestNo, "Integer", sListItemName, sType);

                            break;

                        case "Alignment":
                            syvevia.InstanceVars.UpdateInstanceVariable(myInstance, "LEG_TELE_Alignment_" + sDestNo, "String", sListItemName, sType);

                            break;

                        case "SubRace":
                            syvevia.InstanceVars.UpdateInstanceVariable(myInstance, "LEG_TELE_SubRace_" + sDestNo, "Integer", Convert.ToString(syvevia.ComboBoxes.Get2DARowFromArray(sSubRaceList, sListItemName)), sType);

                            break;

                        case "Quest Started":
                            // For instances the quest ID is stored, not the title shown in the
                            // grid.
                            syvevia.InstanceVars.UpdateInstanceVariable(myInstance, "LEG_TELE_QuestStarted_" + sDestNo, "String", sListQuestID[iListTempPos], sType);

                            break;

                        case "Quest Not Started":
                            syvevia.InstanceVars.UpdateInstanceVariable(myInstance, "LEG_TELE_QuestNotStarted_" + sDestNo, "String", sListQuestID[iListTempPos], sType);

                            break;

                        case "Quest Finished":
                            syvevia.InstanceVars.UpdateInstanceVariable(myInstance, "LEG_TELE_QuestFinished_" + sDestNo, "String", sListQuestID[iListTempPos], sType);

                            break;

                        case "Skill":
                            // The skill is stored as the label's position in sSkillList, together
                            // with its DC. SkillShow is written only when ticked, so a missing
                            // variable means the skill is not shown.
                            syvevia.InstanceVars.UpdateInstanceVariable(myInstance, "LEG_TELE_Skill_" + sDestNo, "Integer", Convert.ToString(syvevia.ComboBoxes.Get2DARowFromArray(sSkillList, sListItemName)), sType);
                            syvevia.InstanceVars.UpdateInstanceVariable(myInstance, "LEG_TELE_SkillDC_" + sDestNo, "Integer", sSkillDC, sType);
                            if (sSkillShow == "1")
                            {
                                syvevia.InstanceVars.UpdateInstanceVariable(myInstance, "LEG_TELE_SkillShow_" + sDestNo, "Integer", "1", sType);
                            }
                            break;
                    }

                    // Option 1 is written only as "1"; when unticked, the variable stays removed.
                    if (sOption1 == "1")
                    {
                        syvevia.InstanceVars.UpdateInstanceVariable(myInstance, "LEG_TELE_Option1_" + sDestNo, "Integer", "1", sType);
                    }

                    // Delay, sound, party flag, portal ID and message are written for every row,
                    // whether empty or not.
                    syvevia.InstanceVars.UpdateInstanceVariable(myInstance, "LEG_TELE_Delay_" + sDestNo, "Integer", sDelay, sType);
                    syvevia.InstanceVars.UpdateInstanceVariable(myInstance, "LEG_TELE_SoundEffect_" + sDestNo, "String", sSoundEffect, sType);
                    syvevia.InstanceVars.UpdateInstanceVariable(myInstance, "LEG_TELE_TPParty_" + sDestNo, "Integer", sPartyTele, sType);
                    syvevia.InstanceVars.UpdateInstanceVariable(myInstance, "LEG_TELE_PortalID_" + sDestNo, "String", sPID, sType);

                    // Effects are stored as positions in the effect lists. Load splits the number
                    // at the visualeffects row count to get the name back.
                    syvevia.InstanceVars.UpdateInstanceVariable(myInstance, "LEG_TELE_Effect_" + sDestNo, "Integer", (syvevia.ComboBoxes.Get2DARowFromArray(TPVFXTypes, sTPEffect)).ToString(), sType);
                    syvevia.InstanceVars.UpdateInstanceVariable(myInstance, "LEG_TELE_SpecialDelayEffect_" + sDestNo, "Integer", (syvevia.ComboBoxes.Get2DARowFromArray(SpecialVFXTypes, sSpecialDelayEffect)).ToString(), sType);

                    syvevia.InstanceVars.UpdateInstanceVariable(myInstance, "LEG_TELE_Message_" + sDestNo, "String", sMessage, sType);
                }

                // Chooses the script name from the last row's portal type. With at least one row
                // in the grid, one of the three names is always chosen.
                string sPortalSource = "";
                if (sPortalType == "Standard")
                {
                    sPortalSource = "leg_tele_gowp";
                }
                else if (sPortalType == "Server")
                {
                    sPortalSource = "leg_tele_servertp";
                }
                else if(sPortalType == "Instance")
                {
                    sPortalSource = "leg_tele_instancetp";
                }
                syvevia.InstanceVars.UpdateInstanceVariable(myInstance, "LEG_TELE_Script", "String", sPortalSource, sType);

                // A placeable runs the portal script from OnUsed. A waypoint (myType 2) gets only
                // the variables and LEG_TELE_Script, with no event changed.
                if (myType == 1)
                {
                    string sUsed = "";
                    NWN2PlaceableInstance placeable = myInstance as NWN2PlaceableInstance;
                    OEIShared.IO.IResourceEntry resEntryPlaceableScript = syvevia.Scripts.GetScriptResource(sPortalSource);
                    OEIShared.IO.IResourceEntry resEntryPlaceableScriptNew = null;

                    // An unset event reads as empty text.
                    if (placeable.OnUsed != null)
                        sUsed = placeable.OnUsed.ToString();

                    // An empty OnUsed takes the portal script directly. Text matching
                    // leg_spawn_trapdoor, lg_ous or the portal script name is left as it is; each
                    // name is a regular-expression pattern matched anywhere in the text. Any other
                    // script is passed to CreateRendalioScript with the portal script and the ous
                    // suffix, and the script it names replaces OnUsed.
                    if (sUsed == "")
                    {
                        placeable.OnUsed = resEntryPlaceableScript;
                    }
                    else if (Regex.Match(sUsed, "leg_spawn_trapdoor").Success || Regex.Match(sUsed, "lg_ous").Success || Regex.Match(sUsed, sPortalSource).Success)
                    {
                        //Do not modify
                    }
                    else
                    {
                        //add to old script or create new one
                        string sscriptnewname = syvevia.Scripts.CreateRendalioScript(placeable.OnUsed, sPortalSource, "ous");
                        // An empty name from CreateRendalioScript ends Finish with the form still
                        // open. The variables and database rows written above stay, and the
                        // placeable flags below are not set.
                        if (sscriptnewname == "") return;
                        resEntryPlaceableScriptNew = syvevia.Scripts.GetScriptResource(sscriptnewname);
                        placeable.OnUsed = resEntryPlaceableScriptNew;
                    }
                    // The placeable is made plot, non-static, without inventory and usable, so
                    // that OnUsed can fire.
                    placeable.Plot = true;
                    placeable.Static = false;
                    placeable.HasInventory = false;
                    placeable.Usable = true;
                }
                else if (myType == 8)
                {
                    // A trigger runs the portal script on entry. An existing OnEnter that matches
                    // lg_oue or the portal script name is kept; any other is combined through
                    // CreateRendalioScript with the oue suffix.
                    string sUsed = "";
                    NWN2TriggerInstance trigger = myInstance as NWN2TriggerInstance;
                    OEIShared.IO.IResourceEntry resEntryTriggerScript = syvevia.Scripts.GetScriptResource(sPortalSource);
                    OEIShared.IO.IResourceEntry resEntryTriggerScriptNew = null;

                    if (trigger.OnEnter != null)
                        sUsed = trigger.OnEnter.ToString();

                    if (sUsed == "")
                    {
                        trigger.OnEnter = resEntryTriggerScript;
                    }
                    else if (Regex.Match(sUsed, "lg_oue").Success || Regex.Match(sUsed, sPortalSource).Success)
                    {
                        //Do not modify
                    }
                    else
                    {
                        //add to old script or create new one
                        string sscriptnewname = syvevia.Scripts.CreateRendalioScript(trigger.OnEnter, sPortalSource, "oue");
                        // An empty name from CreateRendalioScript ends Finish with the form still
                        // open; everything written above stays.
                        if (sscriptnewname == "") return;
                        resEntryTriggerScriptNew = syvevia.Scripts.GetScriptResource(sscriptnewname);
                        trigger.OnEnter = resEntryTriggerScriptNew;
                    }

                }
                else if (myType == 3)
                {
                    // A door uses OnClick under the same rules, keeping scripts that match lg_ous
                    // or the portal script name and combining any other with the ous suffix.
                    string sUsed = "";
                    NWN2DoorInstance door = myInstance as NWN2DoorInstance;
                    OEIShared.IO.IResourceEntry resEntryDoorScript = syvevia.Scripts.GetScriptResource(sPortalSource);
                    OEIShared.IO.IResourceEntry resEntryDoorScriptNew = null;

                    if (door.OnClick != null)
                        sUsed = door.OnClick.ToString();

                    if (sUsed == "")
                    {
                        door.OnClick = resEntryDoorScript;
                    }
                    else if (Regex.Match(sUsed, "lg_ous").Success || Regex.Match(sUsed, sPortalSource).Success)
                    {
                        //Do not modify
                    }
                    else
                    {
                        //add to old script or create new one
                        string sscriptnewname = syvevia.Scripts.CreateRendalioScript(door.OnClick, sPortalSource, "ous");
                        // An empty name from CreateRendalioScript ends Finish with the form still
                        // open, and the link type below is not set.
                        if (sscriptnewname == "") return;
                        resEntryDoorScriptNew = syvevia.Scripts.GetScriptResource(sscriptnewname);
                        door.OnClick = resEntryDoorScriptNew;
                    }
                    // Set only when the script step above did not return early.
                    door.LinkedToType = DoorTransitionType.Destination;
                }
            }
            else if (myType == 4)
            {
                // Area branch. Unlike the instance branch, the portal and instance rows of every
                // old portal ID are deleted here, before the variables are removed, and the rows
                // are then only inserted.
                sNoDest = syvevia.ModAreaVars.GetAreaVariable(myArea, "LEG_TELE_Destinations", "Integer");
                if (sNoDest != "")
                {
                    int iNoDest = Convert.ToInt32(sNoDest);
                    for (int iDestCount = 1; iDestCount <= iNoDest; iDestCount++)
                    {
                        sDestNo = iDestCount.ToString();

                        string sPortalID = syvevia.ModAreaVars.GetAreaVariable(myArea, "LEG_TELE_PortalID_" + sDestNo, "String");
                        // The old portal ID is read before its variable is removed, since the
                        // removal would lose it.
                        if (sPortalID != "")
                        {
                            string query = "DELETE FROM `" + myConfig.TeleDBPrefix + "_portals` WHERE `PortalID` = '" + EscapeSql(sPortalID) + "';";
                            string query2 = "DELETE FROM `" + myConfig.TeleDBPrefix + "_instances` WHERE `PortalID` = '" + EscapeSql(sPortalID) + "';";
                            syvevia.SQLConnect.SQLExecDirect(query, 0);
                            syvevia.SQLConnect.SQLExecDirect(query2, 0);
                        }
                        syvevia.ModAreaVars.RemoveAreaVariable(myArea, "LEG_TELE_WPName_" + sDestNo, "String");
                        syvevia.ModAreaVars.RemoveAreaVariable(myArea, "LEG_TELE_DestType_" + sDestNo, "String");
                        syvevia.ModAreaVars.RemoveAreaVariable(myArea, "LEG_TELE_RequirementType_" + sDestNo, "String");
                        syvevia.ModAreaVars.RemoveAreaVariable(myArea, "LEG_TELE_MinLevel_" + sDestNo, "Integer");
                        syvevia.ModAreaVars.RemoveAreaVariable(myArea, "LEG_TELE_MaxLevel_" + sDestNo, "Integer");
                        syvevia.ModAreaVars.RemoveAreaVariable(myArea, "LEG_TELE_QuestStarted_" + sDestNo, "String");
                        syvevia.ModAreaVars.RemoveAreaVariable(myArea, "LEG_TELE_QuestNotStarted_" + sDestNo, "String");
                        syvevia.ModAreaVars.RemoveAreaVariable(myArea, "LEG_TELE_QuestFinished_" + sDestNo, "String");
                        syvevia.ModAreaVars.RemoveAreaVariable(myArea, "LEG_TELE_Alignment_" + sDestNo, "String");
                        syvevia.ModAreaVars.RemoveAreaVariable(myArea, "LEG_TELE_Delay_" + sDestNo, "Integer");
                        syvevia.ModAreaVars.RemoveAreaVariable(myArea, "LEG_TELE_SoundEffect_" + sDestNo, "String");
                        syvevia.ModAreaVars.RemoveAreaVariable(myArea, "LEG_TELE_TPParty_" + sDestNo, "Integer");
                        syvevia.ModAreaVars.RemoveAreaVariable(myArea, "LEG_TELE_PortalID_" + sDestNo, "String");
                        syvevia.ModAreaVars.RemoveAreaVariable(myArea, "LEG_TELE_Item_" + sDestNo, "String");
                        syvevia.ModAreaVars.RemoveAreaVariable(myArea, "LEG_TELE_Feat_" + sDestNo, "String");
                        syvevia.ModAreaVars.RemoveAreaVariable(myArea, "LEG_TELE_Race_" + sDestNo, "Integer");
                        syvevia.ModAreaVars.RemoveAreaVariable(myArea, "LEG_TELE_SubRace_" + sDestNo, "Integer");
                        syvevia.ModAreaVars.RemoveAreaVariable(myArea, "LEG_TELE_Effect_" + sDestNo, "Integer");
                        syvevia.ModAreaVars.RemoveAreaVariable(myArea, "LEG_TELE_SpecialDelayEffect_" + sDestNo, "Integer");
                        syvevia.ModAreaVars.RemoveAreaVariable(myArea, "LEG_TELE_DelayAnimation_" + sDestNo, "String");
                        syvevia.ModAreaVars.RemoveAreaVariable(myArea, "LEG_TELE_Skill_" + sDestNo, "Integer");
                        syvevia.ModAreaVars.RemoveAreaVariable(myArea, "LEG_TELE_SkillDC_" + sDestNo, "Integer");
                        syvevia.ModAreaVars.RemoveAreaVariable(myArea, "LEG_TELE_SkillShow_" + sDestNo, "Integer");
                        syvevia.ModAreaVars.RemoveAreaVariable(myArea, "LEG_TELE_Message_" + sDestNo, "String");
                        syvevia.ModAreaVars.RemoveAreaVariable(myArea, "LEG_TELE_Option1_" + sDestNo, "Integer");
                    }
                }
                // LEG_TELE_NOSAVES is removed on every Finish and set again below only if some row
                // is a campsite.
                syvevia.ModAreaVars.RemoveAreaVariable(myArea, "LEG_TELE_NOSAVES", "Integer");
                // An empty grid leaves the area with no teleport count or cooldown.
                if (dataGridViewItems.Rows.Count <= 0)
                {
                    syvevia.ModAreaVars.RemoveAreaVariable(myArea, "LEG_TELE_Destinations", "Integer");
                    syvevia.ModAreaVars.RemoveAreaVariable(myArea, "LEG_TELE_Cooldown", "Integer");
                    this.Hide();
                    this.Close();
                    return;
                }

                int iCountRow = dataGridViewItems.Rows.Count;
                syvevia.ModAreaVars.UpdateAreaVariable(myArea, "LEG_TELE_Destinations", "Integer", iCountRow.ToString());
                syvevia.ModAreaVars.UpdateAreaVariable(myArea, "LEG_TELE_Cooldown", "Integer", textBoxCooldown.Text);

                for (int iDestCount = 1; iDestCount <= iCountRow; iDestCount++)
                {
                    sDestNo = iDestCount.ToString();
                    string sDestType = dataGridViewItems.Rows[iDestCount - 1].Cells[0].Value.ToString();
                    string sReqType = dataGridViewItems.Rows[iDestCount - 1].Cells[1].Value.ToString();
                    string sListItemName = dataGridViewItems.Rows[iDestCount - 1].Cells[2].Value.ToString();
                    string sWPLocation = dataGridViewItems.Rows[iDestCount - 1].Cells[3].Value.ToString();
                    string sTPEffect = dataGridViewItems.Rows[iDestCount - 1].Cells[4].Value.ToString();
                    string sDelay = dataGridViewItems.Rows[iDestCount - 1].Cells[5].Value.ToString();
                    string sSoundEffect = dataGridViewItems.Rows[iDestCount - 1].Cells[6].Value.ToString();
                    string sSpecialDelayEffect = dataGridViewItems.Rows[iDestCount - 1].Cells[7].Value.ToString();
                    string sPartyTele = dataGridViewItems.Rows[iDestCount - 1].Cells[8].Value.ToString();
                    string sPID = dataGridViewItems.Rows[iDestCount - 1].Cells[9].Value.ToString();
                    string sIP = dataGridViewItems.Rows[iDestCount - 1].Cells[10].Value.ToString();
                    string sPort = dataGridViewItems.Rows[iDestCount - 1].Cells[11].Value.ToString();
                    string sPW = dataGridViewItems.Rows[iDestCount - 1].Cells[12].Value.ToString();
                    string sInscount = dataGridViewItems.Rows[iDestCount - 1].Cells[13].Value.ToString();
                    string sDelayAnim = dataGridViewItems.Rows[iDestCount - 1].Cells[14].Value.ToString();
                    string sSkillDC = dataGridViewItems.Rows[iDestCount - 1].Cells[15].Value.ToString();
                    string sSkillShow = dataGridViewItems.Rows[iDestCount - 1].Cells[16].Value.ToString();
                    string sMessage = dataGridViewItems.Rows[iDestCount - 1].Cells[17].Value.ToString();
                    string sOption1 = dataGridViewItems.Rows[iDestCount - 1].Cells[18].Value.ToString();

                    // Any campsite row sets LEG_TELE_NOSAVES to 1 on the area.
                    if (sDestType == "Campsite")
                    {
                        syvevia.ModAreaVars.UpdateAreaVariable(myArea, "LEG_TELE_NOSAVES", "Integer", "1");
                    }

                    if (sPID != "")
                    {
                        // No delete comes right before this insert, because the old rows were
                        // removed above. The area row has no max players column.
                        syvevia.SQLConnect.SQLExecDirect("INSERT INTO `" + myConfig.TeleDBPrefix + "_portals` (`PortalID`, `PortalIP`, `PortalBase`, `Password`, `Item`, `Feat`, `Type`) VALUES ('" + EscapeSql(sPID) + "', '" + EscapeSql(sIP) + "', '" + EscapeSql(sPort) + "', '" + EscapeSql(sPW) + "', '', '', '');", 0);
                        sPortalType = "Server";
                        if (sInscount != "" && sInscount != "0" && sInscount != null)
                        {
                            for (int intCount = Convert.ToInt32(sInscount), InstCount = 0; InstCount < intCount; InstCount++)
                            {
                                syvevia.SQLConnect.SQLExecDirect("INSERT INTO `" + myConfig.TeleDBPrefix + "_instances` (`PortalID`, `InstanceNumber`, `Active`, `Restarting`, `Hosted`) VALUES ('" + EscapeSql(sPID) + "', '" + InstCount.ToString() + "', '0', '0', '0');", 0);
                                sPortalType = "Instance";
                            }
                        }
                    }
                    else
                    {
                        sPortalType = "Standard";
                    }

                    syvevia.ModAreaVars.UpdateAreaVariable(myArea, "LEG_TELE_WPName_" + sDestNo, "String", sWPLocation);
                    syvevia.ModAreaVars.UpdateAreaVariable(myArea, "LEG_TELE_DestType_" + sDestNo, "String", sDestType);
                    syvevia.ModAreaVars.UpdateAreaVariable(myArea, "LEG_TELE_RequirementType_" + sDestNo, "String", sReqType);

                    syvevia.ModAreaVars.UpdateAreaVariable(myArea, "LEG_TELE_DelayAnimation_" + sDestNo, "String", sDelayAnim);

                    syvevia.ModAreaVars.UpdateAreaVariable(myArea, "LEG_TELE_Race_" + sDestNo, "Integer", "-1");
                    syvevia.ModAreaVars.UpdateAreaVariable(myArea, "LEG_TELE_SubRace_" + sDestNo, "Integer", "-1");
                    syvevia.ModAreaVars.UpdateAreaVariable(myArea, "LEG_TELE_Feat_" + sDestNo, "Integer", "-1");

                    // Same requirement encoding as the instance branch, except for the quest
                    // cases.
                    switch (sReqType)
                    {
                        case "Item":
                            int iID = syvevia.ComboBoxes.Get2DARowFromArray(sListItemReq, sListItemName);
                            string sItemRef = sListItemReqResRef[iID];
                            syvevia.ModAreaVars.UpdateAreaVariable(myArea, "LEG_TELE_Item_" + sDestNo, "String", sItemRef);
                            break;

                        case "Feat":
                            syvevia.ModAreaVars.UpdateAreaVariable(myArea, "LEG_TELE_Feat_" + sDestNo, "Integer", Convert.ToString(syvevia.ComboBoxes.Get2DARowFromArray(sFeatList, sListItemName)));
                            radioButtonFeat.Checked = true;
                            break;

                        case "Race":
                            syvevia.ModAreaVars.UpdateAreaVariable(myArea, "LEG_TELE_Race_" + sDestNo, "Integer", Convert.ToString(syvevia.ComboBoxes.Get2DARowFromArray(sRaceList, sListItemName)));
                            break;

                        case "Min Level":
                            syvevia.ModAreaVars.UpdateAreaVariable(myArea, "LEG_TELE_MinLevel_" + sDestNo, "Integer", sListItemName);
                            break;

                        case "Max Level":
                            syvevia.ModAreaVars.UpdateAreaVariable(myArea, "LEG_TELE_MaxLevel_" + sDestNo, "Integer", sListItemName);
                            break;

                        case "Alignment":
                            syvevia.ModAreaVars.UpdateAreaVariable(myArea, "LEG_TELE_Alignment_" + sDestNo, "String", sListItemName);
                            break;

                        case "SubRace":
                            syvevia.ModAreaVars.UpdateAreaVariable(myArea, "LEG_TELE_SubRace_" + sDestNo, "Integer", Convert.ToString(syvevia.ComboBoxes.Get2DARowFromArray(sSubRaceList, sListItemName)));
                            break;

                        // The quest title from the grid is stored as it is, and the area load
                        // shows it back unchanged.
                        case "Quest Started":
                            syvevia.ModAreaVars.UpdateAreaVariable(myArea, "LEG_TELE_QuestStarted_" + sDestNo, "String", sListItemName);
                            break;

                        case "Quest Not Started":
                            syvevia.ModAreaVars.UpdateAreaVariable(myArea, "LEG_TELE_QuestNotStarted_" + sDestNo, "String", sListItemName);
                            break;

                        case "Quest Finished":
                            syvevia.ModAreaVars.UpdateAreaVariable(myArea, "LEG_TELE_QuestFinished_" + sDestNo, "String", sListItemName);
                            break;

                        case "Skill":
                            syvevia.ModAreaVars.UpdateAreaVariable(myArea, "LEG_TELE_Skill_" + sDestNo, "Integer", Convert.ToString(syvevia.ComboBoxes.Get2DARowFromArray(sSkillList, sListItemName)));
                            syvevia.ModAreaVars.UpdateAreaVariable(myArea, "LEG_TELE_SkillDC_" + sDestNo, "Integer", sSkillDC);
                            if (sSkillShow == "1")
                            {
                                syvevia.ModAreaVars.UpdateAreaVariable(myArea, "LEG_TELE_SkillShow_" + sDestNo, "Integer", "1");
                            }
                            break;
                    }

                    if (sOption1 == "1")
                    {
                        syvevia.ModAreaVars.UpdateAreaVariable(myArea, "LEG_TELE_Option1_" + sDestNo, "Integer", "1");
                    }
                    syvevia.ModAreaVars.UpdateAreaVariable(myArea, "LEG_TELE_Delay_" + sDestNo, "Integer", sDelay);
                    syvevia.ModAreaVars.UpdateAreaVariable(myArea, "LEG_TELE_SoundEffect_" + sDestNo, "String", sSoundEffect);
                    syvevia.ModAreaVars.UpdateAreaVariable(myArea, "LEG_TELE_TPParty_" + sDestNo, "Integer", sPartyTele);
                    syvevia.ModAreaVars.UpdateAreaVariable(myArea, "LEG_TELE_PortalID_" + sDestNo, "String", sPID);

                    syvevia.ModAreaVars.UpdateAreaVariable(myArea, "LEG_TELE_Effect_" + sDestNo, "Integer", (syvevia.ComboBoxes.Get2DARowFromArray(TPVFXTypes, sTPEffect)).ToString());
                    syvevia.ModAreaVars.UpdateAreaVariable(myArea, "LEG_TELE_SpecialDelayEffect_" + sDestNo, "Integer", (syvevia.ComboBoxes.Get2DARowFromArray(SpecialVFXTypes, sSpecialDelayEffect)).ToString());
                    syvevia.ModAreaVars.UpdateAreaVariable(myArea, "LEG_TELE_Message_" + sDestNo, "String", sMessage);
                }
            }
            else if (myType >= 5)
            {
                // Blueprint branch, with the same order of steps as the area branch: old portal
                // rows deleted, old variables removed, new ones written.
                sNoDest = syvevia.BlueprintVars.GetBluePrintVariable(myBlueprint, "LEG_TELE_Destinations", "Integer", sType);
                if (sNoDest != "")
                {
                    int iNoDest = Convert.ToInt32(sNoDest);
                    for (int iDestCount = 1; iDestCount <= iNoDest; iDestCount++)
                    {
                        sDestNo = iDestCount.ToString();
                        string sPortalID = syvevia.BlueprintVars.GetBluePrintVariable(myBlueprint, "LEG_TELE_PortalID_" + sDestNo, "String", sType);
                        // Read before the variables are removed.
                        if (sPortalID != "")
                        {
                            string query = "DELETE FROM `" + myConfig.TeleDBPrefix + "_portals` WHERE `PortalID` = '" + EscapeSql(sPortalID) + "';";
                            string query2 = "DELETE FROM `" + myConfig.TeleDBPrefix + "_instances` WHERE `PortalID` = '" + EscapeSql(sPortalID) + "';";
                            syvevia.SQLConnect.SQLExecDirect(query, 0);
                            syvevia.SQLConnect.SQLExecDirect(query2, 0);
                        }
                        syvevia.BlueprintVars.RemoveBluePrintVariable(myBlueprint, "LEG_TELE_WPName_" + sDestNo, "String", sType);
                        syvevia.BlueprintVars.RemoveBluePrintVariable(myBlueprint, "LEG_TELE_DestType_" + sDestNo, "String", sType);
                        syvevia.BlueprintVars.RemoveBluePrintVariable(myBlueprint, "LEG_TELE_RequirementType_" + sDestNo, "String", sType);
                        syvevia.BlueprintVars.RemoveBluePrintVariable(myBlueprint, "LEG_TELE_MinLevel_" + sDestNo, "Integer", sType);
                        syvevia.BlueprintVars.RemoveBluePrintVariable(myBlueprint, "LEG_TELE_MaxLevel_" + sDestNo, "Integer", sType);
                        syvevia.BlueprintVars.RemoveBluePrintVariable(myBlueprint, "LEG_TELE_QuestStarted_" + sDestNo, "String", sType);
                        syvevia.BlueprintVars.RemoveBluePrintVariable(myBlueprint, "LEG_TELE_QuestNotStarted_" + sDestNo, "String", sType);
                        syvevia.BlueprintVars.RemoveBluePrintVariable(myBlueprint, "LEG_TELE_QuestFinished_" + sDestNo, "String", sType);
                        syvevia.BlueprintVars.RemoveBluePrintVariable(myBlueprint, "LEG_TELE_Alignment_" + sDestNo, "String", sType);
                        syvevia.BlueprintVars.RemoveBluePrintVariable(myBlueprint, "LEG_TELE_Delay_" + sDestNo, "Integer", sType);
                        syvevia.BlueprintVars.RemoveBluePrintVariable(myBlueprint, "LEG_TELE_SoundEffect_" + sDestNo, "String", sType);
                        syvevia.BlueprintVars.RemoveBluePrintVariable(myBlueprint, "LEG_TELE_TPParty_" + sDestNo, "Integer", sType);
                        syvevia.BlueprintVars.RemoveBluePrintVariable(myBlueprint, "LEG_TELE_PortalID_" + sDestNo, "String", sType);
                        syvevia.BlueprintVars.RemoveBluePrintVariable(myBlueprint, "LEG_TELE_Item_" + sDestNo, "String", sType);
                        syvevia.BlueprintVars.RemoveBluePrintVariable(myBlueprint, "LEG_TELE_Feat_" + sDestNo, "String", sType);
                        syvevia.BlueprintVars.RemoveBluePrintVariable(myBlueprint, "LEG_TELE_Race_" + sDestNo, "Integer", sType);
                        syvevia.BlueprintVars.RemoveBluePrintVariable(myBlueprint, "LEG_TELE_SubRace_" + sDestNo, "Integer", sType);
                        syvevia.BlueprintVars.RemoveBluePrintVariable(myBlueprint, "LEG_TELE_Effect_" + sDestNo, "Integer", sType);
                        syvevia.BlueprintVars.RemoveBluePrintVariable(myBlueprint, "LEG_TELE_SpecialDelayEffect_" + sDestNo, "Integer", sType);
                        syvevia.BlueprintVars.RemoveBluePrintVariable(myBlueprint, "LEG_TELE_DelayAnimation_" + sDestNo, "String", sType);
                        syvevia.BlueprintVars.RemoveBluePrintVariable(myBlueprint, "LEG_TELE_Skill_" + sDestNo, "Integer", sType);
                        syvevia.BlueprintVars.RemoveBluePrintVariable(myBlueprint, "LEG_TELE_SkillDC_" + sDestNo, "Integer", sType);
                        syvevia.BlueprintVars.RemoveBluePrintVariable(myBlueprint, "LEG_TELE_SkillShow_" + sDestNo, "Integer", sType);
                        syvevia.BlueprintVars.RemoveBluePrintVariable(myBlueprint, "LEG_TELE_Message_" + sDestNo, "String", sType);
                        syvevia.BlueprintVars.RemoveBluePrintVariable(myBlueprint, "LEG_TELE_Option1_" + sDestNo, "String", sType);
                    }
                }
                if (dataGridViewItems.Rows.Count <= 0)
                {
                    syvevia.BlueprintVars.RemoveBluePrintVariable(myBlueprint, "LEG_TELE_Destinations", "Integer", sType);
                    syvevia.BlueprintVars.RemoveBluePrintVariable(myBlueprint, "LEG_TELE_Cooldown", "Integer", sType);
                    this.Hide();
                    this.Close();
                    return;
                }

                int iCountRow = dataGridViewItems.Rows.Count;
                syvevia.BlueprintVars.UpdateBluePrintVariable(myBlueprint, "LEG_TELE_Destinations", "Integer", iCountRow.ToString(), sType);
                syvevia.BlueprintVars.UpdateBluePrintVariable(myBlueprint, "LEG_TELE_Cooldown", "Integer", textBoxCooldown.Text, sType);

                for (int iDestCount = 1; iDestCount <= iCountRow; iDestCount++)
                {
                    sDestNo = iDestCount.ToString();
                    string sDestType = dataGridViewItems.Rows[iDestCount - 1].Cells[0].Value.ToString();
                    string sReqType = dataGridViewItems.Rows[iDestCount - 1].Cells[1].Value.ToString();
                    string sListItemName = dataGridViewItems.Rows[iDestCount - 1].Cells[2].Value.ToString();
                    string sWPLocation = dataGridViewItems.Rows[iDestCount - 1].Cells[3].Value.ToString();
                    string sTPEffect = dataGridViewItems.Rows[iDestCount - 1].Cells[4].Value.ToString();
                    string sDelay = dataGridViewItems.Rows[iDestCount - 1].Cells[5].Value.ToString();
                    string sSoundEffect = dataGridViewItems.Rows[iDestCount - 1].Cells[6].Value.ToString();
                    string sSpecialDelayEffect = dataGridViewItems.Rows[iDestCount - 1].Cells[7].Value.ToString();
                    string sPartyTele = dataGridViewItems.Rows[iDestCount - 1].Cells[8].Value.ToString();
                    string sPID = dataGridViewItems.Rows[iDestCount - 1].Cells[9].Value.ToString();
                    string sIP = dataGridViewItems.Rows[iDestCount - 1].Cells[10].Value.ToString();
                    string sPort = dataGridViewItems.Rows[iDestCount - 1].Cells[11].Value.ToString();
                    string sPW = dataGridViewItems.Rows[iDestCount - 1].Cells[12].Value.ToString();
                    string sInscount = dataGridViewItems.Rows[iDestCount - 1].Cells[13].Value.ToString();
                    string sDelayAnim = dataGridViewItems.Rows[iDestCount - 1].Cells[14].Value.ToString();
                    string sSkillDC = dataGridViewItems.Rows[iDestCount - 1].Cells[15].Value.ToString();
                    string sSkillShow = dataGridViewItems.Rows[iDestCount - 1].Cells[16].Value.ToString();
                    string sMessage = dataGridViewItems.Rows[iDestCount - 1].Cells[17].Value.ToString();
                    string sOption1 = dataGridViewItems.Rows[iDestCount - 1].Cells[18].Value.ToString();

                    // Inserted without max players, as for the area.
                    if (sPID != "")
                    {
                        syvevia.SQLConnect.SQLExecDirect("INSERT INTO `" + myConfig.TeleDBPrefix + "_portals` (`PortalID`, `PortalIP`, `PortalBase`, `Password`, `Item`, `Feat`, `Type`) VALUES ('" + EscapeSql(sPID) + "', '" + EscapeSql(sIP) + "', '" + EscapeSql(sPort) + "', '" + EscapeSql(sPW) + "', '', '', '');", 0);
                        sPortalType = "Server";
                        if (sInscount != "" && sInscount != "0" && sInscount != null)
                        {
                            for (int intCount = Convert.ToInt32(sInscount), InstCount = 0; InstCount < intCount; InstCount++)
                            {
                                syvevia.SQLConnect.SQLExecDirect("INSERT INTO `" + myConfig.TeleDBPrefix + "_instances` (`PortalID`, `InstanceNumber`, `Active`, `Restarting`, `Hosted`) VALUES ('" + EscapeSql(sPID) + "', '" + InstCount.ToString() + "', '0', '0', '0');", 0);
                                sPortalType = "Instance";
                            }
                        }
                    }
                    else
                    {
                        sPortalType = "Standard";
                    }

                    syvevia.BlueprintVars.UpdateBluePrintVariable(myBlueprint, "LEG_TELE_WPName_" + sDestNo, "String", sWPLocation, sType);
                    syvevia.BlueprintVars.UpdateBluePrintVariable(myBlueprint, "LEG_TELE_DestType_" + sDestNo, "String", sDestType, sType);
                    syvevia.BlueprintVars.UpdateBluePrintVariable(myBlueprint, "LEG_TELE_RequirementType_" + sDestNo, "String", sReqType, sType);

                    syvevia.BlueprintVars.UpdateBluePrintVariable(myBlueprint, "LEG_TELE_DelayAnimation_" + sDestNo, "String", sDelayAnim, sType);

                    syvevia.BlueprintVars.UpdateBluePrintVariable(myBlueprint, "LEG_TELE_Race_" + sDestNo, "Integer", "-1", sType);
                    syvevia.BlueprintVars.UpdateBluePrintVariable(myBlueprint, "LEG_TELE_SubRace_" + sDestNo, "Integer", "-1", sType);
                    syvevia.BlueprintVars.UpdateBluePrintVariable(myBlueprint, "LEG_TELE_Feat_" + sDestNo, "Integer", "-1", sType);

                    switch (sReqType)
                    {
                        case "Item":
                            int iID = syvevia.ComboBoxes.Get2DARowFromArray(sListItemReq, sListItemName);
                            string sItemRef = sListItemReqResRef[iID];
                            syvevia.BlueprintVars.UpdateBluePrintVariable(myBlueprint, "LEG_TELE_Item_" + sDestNo, "String", sItemRef, sType);
                            break;

                        case "Feat":
                            syvevia.BlueprintVars.UpdateBluePrintVariable(myBlueprint, "LEG_TELE_Feat_" + sDestNo, "Integer", Convert.ToString(syvevia.ComboBoxes.Get2DARowFromArray(sFeatList, sListItemName)), sType);
                            radioButtonFeat.Checked = true;
                            break;

                        case "Race":
                            syvevia.BlueprintVars.UpdateBluePrintVariable(myBlueprint, "LEG_TELE_Race_" + sDestNo, "Integer", Convert.ToString(syvevia.ComboBoxes.Get2DARowFromArray(sRaceList, sListItemName)), sType);
                            break;

                        case "Min Level":
                            syvevia.BlueprintVars.UpdateBluePrintVariable(myBlueprint, "LEG_TELE_MinLevel_" + sDestNo, "Integer", sListItemName, sType);
                            break;

                        case "Max Level":
                            syvevia.BlueprintVars.UpdateBluePrintVariable(myBlueprint, "LEG_TELE_MaxLevel_" + sDestNo, "Integer", sListItemName, sType);
                            break;

                        case "Alignment":
                            syvevia.BlueprintVars.UpdateBluePrintVariable(myBlueprint, "LEG_TELE_Alignment_" + sDestNo, "String", sListItemName, sType);
                            break;

                        case "SubRace":
                            syvevia.BlueprintVars.UpdateBluePrintVariable(myBlueprint, "LEG_TELE_SubRace_" + sDestNo, "Integer", Convert.ToString(syvevia.ComboBoxes.Get2DARowFromArray(sSubRaceList, sListItemName)), sType);
                            break;

                        case "Quest Started":
                            // The quest title is stored as shown, as in the area branch.
                            syvevia.BlueprintVars.UpdateBluePrintVariable(myBlueprint, "LEG_TELE_QuestStarted_" + sDestNo, "String", sListItemName, sType);
                            break;

                        case "Quest Not Started":
                            syvevia.BlueprintVars.UpdateBluePrintVariable(myBlueprint, "LEG_TELE_QuestNotStarted_" + sDestNo, "String", sListItemName, sType);
                            break;

                        case "Quest Finished":
                            syvevia.BlueprintVars.UpdateBluePrintVariable(myBlueprint, "LEG_TELE_QuestFinished_" + sDestNo, "String", sListItemName, sType);
                            break;

                        case "Skill":
                            syvevia.BlueprintVars.UpdateBluePrintVariable(myBlueprint, "LEG_TELE_Skill_" + sDestNo, "Integer", Convert.ToString(syvevia.ComboBoxes.Get2DARowFromArray(sSkillList, sListItemName)), sType);
                            syvevia.BlueprintVars.UpdateBluePrintVariable(myBlueprint, "LEG_TELE_SkillDC_" + sDestNo, "Integer", sSkillDC, sType);
                            if (sSkillShow == "1")
                            {
                                syvevia.BlueprintVars.UpdateBluePrintVariable(myBlueprint, "LEG_TELE_SkillShow_" + sDestNo, "Integer", "1", sType);
                            }
                            break;
                    }
                    if (sOption1 == "1")
                    {
                        syvevia.BlueprintVars.UpdateBluePrintVariable(myBlueprint, "LEG_TELE_Option1_" + sDestNo, "Integer", "1", sType);
                    }
                    syvevia.BlueprintVars.UpdateBluePrintVariable(myBlueprint, "LEG_TELE_Delay_" + sDestNo, "Integer", sDelay, sType);
                    syvevia.BlueprintVars.UpdateBluePrintVariable(myBlueprint, "LEG_TELE_SoundEffect_" + sDestNo, "String", sSoundEffect, sType);
                    syvevia.BlueprintVars.UpdateBluePrintVariable(myBlueprint, "LEG_TELE_TPParty_" + sDestNo, "Integer", sPartyTele, sType);
                    syvevia.BlueprintVars.UpdateBluePrintVariable(myBlueprint, "LEG_TELE_PortalID_" + sDestNo, "String", sPID, sType);

                    syvevia.BlueprintVars.UpdateBluePrintVariable(myBlueprint, "LEG_TELE_Effect_" + sDestNo, "Integer", (syvevia.ComboBoxes.Get2DARowFromArray(TPVFXTypes, sTPEffect)).ToString(), sType);
                    syvevia.BlueprintVars.UpdateBluePrintVariable(myBlueprint, "LEG_TELE_SpecialDelayEffect_" + sDestNo, "Integer", (syvevia.ComboBoxes.Get2DARowFromArray(SpecialVFXTypes, sSpecialDelayEffect)).ToString(), sType);
                    syvevia.BlueprintVars.UpdateBluePrintVariable(myBlueprint, "LEG_TELE_Message_" + sDestNo, "String", sMessage, sType);
                }

                // Item blueprints get a property built from fixed rows of itemprops, iprp_spells
                // and iprp_chargecost, and at least one charge.
                if (sType == "Item")
                {
                    NWN2ItemBlueprint item = (NWN2ItemBlueprint)myBlueprint;
                    NWN2ItemPropertyInfo itemProp = new NWN2ItemPropertyInfo();
                    TwoDAReference spell = new TwoDAReference("iprp_spells", "Label", false, 335);
                    TwoDAReference chargeCost = new TwoDAReference("iprp_chargecost", "Label", false, 6);
                    TwoDAReference property = new TwoDAReference("itemprops", "Label", false, 15);
                    itemProp.PropertyName = property;
                    itemProp.Subtype = spell;
                    itemProp.CostValue = chargeCost;

                    // The property is added only when the item has none whose name reads
                    // Cast_Spell or Cast Spell, and the active preference changes only in that
                    // case.
                    bool bFound = false;
                    for (int iPropertyCount = item.Properties.Count, iCount = 0; iCount < iPropertyCount; iCount++)
                    {
                        if (item.Properties[iCount].PropertyName.ToString() == "Cast_Spell" || item.Properties[iCount].PropertyName.ToString() == "Cast Spell")
                        {
                            bFound = true;
                        }
                    }

                    if (!bFound)
                    {
                        item.Properties.Add(itemProp);
                        item.ItemPropActivePreference = NWN2ItemTemplateData.ItemPropActivePref.IsSpecial;
                    }

                    // A blueprint with no charges gets 1; any higher charge count is kept.
                    if (item.Charges <= 0)
                    {
                        item.Charges = 1;
                    }
                }
            }
            // Reached after any branch completes. The empty-grid and script-failure paths return
            // before this point.
            this.Hide();
            this.Close();
        }

        /// <summary>
        /// Load calls this with the Skill radio unchecked, which disables the DC fields but still
        /// fills comboBoxMulti and sSkillList. When the user picks Skill it runs on the check and
        /// enables them, and on the later uncheck it disables them again.
        /// </summary>
        private void radioButtonSkill_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxOption1.Checked = false;
            checkBoxOption1.Visible = false;

            if (radioButtonSkill.Checked)
            {
                labelSkillDC.Enabled = true;
                textBoxSkillDC.Enabled = true;
                checkBoxShowSkill.Enabled = true;
            }
            else
            {
                labelSkillDC.Enabled = false;
                textBoxSkillDC.Enabled = false;
                checkBoxShowSkill.Enabled = false;
            }

            comboBoxMulti.Items.Clear();
            comboBoxMulti.Text = "";

            // Sorted is set before the fill, so items go in sorted. The stored number still comes
            // from the position in sSkillList.
            comboBoxMulti.Sorted = true;
            sSkillList = syvevia.ComboBoxes.Populate2DAComboBox(comboBoxMulti, "skills", "LABEL");
        }

        /// <summary>
        /// Escapes a value for use inside a single-quoted MySQL string literal using
        /// MySqlHelper.EscapeString; null becomes an empty string.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? "" : MySqlHelper.EscapeString(value);
        }
    }
}
