namespace Rendalio_Teleport_Plugin
{
    partial class Teleport
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.buttonFinish = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textBoxMessage = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.textBoxCooldown = new System.Windows.Forms.MaskedTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.labelDelayAnimation = new System.Windows.Forms.Label();
            this.comboBoxDelayAnimation = new System.Windows.Forms.ComboBox();
            this.textBoxServerID = new System.Windows.Forms.TextBox();
            this.labelServer = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.radioButtonStandard = new System.Windows.Forms.RadioButton();
            this.radioButtonInstanceTP = new System.Windows.Forms.RadioButton();
            this.radioButtonServerTP = new System.Windows.Forms.RadioButton();
            this.textBoxInstances = new System.Windows.Forms.TextBox();
            this.labelInstances = new System.Windows.Forms.Label();
            this.labelPW = new System.Windows.Forms.Label();
            this.labelPort = new System.Windows.Forms.Label();
            this.labelIP = new System.Windows.Forms.Label();
            this.textBoxPW = new System.Windows.Forms.TextBox();
            this.textBoxPort = new System.Windows.Forms.TextBox();
            this.textBoxIP = new System.Windows.Forms.TextBox();
            this.checkBoxPartyTP = new System.Windows.Forms.CheckBox();
            this.dataGridViewItems = new System.Windows.Forms.DataGridView();
            this.label9 = new System.Windows.Forms.Label();
            this.comboBoxTeleportEffect = new System.Windows.Forms.ComboBox();
            this.textBoxDelay = new System.Windows.Forms.MaskedTextBox();
            this.labelDelay = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.checkBoxOption1 = new System.Windows.Forms.CheckBox();
            this.radioButtonSubRace = new System.Windows.Forms.RadioButton();
            this.checkBoxShowSkill = new System.Windows.Forms.CheckBox();
            this.radioButtonSkill = new System.Windows.Forms.RadioButton();
            this.textBoxSkillDC = new System.Windows.Forms.MaskedTextBox();
            this.radioButtonRace = new System.Windows.Forms.RadioButton();
            this.labelSkillDC = new System.Windows.Forms.Label();
            this.radioButtonMaxLevel = new System.Windows.Forms.RadioButton();
            this.radioButtonAlignment = new System.Windows.Forms.RadioButton();
            this.radioButtonQuestNotStarted = new System.Windows.Forms.RadioButton();
            this.radioButtonItem = new System.Windows.Forms.RadioButton();
            this.radioButtonFeat = new System.Windows.Forms.RadioButton();
            this.radioButtonMinLevel = new System.Windows.Forms.RadioButton();
            this.radioButtonQuestStarted = new System.Windows.Forms.RadioButton();
            this.radioButtonQuestFinished = new System.Windows.Forms.RadioButton();
            this.panelDestTypes = new System.Windows.Forms.Panel();
            this.radioButtonRezSite = new System.Windows.Forms.RadioButton();
            this.radioButtonBindPoint = new System.Windows.Forms.RadioButton();
            this.radioButtonCampsite = new System.Windows.Forms.RadioButton();
            this.radioButtonWPTag = new System.Windows.Forms.RadioButton();
            this.label6 = new System.Windows.Forms.Label();
            this.comboBoxSoundEffect = new System.Windows.Forms.ComboBox();
            this.labelSpecialDelayEffect = new System.Windows.Forms.Label();
            this.comboBoxSpecialDelayEffect = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBoxMulti = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxWPTag = new System.Windows.Forms.TextBox();
            this.labelWPType = new System.Windows.Forms.Label();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.textBoxMaxPlayers = new System.Windows.Forms.TextBox();
            this.labelMaxPlayers = new System.Windows.Forms.Label();
            this.DestType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RequirementType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RequirementValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.WPDestination = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Effect = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Delay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Sound = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SpecialDelayEffect = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TPParty = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PortalID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ServerIP = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ServerPort = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ServerPW = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Instances = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DelayAnimation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SkillDC = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SkillShow = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Message = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Option1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MaxPlayers = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupBox1.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewItems)).BeginInit();
            this.panel2.SuspendLayout();
            this.panelDestTypes.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonFinish
            // 
            this.buttonFinish.Location = new System.Drawing.Point(648, 603);
            this.buttonFinish.Name = "buttonFinish";
            this.buttonFinish.Size = new System.Drawing.Size(106, 33);
            this.buttonFinish.TabIndex = 102;
            this.buttonFinish.Text = "&Finish";
            this.buttonFinish.UseVisualStyleBackColor = true;
            this.buttonFinish.Click += new System.EventHandler(this.buttonFinish_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(11, 603);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(106, 33);
            this.buttonCancel.TabIndex = 100;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.textBoxMaxPlayers);
            this.groupBox1.Controls.Add(this.labelMaxPlayers);
            this.groupBox1.Controls.Add(this.textBoxMessage);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.textBoxCooldown);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.labelDelayAnimation);
            this.groupBox1.Controls.Add(this.comboBoxDelayAnimation);
            this.groupBox1.Controls.Add(this.textBoxServerID);
            this.groupBox1.Controls.Add(this.labelServer);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.panel3);
            this.groupBox1.Controls.Add(this.textBoxInstances);
            this.groupBox1.Controls.Add(this.labelInstances);
            this.groupBox1.Controls.Add(this.labelPW);
            this.groupBox1.Controls.Add(this.labelPort);
            this.groupBox1.Controls.Add(this.labelIP);
            this.groupBox1.Controls.Add(this.textBoxPW);
            this.groupBox1.Controls.Add(this.textBoxPort);
            this.groupBox1.Controls.Add(this.textBoxIP);
            this.groupBox1.Controls.Add(this.checkBoxPartyTP);
            this.groupBox1.Controls.Add(this.dataGridViewItems);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.comboBoxTeleportEffect);
            this.groupBox1.Controls.Add(this.textBoxDelay);
            this.groupBox1.Controls.Add(this.labelDelay);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.panel2);
            this.groupBox1.Controls.Add(this.panelDestTypes);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.comboBoxSoundEffect);
            this.groupBox1.Controls.Add(this.labelSpecialDelayEffect);
            this.groupBox1.Controls.Add(this.comboBoxSpecialDelayEffect);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.comboBoxMulti);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.textBoxWPTag);
            this.groupBox1.Controls.Add(this.labelWPType);
            this.groupBox1.Controls.Add(this.buttonRemove);
            this.groupBox1.Controls.Add(this.buttonAdd);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(742, 585);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Portal Properties";
            // 
            // textBoxMessage
            // 
            this.textBoxMessage.Location = new System.Drawing.Point(485, 71);
            this.textBoxMessage.Name = "textBoxMessage";
            this.textBoxMessage.Size = new System.Drawing.Size(246, 20);
            this.textBoxMessage.TabIndex = 86;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(384, 74);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(95, 13);
            this.label8.TabIndex = 85;
            this.label8.Text = "Optional Message:";
            // 
            // textBoxCooldown
            // 
            this.textBoxCooldown.Location = new System.Drawing.Point(703, 15);
            this.textBoxCooldown.Mask = "##";
            this.textBoxCooldown.Name = "textBoxCooldown";
            this.textBoxCooldown.Size = new System.Drawing.Size(33, 20);
            this.textBoxCooldown.TabIndex = 84;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(591, 18);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(106, 13);
            this.label5.TabIndex = 83;
            this.label5.Text = "Full Portal Cooldown:";
            // 
            // labelDelayAnimation
            // 
            this.labelDelayAnimation.AutoSize = true;
            this.labelDelayAnimation.Location = new System.Drawing.Point(435, 281);
            this.labelDelayAnimation.Name = "labelDelayAnimation";
            this.labelDelayAnimation.Size = new System.Drawing.Size(86, 13);
            this.labelDelayAnimation.TabIndex = 42;
            this.labelDelayAnimation.Text = "Delay Animation:";
            // 
            // comboBoxDelayAnimation
            // 
            this.comboBoxDelayAnimation.FormattingEnabled = true;
            this.comboBoxDelayAnimation.Location = new System.Drawing.Point(527, 278);
            this.comboBoxDelayAnimation.Name = "comboBoxDelayAnimation";
            this.comboBoxDelayAnimation.Size = new System.Drawing.Size(204, 21);
            this.comboBoxDelayAnimation.Sorted = true;
            this.comboBoxDelayAnimation.TabIndex = 66;
            // 
            // textBoxServerID
            // 
            this.textBoxServerID.Location = new System.Drawing.Point(124, 97);
            this.textBoxServerID.Name = "textBoxServerID";
            this.textBoxServerID.Size = new System.Drawing.Size(246, 20);
            this.textBoxServerID.TabIndex = 22;
            this.textBoxServerID.Visible = false;
            // 
            // labelServer
            // 
            this.labelServer.AutoSize = true;
            this.labelServer.Location = new System.Drawing.Point(63, 100);
            this.labelServer.Name = "labelServer";
            this.labelServer.Size = new System.Drawing.Size(55, 13);
            this.labelServer.TabIndex = 39;
            this.labelServer.Text = "Server ID:";
            this.labelServer.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(50, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 13);
            this.label1.TabIndex = 38;
            this.label1.Text = "Server Type:";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.radioButtonStandard);
            this.panel3.Controls.Add(this.radioButtonInstanceTP);
            this.panel3.Controls.Add(this.radioButtonServerTP);
            this.panel3.Location = new System.Drawing.Point(124, 16);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(415, 24);
            this.panel3.TabIndex = 37;
            // 
            // radioButtonStandard
            // 
            this.radioButtonStandard.AutoSize = true;
            this.radioButtonStandard.Checked = true;
            this.radioButtonStandard.Location = new System.Drawing.Point(0, 0);
            this.radioButtonStandard.Name = "radioButtonStandard";
            this.radioButtonStandard.Size = new System.Drawing.Size(110, 17);
            this.radioButtonStandard.TabIndex = 0;
            this.radioButtonStandard.TabStop = true;
            this.radioButtonStandard.Text = "Standard Teleport";
            this.radioButtonStandard.UseVisualStyleBackColor = true;
            this.radioButtonStandard.CheckedChanged += new System.EventHandler(this.radioButtonStandard_CheckedChanged);
            // 
            // radioButtonInstanceTP
            // 
            this.radioButtonInstanceTP.AutoSize = true;
            this.radioButtonInstanceTP.Location = new System.Drawing.Point(222, 0);
            this.radioButtonInstanceTP.Name = "radioButtonInstanceTP";
            this.radioButtonInstanceTP.Size = new System.Drawing.Size(108, 17);
            this.radioButtonInstanceTP.TabIndex = 4;
            this.radioButtonInstanceTP.Text = "Instance Teleport";
            this.radioButtonInstanceTP.UseVisualStyleBackColor = true;
            this.radioButtonInstanceTP.CheckedChanged += new System.EventHandler(this.radioButtonInstanceTP_CheckedChanged);
            // 
            // radioButtonServerTP
            // 
            this.radioButtonServerTP.AutoSize = true;
            this.radioButtonServerTP.Location = new System.Drawing.Point(114, 0);
            this.radioButtonServerTP.Name = "radioButtonServerTP";
            this.radioButtonServerTP.Size = new System.Drawing.Size(98, 17);
            this.radioButtonServerTP.TabIndex = 2;
            this.radioButtonServerTP.Text = "Server Teleport";
            this.radioButtonServerTP.UseVisualStyleBackColor = true;
            this.radioButtonServerTP.CheckedChanged += new System.EventHandler(this.radioButtonServerTP_CheckedChanged);
            // 
            // textBoxInstances
            // 
            this.textBoxInstances.Location = new System.Drawing.Point(384, 152);
            this.textBoxInstances.Name = "textBoxInstances";
            this.textBoxInstances.Size = new System.Drawing.Size(45, 20);
            this.textBoxInstances.TabIndex = 30;
            this.textBoxInstances.Visible = false;
            // 
            // labelInstances
            // 
            this.labelInstances.AutoSize = true;
            this.labelInstances.Location = new System.Drawing.Point(295, 155);
            this.labelInstances.Name = "labelInstances";
            this.labelInstances.Size = new System.Drawing.Size(83, 13);
            this.labelInstances.TabIndex = 34;
            this.labelInstances.Text = "Total Instances:";
            this.labelInstances.Visible = false;
            // 
            // labelPW
            // 
            this.labelPW.AutoSize = true;
            this.labelPW.Location = new System.Drawing.Point(28, 155);
            this.labelPW.Name = "labelPW";
            this.labelPW.Size = new System.Drawing.Size(90, 13);
            this.labelPW.TabIndex = 33;
            this.labelPW.Text = "Server Password:";
            this.labelPW.Visible = false;
            // 
            // labelPort
            // 
            this.labelPort.AutoSize = true;
            this.labelPort.Location = new System.Drawing.Point(295, 129);
            this.labelPort.Name = "labelPort";
            this.labelPort.Size = new System.Drawing.Size(90, 13);
            this.labelPort.TabIndex = 32;
            this.labelPort.Text = "Server Base Port:";
            this.labelPort.Visible = false;
            // 
            // labelIP
            // 
            this.labelIP.AutoSize = true;
            this.labelIP.Location = new System.Drawing.Point(64, 129);
            this.labelIP.Name = "labelIP";
            this.labelIP.Size = new System.Drawing.Size(54, 13);
            this.labelIP.TabIndex = 31;
            this.labelIP.Text = "Server IP:";
            this.labelIP.Visible = false;
            // 
            // textBoxPW
            // 
            this.textBoxPW.Location = new System.Drawing.Point(124, 152);
            this.textBoxPW.Name = "textBoxPW";
            this.textBoxPW.PasswordChar = '*';
            this.textBoxPW.Size = new System.Drawing.Size(153, 20);
            this.textBoxPW.TabIndex = 28;
            this.textBoxPW.Visible = false;
            // 
            // textBoxPort
            // 
            this.textBoxPort.Location = new System.Drawing.Point(384, 126);
            this.textBoxPort.Name = "textBoxPort";
            this.textBoxPort.Size = new System.Drawing.Size(74, 20);
            this.textBoxPort.TabIndex = 26;
            this.textBoxPort.Visible = false;
            // 
            // textBoxIP
            // 
            this.textBoxIP.Location = new System.Drawing.Point(124, 126);
            this.textBoxIP.Name = "textBoxIP";
            this.textBoxIP.Size = new System.Drawing.Size(153, 20);
            this.textBoxIP.TabIndex = 24;
            this.textBoxIP.Visible = false;
            // 
            // checkBoxPartyTP
            // 
            this.checkBoxPartyTP.AutoSize = true;
            this.checkBoxPartyTP.Location = new System.Drawing.Point(625, 308);
            this.checkBoxPartyTP.Name = "checkBoxPartyTP";
            this.checkBoxPartyTP.Size = new System.Drawing.Size(92, 17);
            this.checkBoxPartyTP.TabIndex = 72;
            this.checkBoxPartyTP.Text = "Party Teleport";
            this.checkBoxPartyTP.UseVisualStyleBackColor = true;
            this.checkBoxPartyTP.Visible = false;
            // 
            // dataGridViewItems
            // 
            this.dataGridViewItems.AllowUserToAddRows = false;
            this.dataGridViewItems.AllowUserToDeleteRows = false;
            this.dataGridViewItems.AllowUserToResizeColumns = false;
            this.dataGridViewItems.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.dataGridViewItems.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewItems.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewItems.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewItems.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewItems.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DestType,
            this.RequirementType,
            this.RequirementValue,
            this.WPDestination,
            this.Effect,
            this.Delay,
            this.Sound,
            this.SpecialDelayEffect,
            this.TPParty,
            this.PortalID,
            this.ServerIP,
            this.ServerPort,
            this.ServerPW,
            this.Instances,
            this.DelayAnimation,
            this.SkillDC,
            this.SkillShow,
            this.Message,
            this.Option1,
            this.MaxPlayers});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewItems.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewItems.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dataGridViewItems.Location = new System.Drawing.Point(6, 355);
            this.dataGridViewItems.MultiSelect = false;
            this.dataGridViewItems.Name = "dataGridViewItems";
            this.dataGridViewItems.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewItems.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridViewItems.RowHeadersVisible = false;
            this.dataGridViewItems.RowHeadersWidth = 70;
            this.dataGridViewItems.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridViewItems.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewItems.Size = new System.Drawing.Size(649, 195);
            this.dataGridViewItems.TabIndex = 26;
            this.dataGridViewItems.TabStop = false;
            this.dataGridViewItems.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewItems_CellContentDoubleClick);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(38, 281);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(80, 13);
            this.label9.TabIndex = 25;
            this.label9.Text = "Teleport Effect:";
            // 
            // comboBoxTeleportEffect
            // 
            this.comboBoxTeleportEffect.FormattingEnabled = true;
            this.comboBoxTeleportEffect.Location = new System.Drawing.Point(124, 278);
            this.comboBoxTeleportEffect.Name = "comboBoxTeleportEffect";
            this.comboBoxTeleportEffect.Size = new System.Drawing.Size(305, 21);
            this.comboBoxTeleportEffect.Sorted = true;
            this.comboBoxTeleportEffect.TabIndex = 64;
            // 
            // textBoxDelay
            // 
            this.textBoxDelay.Location = new System.Drawing.Point(527, 306);
            this.textBoxDelay.Mask = "##";
            this.textBoxDelay.Name = "textBoxDelay";
            this.textBoxDelay.Size = new System.Drawing.Size(33, 20);
            this.textBoxDelay.TabIndex = 70;
            // 
            // labelDelay
            // 
            this.labelDelay.AutoSize = true;
            this.labelDelay.Location = new System.Drawing.Point(484, 309);
            this.labelDelay.Name = "labelDelay";
            this.labelDelay.Size = new System.Drawing.Size(37, 13);
            this.labelDelay.TabIndex = 22;
            this.labelDelay.Text = "Delay:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(28, 43);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(90, 13);
            this.label7.TabIndex = 21;
            this.label7.Text = "Destination Type:";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.checkBoxOption1);
            this.panel2.Controls.Add(this.radioButtonSubRace);
            this.panel2.Controls.Add(this.checkBoxShowSkill);
            this.panel2.Controls.Add(this.radioButtonSkill);
            this.panel2.Controls.Add(this.textBoxSkillDC);
            this.panel2.Controls.Add(this.radioButtonRace);
            this.panel2.Controls.Add(this.labelSkillDC);
            this.panel2.Controls.Add(this.radioButtonMaxLevel);
            this.panel2.Controls.Add(this.radioButtonAlignment);
            this.panel2.Controls.Add(this.radioButtonQuestNotStarted);
            this.panel2.Controls.Add(this.radioButtonItem);
            this.panel2.Controls.Add(this.radioButtonFeat);
            this.panel2.Controls.Add(this.radioButtonMinLevel);
            this.panel2.Controls.Add(this.radioButtonQuestStarted);
            this.panel2.Controls.Add(this.radioButtonQuestFinished);
            this.panel2.Location = new System.Drawing.Point(124, 178);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(607, 72);
            this.panel2.TabIndex = 20;
            // 
            // checkBoxOption1
            // 
            this.checkBoxOption1.AutoSize = true;
            this.checkBoxOption1.Location = new System.Drawing.Point(518, 27);
            this.checkBoxOption1.Name = "checkBoxOption1";
            this.checkBoxOption1.Size = new System.Drawing.Size(89, 17);
            this.checkBoxOption1.TabIndex = 89;
            this.checkBoxOption1.Text = "Remove Item";
            this.checkBoxOption1.UseVisualStyleBackColor = true;
            // 
            // radioButtonSubRace
            // 
            this.radioButtonSubRace.AutoSize = true;
            this.radioButtonSubRace.Location = new System.Drawing.Point(77, 49);
            this.radioButtonSubRace.Name = "radioButtonSubRace";
            this.radioButtonSubRace.Size = new System.Drawing.Size(73, 17);
            this.radioButtonSubRace.TabIndex = 88;
            this.radioButtonSubRace.Text = "Sub Race";
            this.radioButtonSubRace.UseVisualStyleBackColor = true;
            this.radioButtonSubRace.CheckedChanged += new System.EventHandler(this.radioButtonSubRace_CheckedChanged);
            // 
            // checkBoxShowSkill
            // 
            this.checkBoxShowSkill.AutoSize = true;
            this.checkBoxShowSkill.Enabled = false;
            this.checkBoxShowSkill.Location = new System.Drawing.Point(518, 3);
            this.checkBoxShowSkill.Name = "checkBoxShowSkill";
            this.checkBoxShowSkill.Size = new System.Drawing.Size(75, 17);
            this.checkBoxShowSkill.TabIndex = 87;
            this.checkBoxShowSkill.Text = "Show Skill";
            this.checkBoxShowSkill.UseVisualStyleBackColor = true;
            // 
            // radioButtonSkill
            // 
            this.radioButtonSkill.AutoSize = true;
            this.radioButtonSkill.Location = new System.Drawing.Point(326, 3);
            this.radioButtonSkill.Name = "radioButtonSkill";
            this.radioButtonSkill.Size = new System.Drawing.Size(78, 17);
            this.radioButtonSkill.TabIndex = 57;
            this.radioButtonSkill.Text = "Skill Check";
            this.radioButtonSkill.UseVisualStyleBackColor = true;
            this.radioButtonSkill.CheckedChanged += new System.EventHandler(this.radioButtonSkill_CheckedChanged);
            // 
            // textBoxSkillDC
            // 
            this.textBoxSkillDC.Enabled = false;
            this.textBoxSkillDC.Location = new System.Drawing.Point(479, 1);
            this.textBoxSkillDC.Mask = "##";
            this.textBoxSkillDC.Name = "textBoxSkillDC";
            this.textBoxSkillDC.Size = new System.Drawing.Size(33, 20);
            this.textBoxSkillDC.TabIndex = 86;
            // 
            // radioButtonRace
            // 
            this.radioButtonRace.AutoSize = true;
            this.radioButtonRace.Location = new System.Drawing.Point(5, 49);
            this.radioButtonRace.Name = "radioButtonRace";
            this.radioButtonRace.Size = new System.Drawing.Size(51, 17);
            this.radioButtonRace.TabIndex = 52;
            this.radioButtonRace.Text = "Race";
            this.radioButtonRace.UseVisualStyleBackColor = true;
            this.radioButtonRace.CheckedChanged += new System.EventHandler(this.radioButtonRace_CheckedChanged);
            // 
            // labelSkillDC
            // 
            this.labelSkillDC.AutoSize = true;
            this.labelSkillDC.Enabled = false;
            this.labelSkillDC.Location = new System.Drawing.Point(426, 4);
            this.labelSkillDC.Name = "labelSkillDC";
            this.labelSkillDC.Size = new System.Drawing.Size(47, 13);
            this.labelSkillDC.TabIndex = 85;
            this.labelSkillDC.Text = "Skill DC:";
            // 
            // radioButtonMaxLevel
            // 
            this.radioButtonMaxLevel.AutoSize = true;
            this.radioButtonMaxLevel.Location = new System.Drawing.Point(77, 26);
            this.radioButtonMaxLevel.Name = "radioButtonMaxLevel";
            this.radioButtonMaxLevel.Size = new System.Drawing.Size(74, 17);
            this.radioButtonMaxLevel.TabIndex = 48;
            this.radioButtonMaxLevel.Text = "Max Level";
            this.radioButtonMaxLevel.UseVisualStyleBackColor = true;
            this.radioButtonMaxLevel.CheckedChanged += new System.EventHandler(this.radioButtonMaxLevel_CheckedChanged);
            // 
            // radioButtonAlignment
            // 
            this.radioButtonAlignment.AutoSize = true;
            this.radioButtonAlignment.Location = new System.Drawing.Point(326, 26);
            this.radioButtonAlignment.Name = "radioButtonAlignment";
            this.radioButtonAlignment.Size = new System.Drawing.Size(71, 17);
            this.radioButtonAlignment.TabIndex = 54;
            this.radioButtonAlignment.Text = "Alignment";
            this.radioButtonAlignment.UseVisualStyleBackColor = true;
            this.radioButtonAlignment.CheckedChanged += new System.EventHandler(this.radioButtonAlignment_CheckedChanged);
            // 
            // radioButtonQuestNotStarted
            // 
            this.radioButtonQuestNotStarted.AutoSize = true;
            this.radioButtonQuestNotStarted.Location = new System.Drawing.Point(189, 3);
            this.radioButtonQuestNotStarted.Name = "radioButtonQuestNotStarted";
            this.radioButtonQuestNotStarted.Size = new System.Drawing.Size(116, 17);
            this.radioButtonQuestNotStarted.TabIndex = 44;
            this.radioButtonQuestNotStarted.Text = "Quest NOT Started";
            this.radioButtonQuestNotStarted.UseVisualStyleBackColor = true;
            this.radioButtonQuestNotStarted.CheckedChanged += new System.EventHandler(this.radioButtonQuestNotStarted_CheckedChanged);
            // 
            // radioButtonItem
            // 
            this.radioButtonItem.AutoSize = true;
            this.radioButtonItem.Checked = true;
            this.radioButtonItem.Location = new System.Drawing.Point(5, 3);
            this.radioButtonItem.Name = "radioButtonItem";
            this.radioButtonItem.Size = new System.Drawing.Size(45, 17);
            this.radioButtonItem.TabIndex = 40;
            this.radioButtonItem.TabStop = true;
            this.radioButtonItem.Text = "Item";
            this.radioButtonItem.UseVisualStyleBackColor = true;
            this.radioButtonItem.CheckedChanged += new System.EventHandler(this.radioButtonItem_CheckedChanged);
            // 
            // radioButtonFeat
            // 
            this.radioButtonFeat.AutoSize = true;
            this.radioButtonFeat.Location = new System.Drawing.Point(5, 26);
            this.radioButtonFeat.Name = "radioButtonFeat";
            this.radioButtonFeat.Size = new System.Drawing.Size(46, 17);
            this.radioButtonFeat.TabIndex = 46;
            this.radioButtonFeat.Text = "Feat";
            this.radioButtonFeat.UseVisualStyleBackColor = true;
            this.radioButtonFeat.CheckedChanged += new System.EventHandler(this.radioButtonFeat_CheckedChanged);
            // 
            // radioButtonMinLevel
            // 
            this.radioButtonMinLevel.AutoSize = true;
            this.radioButtonMinLevel.Location = new System.Drawing.Point(77, 3);
            this.radioButtonMinLevel.Name = "radioButtonMinLevel";
            this.radioButtonMinLevel.Size = new System.Drawing.Size(71, 17);
            this.radioButtonMinLevel.TabIndex = 42;
            this.radioButtonMinLevel.Text = "Min Level";
            this.radioButtonMinLevel.UseVisualStyleBackColor = true;
            this.radioButtonMinLevel.CheckedChanged += new System.EventHandler(this.radioButtonMinLevel_CheckedChanged);
            // 
            // radioButtonQuestStarted
            // 
            this.radioButtonQuestStarted.AutoSize = true;
            this.radioButtonQuestStarted.Location = new System.Drawing.Point(189, 26);
            this.radioButtonQuestStarted.Name = "radioButtonQuestStarted";
            this.radioButtonQuestStarted.Size = new System.Drawing.Size(90, 17);
            this.radioButtonQuestStarted.TabIndex = 50;
            this.radioButtonQuestStarted.Text = "Quest Started";
            this.radioButtonQuestStarted.UseVisualStyleBackColor = true;
            this.radioButtonQuestStarted.CheckedChanged += new System.EventHandler(this.radioButtonQuestStarted_CheckedChanged);
            // 
            // radioButtonQuestFinished
            // 
            this.radioButtonQuestFinished.AutoSize = true;
            this.radioButtonQuestFinished.Location = new System.Drawing.Point(189, 49);
            this.radioButtonQuestFinished.Name = "radioButtonQuestFinished";
            this.radioButtonQuestFinished.Size = new System.Drawing.Size(95, 17);
            this.radioButtonQuestFinished.TabIndex = 56;
            this.radioButtonQuestFinished.Text = "Quest Finished";
            this.radioButtonQuestFinished.UseVisualStyleBackColor = true;
            this.radioButtonQuestFinished.CheckedChanged += new System.EventHandler(this.radioButtonQuestFinished_CheckedChanged);
            // 
            // panelDestTypes
            // 
            this.panelDestTypes.Controls.Add(this.radioButtonRezSite);
            this.panelDestTypes.Controls.Add(this.radioButtonBindPoint);
            this.panelDestTypes.Controls.Add(this.radioButtonCampsite);
            this.panelDestTypes.Controls.Add(this.radioButtonWPTag);
            this.panelDestTypes.Location = new System.Drawing.Point(121, 38);
            this.panelDestTypes.Name = "panelDestTypes";
            this.panelDestTypes.Size = new System.Drawing.Size(429, 29);
            this.panelDestTypes.TabIndex = 19;
            // 
            // radioButtonRezSite
            // 
            this.radioButtonRezSite.AutoSize = true;
            this.radioButtonRezSite.Location = new System.Drawing.Point(334, 3);
            this.radioButtonRezSite.Name = "radioButtonRezSite";
            this.radioButtonRezSite.Size = new System.Drawing.Size(65, 17);
            this.radioButtonRezSite.TabIndex = 12;
            this.radioButtonRezSite.Text = "Rez Site";
            this.radioButtonRezSite.UseVisualStyleBackColor = true;
            this.radioButtonRezSite.CheckedChanged += new System.EventHandler(this.radioButtonRezSite_CheckedChanged);
            // 
            // radioButtonBindPoint
            // 
            this.radioButtonBindPoint.AutoSize = true;
            this.radioButtonBindPoint.Location = new System.Drawing.Point(117, 3);
            this.radioButtonBindPoint.Name = "radioButtonBindPoint";
            this.radioButtonBindPoint.Size = new System.Drawing.Size(73, 17);
            this.radioButtonBindPoint.TabIndex = 8;
            this.radioButtonBindPoint.Text = "Bind Point";
            this.radioButtonBindPoint.UseVisualStyleBackColor = true;
            this.radioButtonBindPoint.CheckedChanged += new System.EventHandler(this.radioButtonBindPoint_CheckedChanged);
            // 
            // radioButtonCampsite
            // 
            this.radioButtonCampsite.AutoSize = true;
            this.radioButtonCampsite.Location = new System.Drawing.Point(225, 3);
            this.radioButtonCampsite.Name = "radioButtonCampsite";
            this.radioButtonCampsite.Size = new System.Drawing.Size(68, 17);
            this.radioButtonCampsite.TabIndex = 10;
            this.radioButtonCampsite.Text = "Campsite";
            this.radioButtonCampsite.UseVisualStyleBackColor = true;
            this.radioButtonCampsite.CheckedChanged += new System.EventHandler(this.radioButtonCampsite_CheckedChanged);
            // 
            // radioButtonWPTag
            // 
            this.radioButtonWPTag.AutoSize = true;
            this.radioButtonWPTag.Checked = true;
            this.radioButtonWPTag.Location = new System.Drawing.Point(3, 3);
            this.radioButtonWPTag.Name = "radioButtonWPTag";
            this.radioButtonWPTag.Size = new System.Drawing.Size(65, 17);
            this.radioButtonWPTag.TabIndex = 6;
            this.radioButtonWPTag.TabStop = true;
            this.radioButtonWPTag.Text = "WP Tag";
            this.radioButtonWPTag.UseVisualStyleBackColor = true;
            this.radioButtonWPTag.CheckedChanged += new System.EventHandler(this.radioButtonWPTag_CheckedChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(435, 254);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(72, 13);
            this.label6.TabIndex = 18;
            this.label6.Text = "Sound Effect:";
            // 
            // comboBoxSoundEffect
            // 
            this.comboBoxSoundEffect.FormattingEnabled = true;
            this.comboBoxSoundEffect.Location = new System.Drawing.Point(527, 251);
            this.comboBoxSoundEffect.Name = "comboBoxSoundEffect";
            this.comboBoxSoundEffect.Size = new System.Drawing.Size(209, 21);
            this.comboBoxSoundEffect.Sorted = true;
            this.comboBoxSoundEffect.TabIndex = 62;
            // 
            // labelSpecialDelayEffect
            // 
            this.labelSpecialDelayEffect.AutoSize = true;
            this.labelSpecialDelayEffect.Location = new System.Drawing.Point(12, 309);
            this.labelSpecialDelayEffect.Name = "labelSpecialDelayEffect";
            this.labelSpecialDelayEffect.Size = new System.Drawing.Size(106, 13);
            this.labelSpecialDelayEffect.TabIndex = 16;
            this.labelSpecialDelayEffect.Text = "Special Delay Effect:";
            // 
            // comboBoxSpecialDelayEffect
            // 
            this.comboBoxSpecialDelayEffect.FormattingEnabled = true;
            this.comboBoxSpecialDelayEffect.Location = new System.Drawing.Point(124, 306);
            this.comboBoxSpecialDelayEffect.Name = "comboBoxSpecialDelayEffect";
            this.comboBoxSpecialDelayEffect.Size = new System.Drawing.Size(305, 21);
            this.comboBoxSpecialDelayEffect.Sorted = true;
            this.comboBoxSpecialDelayEffect.TabIndex = 68;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 339);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(68, 13);
            this.label4.TabIndex = 14;
            this.label4.Text = "Destinations:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(18, 254);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 13);
            this.label3.TabIndex = 13;
            this.label3.Text = "Requirement Value:";
            // 
            // comboBoxMulti
            // 
            this.comboBoxMulti.FormattingEnabled = true;
            this.comboBoxMulti.Location = new System.Drawing.Point(124, 251);
            this.comboBoxMulti.Name = "comboBoxMulti";
            this.comboBoxMulti.Size = new System.Drawing.Size(305, 21);
            this.comboBoxMulti.Sorted = true;
            this.comboBoxMulti.TabIndex = 60;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(31, 183);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(87, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "PC Requirement:";
            // 
            // textBoxWPTag
            // 
            this.textBoxWPTag.Location = new System.Drawing.Point(124, 71);
            this.textBoxWPTag.Name = "textBoxWPTag";
            this.textBoxWPTag.Size = new System.Drawing.Size(246, 20);
            this.textBoxWPTag.TabIndex = 20;
            // 
            // labelWPType
            // 
            this.labelWPType.AutoSize = true;
            this.labelWPType.Location = new System.Drawing.Point(34, 74);
            this.labelWPType.Name = "labelWPType";
            this.labelWPType.Size = new System.Drawing.Size(84, 13);
            this.labelWPType.TabIndex = 3;
            this.labelWPType.Text = "WP Destination:";
            // 
            // buttonRemove
            // 
            this.buttonRemove.Location = new System.Drawing.Point(661, 401);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(75, 40);
            this.buttonRemove.TabIndex = 82;
            this.buttonRemove.Text = "Remove";
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(661, 355);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(75, 40);
            this.buttonAdd.TabIndex = 80;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // textBoxMaxPlayers
            // 
            this.textBoxMaxPlayers.Location = new System.Drawing.Point(555, 126);
            this.textBoxMaxPlayers.Name = "textBoxMaxPlayers";
            this.textBoxMaxPlayers.Size = new System.Drawing.Size(45, 20);
            this.textBoxMaxPlayers.TabIndex = 87;
            this.textBoxMaxPlayers.Visible = false;
            // 
            // labelMaxPlayers
            // 
            this.labelMaxPlayers.AutoSize = true;
            this.labelMaxPlayers.Location = new System.Drawing.Point(482, 129);
            this.labelMaxPlayers.Name = "labelMaxPlayers";
            this.labelMaxPlayers.Size = new System.Drawing.Size(67, 13);
            this.labelMaxPlayers.TabIndex = 88;
            this.labelMaxPlayers.Text = "Max Players:";
            this.labelMaxPlayers.Visible = false;
            // 
            // DestType
            // 
            this.DestType.HeaderText = "Type";
            this.DestType.Name = "DestType";
            // 
            // RequirementType
            // 
            this.RequirementType.HeaderText = "Require";
            this.RequirementType.Name = "RequirementType";
            // 
            // RequirementValue
            // 
            this.RequirementValue.HeaderText = "Value";
            this.RequirementValue.Name = "RequirementValue";
            // 
            // WPDestination
            // 
            this.WPDestination.HeaderText = "Destination";
            this.WPDestination.Name = "WPDestination";
            // 
            // Effect
            // 
            this.Effect.HeaderText = "Effect";
            this.Effect.Name = "Effect";
            this.Effect.Visible = false;
            // 
            // Delay
            // 
            this.Delay.HeaderText = "Delay";
            this.Delay.Name = "Delay";
            this.Delay.Visible = false;
            // 
            // Sound
            // 
            this.Sound.HeaderText = "Sound";
            this.Sound.Name = "Sound";
            this.Sound.Visible = false;
            // 
            // SpecialDelayEffect
            // 
            this.SpecialDelayEffect.HeaderText = "SpecialDelayEffect";
            this.SpecialDelayEffect.Name = "SpecialDelayEffect";
            this.SpecialDelayEffect.Visible = false;
            // 
            // TPParty
            // 
            this.TPParty.HeaderText = "TPParty";
            this.TPParty.Name = "TPParty";
            this.TPParty.Visible = false;
            // 
            // PortalID
            // 
            this.PortalID.HeaderText = "Server ID";
            this.PortalID.Name = "PortalID";
            // 
            // ServerIP
            // 
            this.ServerIP.HeaderText = "ServerIP";
            this.ServerIP.Name = "ServerIP";
            this.ServerIP.Visible = false;
            // 
            // ServerPort
            // 
            this.ServerPort.HeaderText = "ServerPort";
            this.ServerPort.Name = "ServerPort";
            this.ServerPort.Visible = false;
            // 
            // ServerPW
            // 
            this.ServerPW.HeaderText = "ServerPW";
            this.ServerPW.Name = "ServerPW";
            this.ServerPW.Visible = false;
            // 
            // Instances
            // 
            this.Instances.HeaderText = "Instances";
            this.Instances.Name = "Instances";
            this.Instances.Visible = false;
            // 
            // DelayAnimation
            // 
            this.DelayAnimation.HeaderText = "DelayAnimation";
            this.DelayAnimation.Name = "DelayAnimation";
            this.DelayAnimation.Visible = false;
            // 
            // SkillDC
            // 
            this.SkillDC.HeaderText = "SkillDC";
            this.SkillDC.Name = "SkillDC";
            this.SkillDC.Visible = false;
            // 
            // SkillShow
            // 
            this.SkillShow.HeaderText = "SkillShow";
            this.SkillShow.Name = "SkillShow";
            this.SkillShow.Visible = false;
            // 
            // Message
            // 
            this.Message.HeaderText = "Message";
            this.Message.Name = "Message";
            this.Message.Visible = false;
            // 
            // Option1
            // 
            this.Option1.HeaderText = "Option1";
            this.Option1.Name = "Option1";
            this.Option1.Visible = false;
            // 
            // MaxPlayers
            // 
            this.MaxPlayers.HeaderText = "MaxPlayers";
            this.MaxPlayers.Name = "MaxPlayers";
            this.MaxPlayers.Visible = false;
            // 
            // Teleport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(766, 648);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonFinish);
            this.Controls.Add(this.buttonCancel);
            this.Name = "Teleport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Teleport";
            this.Load += new System.EventHandler(this.Teleport_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewItems)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panelDestTypes.ResumeLayout(false);
            this.panelDestTypes.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Button buttonFinish;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comboBoxMulti;
        private System.Windows.Forms.RadioButton radioButtonQuestFinished;
        private System.Windows.Forms.RadioButton radioButtonQuestNotStarted;
        private System.Windows.Forms.RadioButton radioButtonQuestStarted;
        private System.Windows.Forms.RadioButton radioButtonMinLevel;
        private System.Windows.Forms.RadioButton radioButtonFeat;
        private System.Windows.Forms.RadioButton radioButtonItem;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxWPTag;
        private System.Windows.Forms.Label labelWPType;
        private System.Windows.Forms.Button buttonRemove;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panelDestTypes;
        private System.Windows.Forms.RadioButton radioButtonRezSite;
        private System.Windows.Forms.RadioButton radioButtonBindPoint;
        private System.Windows.Forms.RadioButton radioButtonCampsite;
        private System.Windows.Forms.RadioButton radioButtonWPTag;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox comboBoxSoundEffect;
        private System.Windows.Forms.Label labelSpecialDelayEffect;
        private System.Windows.Forms.ComboBox comboBoxSpecialDelayEffect;
        private System.Windows.Forms.MaskedTextBox textBoxDelay;
        private System.Windows.Forms.Label labelDelay;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox comboBoxTeleportEffect;
        private System.Windows.Forms.RadioButton radioButtonRace;
        private System.Windows.Forms.RadioButton radioButtonMaxLevel;
        private System.Windows.Forms.RadioButton radioButtonAlignment;
        private System.Windows.Forms.DataGridView dataGridViewItems;
        private System.Windows.Forms.CheckBox checkBoxPartyTP;
        private System.Windows.Forms.RadioButton radioButtonInstanceTP;
        private System.Windows.Forms.RadioButton radioButtonServerTP;
        private System.Windows.Forms.TextBox textBoxInstances;
        private System.Windows.Forms.Label labelInstances;
        private System.Windows.Forms.Label labelPW;
        private System.Windows.Forms.Label labelPort;
        private System.Windows.Forms.Label labelIP;
        private System.Windows.Forms.TextBox textBoxPW;
        private System.Windows.Forms.TextBox textBoxPort;
        private System.Windows.Forms.TextBox textBoxIP;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.RadioButton radioButtonStandard;
        private System.Windows.Forms.TextBox textBoxServerID;
        private System.Windows.Forms.Label labelServer;
        private System.Windows.Forms.Label labelDelayAnimation;
        private System.Windows.Forms.ComboBox comboBoxDelayAnimation;
        private System.Windows.Forms.MaskedTextBox textBoxCooldown;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox checkBoxShowSkill;
        private System.Windows.Forms.RadioButton radioButtonSkill;
        private System.Windows.Forms.MaskedTextBox textBoxSkillDC;
        private System.Windows.Forms.Label labelSkillDC;
        private System.Windows.Forms.TextBox textBoxMessage;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.RadioButton radioButtonSubRace;
        private System.Windows.Forms.CheckBox checkBoxOption1;
        private System.Windows.Forms.TextBox textBoxMaxPlayers;
        private System.Windows.Forms.Label labelMaxPlayers;
        private System.Windows.Forms.DataGridViewTextBoxColumn DestType;
        private System.Windows.Forms.DataGridViewTextBoxColumn RequirementType;
        private System.Windows.Forms.DataGridViewTextBoxColumn RequirementValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn WPDestination;
        private System.Windows.Forms.DataGridViewTextBoxColumn Effect;
        private System.Windows.Forms.DataGridViewTextBoxColumn Delay;
        private System.Windows.Forms.DataGridViewTextBoxColumn Sound;
        private System.Windows.Forms.DataGridViewTextBoxColumn SpecialDelayEffect;
        private System.Windows.Forms.DataGridViewTextBoxColumn TPParty;
        private System.Windows.Forms.DataGridViewTextBoxColumn PortalID;
        private System.Windows.Forms.DataGridViewTextBoxColumn ServerIP;
        private System.Windows.Forms.DataGridViewTextBoxColumn ServerPort;
        private System.Windows.Forms.DataGridViewTextBoxColumn ServerPW;
        private System.Windows.Forms.DataGridViewTextBoxColumn Instances;
        private System.Windows.Forms.DataGridViewTextBoxColumn DelayAnimation;
        private System.Windows.Forms.DataGridViewTextBoxColumn SkillDC;
        private System.Windows.Forms.DataGridViewTextBoxColumn SkillShow;
        private System.Windows.Forms.DataGridViewTextBoxColumn Message;
        private System.Windows.Forms.DataGridViewTextBoxColumn Option1;
        private System.Windows.Forms.DataGridViewTextBoxColumn MaxPlayers;
    }
}
