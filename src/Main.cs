/*
 * Settings window for a tray-style skill notifier: it shows stored options, collects edits and
 * hands them to a SkillNotify instance it creates with itself as owner. SkillNotify pushes data in
 * through LoadSettings, UpdateSkillInfo and UpdateCacheTime, while the buttons call back into it
 * to save, refresh, show skill info or exit. Every save path goes through SaveSettings, which
 * reads all ten values in the same order LoadSettings takes them. A user close only hides the
 * window; other close reasons save first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EveSkillNotify
{
    /// <summary>
    /// Code Behind for the Form
    /// </summary>
    public class Main : Form
    {
        /// <summary>
        /// Created in the constructor and used by the save, update, show-info and exit paths, so
        /// those handlers need the constructor to have finished.
        /// </summary>
        SkillNotify skNotify = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="showWindow">If True the form starts visible</param>
        public Main(bool showWindow, string workingDir)
        {
            // False keeps the window hidden, so the program can start in the background and be
            // opened later.
            this.Visible = showWindow;
            InitializeComponent();
            // Built after InitializeComponent, so any call it makes back into LoadSettings or
            // UpdateSkillInfo finds the controls already created.
            skNotify = new SkillNotify(this, workingDir);
        }

        /// <summary>
        /// Passes the Saved settings to the form for display
        /// </summary>
        /// <param name="EveUserID">EveUserID</param>
        /// <param name="EveApiKey">You Eve Limited Api Key</param>
        /// <param name="NotifyWhenNoSkill">Notifiy When the character is not training</param>
        /// <param name="NotifyWhenFinishedSkill">Notify When a skill finished</param>
        /// <param name="NotifyWhenUnder5Mins">Notify when there are 5 minutes or less left in current training</param>
        /// <param name="NotifyWhenUnder1Hour">Notify when there is 1 hour or less left in current training</param>
        /// <param name="CheckInterval">Time Interval to check character training info inteh interval must be 1 - 24</param>
        /// <param name="ShowStatusOnTrayClick">Shows the current training status when the tray Icon is double clicked</param>
        /// <param name="StartWithWindows">Application Will Automatically start when Windows is booted</param>
        /// <param name="ForceUpdateOnStart">Forces the aplication to update the skill info in the cache on startup</param>
        public void LoadSettings(string EveUserID, string EveApiKey, bool NotifyWhenNoSkill, bool NotifyWhenFinishedSkill, bool NotifyWhenUnder5Mins, bool NotifyWhenUnder1Hour, int CheckInterval, bool ShowStatusOnTrayClick, bool StartWithWindows, bool ForceUpdateOnStart)
        {
            chkNoSkillTrining.Checked = NotifyWhenNoSkill;
            chkFinishedTraining.Checked = NotifyWhenFinishedSkill;
            chk5minsleft.Checked = NotifyWhenUnder5Mins;
            chk1hourleft.Checked = NotifyWhenUnder1Hour;
            // NumericUpDown throws ArgumentOutOfRangeException for a Value outside Minimum and
            // Maximum (1 to 24 here), so an out-of-range saved interval is not written and the
            // control keeps its current value.
            if (CheckInterval >= numCheckInterval.Minimum && CheckInterval <= numCheckInterval.Maximum)
                numCheckInterval.Value = CheckInterval;
            else
                CheckInterval = 1;
            chkShowStateOnClick.Checked = ShowStatusOnTrayClick;
            chkStartWithWIn.Checked = StartWithWindows;
            chkUpdateOnStart.Checked = ForceUpdateOnStart;
            txtUserID.Text = EveUserID;
            txtApiKey.Text = EveApiKey;
        }

        /// <summary>
        /// Passes info back to SkillNotify to save
        /// </summary>
        private void SaveSettings()
        {
            // The arguments follow the same order as LoadSettings. The cast to int drops the
            // decimal type; the control's range of 1 to 24 keeps the value small.
            skNotify.SaveSettings(txtUserID.Text, txtApiKey.Text, chkNoSkillTrining.Checked, chkFinishedTraining.Checked, chk5minsleft.Checked, chk1hourleft.Checked, (int)numCheckInterval.Value, chkShowStateOnClick.Checked, chkStartWithWIn.Checked, chkUpdateOnStart.Checked);
        }

        public void UpdateCacheTime(DateTime cachedUntil)
        {
            // The format gives a 12-hour time with the culture's AM/PM mark, so 14:05 shows as
            // "2:05 PM" in an English culture.
            lblCachedUntil.Text = "Current Data Cached Until: " + cachedUntil.ToString("h:mm tt");
        }

        /// <summary>
        /// Updates the skill info currently displayed
        /// </summary>
        /// <param name="SkillInfo"></param>
        public void UpdateSkillInfo(string SkillInfo)
        {
            txtSkillInfo.Text = SkillInfo;
        }

        #region Events
        /// <summary>
        /// Intercepts the close event and instead hides the form
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling a user close keeps the form and its controls alive so it can be shown
            // again. Closes for other reasons, such as shutdown, save the current control values
            // first.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
            else
                SaveSettings();
        }

        /// <summary>
        /// Opens the explorer link to get Limitex API
        /// </summary>
        private void lnkGetKey_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Process.Start with a web address hands it to the shell, which opens it in the
            // default browser.
            System.Diagnostics.Process.Start("http://myeve.eve-online.com/api/default.asp");
        }

        /// <summary>
        /// Hides the window
        /// </summary>
        private void btnHide_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        /// <summary>
        /// Applies the API Settings
        /// </summary>
        private void btnSaveApi_Click(object sender, EventArgs e)
        {
            // Saves every setting on the form, not only the user ID and key, because SaveSettings
            // always sends the full set.
            SaveSettings();
            MessageBox.Show(this, "Api Key Saved", "Saved", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Applies the Setting
        /// </summary>
        private void btnSaveSettings_Click(object sender, EventArgs e)
        {
            SaveSettings();
            MessageBox.Show(this, "Settings Saved", "Saved", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Applies the setting and exits
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            // Settings are saved before Exit so the current values are stored before the program
            // shuts down.
            SaveSettings();
            skNotify.Exit();
        }

        /// <summary>
        /// Forces the application to refresh the current cached info
        /// </summary>
        private void btnUpdateNow_Click(object sender, EventArgs e)
        {
            string oldButtonText = btnUpdateNow.Text;
            // The text is changed and the form repainted before the update, because ForceUpdate
            // runs on the UI thread and the button would not redraw until the handler returned.
            btnUpdateNow.Text = "Updating...";
            this.Update();
            skNotify.ForceUpdate();
            // The saved text is put back only if ForceUpdate returns normally; an exception would
            // leave the button showing "Updating...".
            btnUpdateNow.Text = oldButtonText;
        }

        /// <summary>
        /// Opens a popup form with the current cached skill info in it
        /// </summary>
        private void btnShowSkillInfo_Click(object sender, EventArgs e)
        {
            skNotify.ShowSkillInfo();
        }
        #endregion

        #region WinForms Generated Code - No Modifications needed
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Components is null unless the designer added non-control components, so the check
            // avoids a null dereference.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            this.lblAppTitle = new System.Windows.Forms.Label();
            this.grpApi = new System.Windows.Forms.GroupBox();
            this.btnSaveApi = new System.Windows.Forms.Button();
            this.txtApiKey = new System.Windows.Forms.TextBox();
            this.txtUserID = new System.Windows.Forms.TextBox();
            this.lblApiKey = new System.Windows.Forms.Label();
            this.lblUserID = new System.Windows.Forms.Label();
            this.lnkGetKey = new System.Windows.Forms.LinkLabel();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnHide = new System.Windows.Forms.Button();
            this.grpNotifySettings = new System.Windows.Forms.GroupBox();
            this.chkShowStateOnClick = new System.Windows.Forms.CheckBox();
            this.lblHours = new System.Windows.Forms.Label();
            this.numCheckInterval = new System.Windows.Forms.NumericUpDown();
            this.lblCheckEvery = new System.Windows.Forms.Label();
            this.chk1hourleft = new System.Windows.Forms.CheckBox();
            this.chk5minsleft = new System.Windows.Forms.CheckBox();
            this.chkFinishedTraining = new System.Windows.Forms.CheckBox();
            this.lblNotify = new System.Windows.Forms.Label();
            this.chkNoSkillTrining = new System.Windows.Forms.CheckBox();
            this.grpStartupSettings = new System.Windows.Forms.GroupBox();
            this.chkUpdateOnStart = new System.Windows.Forms.CheckBox();
            this.chkStartWithWIn = new System.Windows.Forms.CheckBox();
            this.btnSaveSettings = new System.Windows.Forms.Button();
            this.btnUpdateNow = new System.Windows.Forms.Button();
            this.btnShowSkillInfo = new System.Windows.Forms.Button();
            this.lblCacheNotice = new System.Windows.Forms.Label();
            this.lblCachedUntil = new System.Windows.Forms.Label();
            this.grpCurrentInfo = new System.Windows.Forms.GroupBox();
            this.txtSkillInfo = new System.Windows.Forms.TextBox();
            this.grpApi.SuspendLayout();
            this.grpNotifySettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numCheckInterval)).BeginInit();
            this.grpStartupSettings.SuspendLayout();
            this.grpCurrentInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblAppTitle
            // 
            this.lblAppTitle.AutoSize = true;
            this.lblAppTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAppTitle.Location = new System.Drawing.Point(13, 13);
            this.lblAppTitle.Name = "lblAppTitle";
            this.lblAppTitle.Size = new System.Drawing.Size(148, 24);
            this.lblAppTitle.TabIndex = 0;
            this.lblAppTitle.Text = "Eve Skill Notify";
            // 
            // grpApi
            // 
            this.grpApi.Controls.Add(this.btnSaveApi);
            this.grpApi.Controls.Add(this.txtApiKey);
            this.grpApi.Controls.Add(this.txtUserID);
            this.grpApi.Controls.Add(this.lblApiKey);
            this.grpApi.Controls.Add(this.lblUserID);
            this.grpApi.Controls.Add(this.lnkGetKey);
            this.grpApi.Location = new System.Drawing.Point(13, 41);
            this.grpApi.Name = "grpApi";
            this.grpApi.Size = new System.Drawing.Size(302, 117);
            this.grpApi.TabIndex = 1;
            this.grpApi.TabStop = false;
            this.grpApi.Text = "Api Settongs";
            // 
            // btnSaveApi
            // 
            this.btnSaveApi.Location = new System.Drawing.Point(57, 88);
            this.btnSaveApi.Name = "btnSaveApi";
            this.btnSaveApi.Size = new System.Drawing.Size(75, 23);
            this.btnSaveApi.TabIndex = 5;
            this.btnSaveApi.Text = "Save";
            this.btnSaveApi.UseVisualStyleBackColor = true;
            this.btnSaveApi.Click += new System.EventHandler(this.btnSaveApi_Click);
            // 
            // txtApiKey
            // 
            this.txtApiKey.Location = new System.Drawing.Point(57, 64);
            this.txtApiKey.Name = "txtApiKey";
            this.txtApiKey.Size = new System.Drawing.Size(239, 20);
            this.txtApiKey.TabIndex = 4;
            // 
            // txtUserID
            // 
            this.txtUserID.Location = new System.Drawing.Point(57, 37);
            this.txtUserID.Name = "txtUserID";
            this.txtUserID.Size = new System.Drawing.Size(239, 20);
            this.txtUserID.TabIndex = 3;
            // 
            // lblApiKey
            // 
            this.lblApiKey.AutoSize = true;
            this.lblApiKey.Location = new System.Drawing.Point(8, 67);
            this.lblApiKey.Name = "lblApiKey";
            this.lblApiKey.Size = new System.Drawing.Size(43, 13);
            this.lblApiKey.TabIndex = 2;
            this.lblApiKey.Text = "Api Key";
            // 
            // lblUserID
            // 
            this.lblUserID.AutoSize = true;
            this.lblUserID.Location = new System.Drawing.Point(8, 40);
            this.lblUserID.Name = "lblUserID";
            this.lblUserID.Size = new System.Drawing.Size(43, 13);
            this.lblUserID.TabIndex = 1;
            this.lblUserID.Text = "User ID";
            // 
            // lnkGetKey
            // 
            this.lnkGetKey.AutoSize = true;
            this.lnkGetKey.Location = new System.Drawing.Point(7, 20);
            this.lnkGetKey.Name = "lnkGetKey";
            this.lnkGetKey.Size = new System.Drawing.Size(237, 13);
            this.lnkGetKey.TabIndex = 0;
            this.lnkGetKey.TabStop = true;
            this.lnkGetKey.Text = "Get Your Api Key Here (Only limited key required)";
            this.lnkGetKey.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkGetKey_LinkClicked);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(257, 13);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(51, 23);
            this.btnExit.TabIndex = 2;
            this.btnExit.Text = "Exit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnHide
            // 
            this.btnHide.Location = new System.Drawing.Point(200, 13);
            this.btnHide.Name = "btnHide";
            this.btnHide.Size = new System.Drawing.Size(51, 23);
            this.btnHide.TabIndex = 6;
            this.btnHide.Text = "Hide";
            this.btnHide.UseVisualStyleBackColor = true;
            this.btnHide.Click += new System.EventHandler(this.btnHide_Click);
            // 
            // grpNotifySettings
            // 
            this.grpNotifySettings.Controls.Add(this.chkShowStateOnClick);
            this.grpNotifySettings.Controls.Add(this.lblHours);
            this.grpNotifySettings.Controls.Add(this.numCheckInterval);
            this.grpNotifySettings.Controls.Add(this.lblCheckEvery);
            this.grpNotifySettings.Controls.Add(this.chk1hourleft);
            this.grpNotifySettings.Controls.Add(this.chk5minsleft);
            this.grpNotifySettings.Controls.Add(this.chkFinishedTraining);
            this.grpNotifySettings.Controls.Add(this.lblNotify);
            this.grpNotifySettings.Controls.Add(this.chkNoSkillTrining);
            this.grpNotifySettings.Location = new System.Drawing.Point(13, 165);
            this.grpNotifySettings.Name = "grpNotifySettings";
            this.grpNotifySettings.Size = new System.Drawing.Size(302, 137);
            this.grpNotifySettings.TabIndex = 7;
            this.grpNotifySettings.TabStop = false;
            this.grpNotifySettings.Text = "Notify Settings";
            // 
            // chkShowStateOnClick
            // 
            this.chkShowStateOnClick.AutoSize = true;
            this.chkShowStateOnClick.Location = new System.Drawing.Point(10, 111);
            this.chkShowStateOnClick.Name = "chkShowStateOnClick";
            this.chkShowStateOnClick.Size = new System.Drawing.Size(253, 17);
            this.chkShowStateOnClick.TabIndex = 8;
            this.chkShowStateOnClick.Text = "Show Training Status on Tray Icon Double Click";
            this.chkShowStateOnClick.UseVisualStyleBackColor = true;
            // 
            // lblHours
            // 
            this.lblHours.AutoSize = true;
            this.lblHours.Location = new System.Drawing.Point(138, 86);
            this.lblHours.Name = "lblHours";
            this.lblHours.Size = new System.Drawing.Size(35, 13);
            this.lblHours.TabIndex = 7;
            this.lblHours.Text = "Hours";
            // 
            // numCheckInterval
            // 
            this.numCheckInterval.Location = new System.Drawing.Point(79, 84);
            this.numCheckInterval.Maximum = new decimal(new int[] {
            24,
            0,
            0,
            0});
            this.numCheckInterval.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numCheckInterval.Name = "numCheckInterval";
            this.numCheckInterval.Size = new System.Drawing.Size(53, 20);
            this.numCheckInterval.TabIndex = 6;
            this.numCheckInterval.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // lblCheckEvery
            // 
            this.lblCheckEvery.AutoSize = true;
            this.lblCheckEvery.Location = new System.Drawing.Point(5, 86);
            this.lblCheckEvery.Name = "lblCheckEvery";
            this.lblCheckEvery.Size = new System.Drawing.Size(68, 13);
            this.lblCheckEvery.TabIndex = 5;
            this.lblCheckEvery.Text = "Check Every";
            // 
            // chk1hourleft
            // 
            this.chk1hourleft.AutoSize = true;
            this.chk1hourleft.Location = new System.Drawing.Point(141, 60);
            this.chk1hourleft.Name = "chk1hourleft";
            this.chk1hourleft.Size = new System.Drawing.Size(105, 17);
            this.chk1hourleft.TabIndex = 4;
            this.chk1hourleft.Text = "Under 1 hour left";
            this.chk1hourleft.UseVisualStyleBackColor = true;
            // 
            // chk5minsleft
            // 
            this.chk5minsleft.AutoSize = true;
            this.chk5minsleft.Location = new System.Drawing.Point(11, 60);
            this.chk5minsleft.Name = "chk5minsleft";
            this.chk5minsleft.Size = new System.Drawing.Size(110, 17);
            this.chk5minsleft.TabIndex = 3;
            this.chk5minsleft.Text = "Under 5 Mins Left";
            this.chk5minsleft.UseVisualStyleBackColor = true;
            // 
            // chkFinishedTraining
            // 
            this.chkFinishedTraining.AutoSize = true;
            this.chkFinishedTraining.Location = new System.Drawing.Point(141, 36);
            this.chkFinishedTraining.Name = "chkFinishedTraining";
            this.chkFinishedTraining.Size = new System.Drawing.Size(128, 17);
            this.chkFinishedTraining.TabIndex = 2;
            this.chkFinishedTraining.Text = "Finished Skill Training";
            this.chkFinishedTraining.UseVisualStyleBackColor = true;
            // 
            // lblNotify
            // 
            this.lblNotify.AutoSize = true;
            this.lblNotify.Location = new System.Drawing.Point(1, 20);
            this.lblNotify.Name = "lblNotify";
            this.lblNotify.Size = new System.Drawing.Size(77, 13);
            this.lblNotify.TabIndex = 1;
            this.lblNotify.Text = "Notify If/When";
            // 
            // chkNoSkillTrining
            // 
            this.chkNoSkillTrining.AutoSize = true;
            this.chkNoSkillTrining.Location = new System.Drawing.Point(11, 36);
            this.chkNoSkillTrining.Name = "chkNoSkillTrining";
            this.chkNoSkillTrining.Size = new System.Drawing.Size(103, 17);
            this.chkNoSkillTrining.TabIndex = 0;
            this.chkNoSkillTrining.Text = "No Skill Training";
            this.chkNoSkillTrining.UseVisualStyleBackColor = true;
            // 
            // grpStartupSettings
            // 
            this.grpStartupSettings.Controls.Add(this.chkUpdateOnStart);
            this.grpStartupSettings.Controls.Add(this.chkStartWithWIn);
            this.grpStartupSettings.Location = new System.Drawing.Point(13, 309);
            this.grpStartupSettings.Name = "grpStartupSettings";
            this.grpStartupSettings.Size = new System.Drawing.Size(302, 71);
            this.grpStartupSettings.TabIndex = 8;
            this.grpStartupSettings.TabStop = false;
            this.grpStartupSettings.Text = "Startup Settings";
            // 
            // chkUpdateOnStart
            // 
            this.chkUpdateOnStart.AutoSize = true;
            this.chkUpdateOnStart.Location = new System.Drawing.Point(11, 43);
            this.chkUpdateOnStart.Name = "chkUpdateOnStart";
            this.chkUpdateOnStart.Size = new System.Drawing.Size(168, 17);
            this.chkUpdateOnStart.TabIndex = 1;
            this.chkUpdateOnStart.Text = "Force update on program start";
            this.chkUpdateOnStart.UseVisualStyleBackColor = true;
            // 
            // chkStartWithWIn
            // 
            this.chkStartWithWIn.AutoSize = true;
            this.chkStartWithWIn.Location = new System.Drawing.Point(11, 19);
            this.chkStartWithWIn.Name = "chkStartWithWIn";
            this.chkStartWithWIn.Size = new System.Drawing.Size(117, 17);
            this.chkStartWithWIn.TabIndex = 0;
            this.chkStartWithWIn.Text = "Start with Windows";
            this.chkStartWithWIn.UseVisualStyleBackColor = true;
            // 
            // btnSaveSettings
            // 
            this.btnSaveSettings.Location = new System.Drawing.Point(13, 461);
            this.btnSaveSettings.Name = "btnSaveSettings";
            this.btnSaveSettings.Size = new System.Drawing.Size(101, 23);
            this.btnSaveSettings.TabIndex = 9;
            this.btnSaveSettings.Text = "Save Settings";
            this.btnSaveSettings.UseVisualStyleBackColor = true;
            this.btnSaveSettings.Click += new System.EventHandler(this.btnSaveSettings_Click);
            // 
            // btnUpdateNow
            // 
            this.btnUpdateNow.Location = new System.Drawing.Point(120, 461);
            this.btnUpdateNow.Name = "btnUpdateNow";
            this.btnUpdateNow.Size = new System.Drawing.Size(88, 23);
            this.btnUpdateNow.TabIndex = 10;
            this.btnUpdateNow.Text = "Update Now";
            this.btnUpdateNow.UseVisualStyleBackColor = true;
            this.btnUpdateNow.Click += new System.EventHandler(this.btnUpdateNow_Click);
            // 
            // btnShowSkillInfo
            // 
            this.btnShowSkillInfo.Location = new System.Drawing.Point(214, 461);
            this.btnShowSkillInfo.Name = "btnShowSkillInfo";
            this.btnShowSkillInfo.Size = new System.Drawing.Size(101, 23);
            this.btnShowSkillInfo.TabIndex = 11;
            this.btnShowSkillInfo.Text = "Show Skill Info";
            this.btnShowSkillInfo.UseVisualStyleBackColor = true;
            this.btnShowSkillInfo.Click += new System.EventHandler(this.btnShowSkillInfo_Click);
            // 
            // lblCacheNotice
            // 
            this.lblCacheNotice.AutoSize = true;
            this.lblCacheNotice.Location = new System.Drawing.Point(13, 491);
            this.lblCacheNotice.Name = "lblCacheNotice";
            this.lblCacheNotice.Size = new System.Drawing.Size(285, 13);
            this.lblCacheNotice.TabIndex = 12;
            this.lblCacheNotice.Text = "Note: Training information is cached server side for 10 mins";
            // 
            // lblCachedUntil
            // 
            this.lblCachedUntil.AutoSize = true;
            this.lblCachedUntil.Location = new System.Drawing.Point(13, 506);
            this.lblCachedUntil.Name = "lblCachedUntil";
            this.lblCachedUntil.Size = new System.Drawing.Size(134, 13);
            this.lblCachedUntil.TabIndex = 13;
            this.lblCachedUntil.Text = "Current Data Cached Until:";
            // 
            // grpCurrentInfo
            // 
            this.grpCurrentInfo.Controls.Add(this.txtSkillInfo);
            this.grpCurrentInfo.Location = new System.Drawing.Point(15, 387);
            this.grpCurrentInfo.Name = "grpCurrentInfo";
            this.grpCurrentInfo.Size = new System.Drawing.Size(299, 68);
            this.grpCurrentInfo.TabIndex = 14;
            this.grpCurrentInfo.TabStop = false;
            this.grpCurrentInfo.Text = "Current Training Info";
            // 
            // txtSkillInfo
            // 
            this.txtSkillInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtSkillInfo.Location = new System.Drawing.Point(6, 19);
            this.txtSkillInfo.Multiline = true;
            this.txtSkillInfo.Name = "txtSkillInfo";
            this.txtSkillInfo.ReadOnly = true;
            this.txtSkillInfo.Size = new System.Drawing.Size(287, 43);
            this.txtSkillInfo.TabIndex = 0;
            this.txtSkillInfo.Text = "Unknown";
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(327, 533);
            this.Controls.Add(this.grpCurrentInfo);
            this.Controls.Add(this.lblCachedUntil);
            this.Controls.Add(this.lblCacheNotice);
            this.Controls.Add(this.btnShowSkillInfo);
            this.Controls.Add(this.btnUpdateNow);
            this.Controls.Add(this.btnSaveSettings);
            this.Controls.Add(this.grpStartupSettings);
            this.Controls.Add(this.grpNotifySettings);
            this.Controls.Add(this.btnHide);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.grpApi);
            this.Controls.Add(this.lblAppTitle);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Main";
            this.Text = "Eve Skill Notify - Settings";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.grpApi.ResumeLayout(false);
            this.grpApi.PerformLayout();
            this.grpNotifySettings.ResumeLayout(false);
            this.grpNotifySettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numCheckInterval)).EndInit();
            this.grpStartupSettings.ResumeLayout(false);
            this.grpStartupSettings.PerformLayout();
            this.grpCurrentInfo.ResumeLayout(false);
            this.grpCurrentInfo.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Label lblAppTitle;
        private GroupBox grpApi;
        private LinkLabel lnkGetKey;
        private Label lblUserID;
        private TextBox txtUserID;
        private Label lblApiKey;
        private Button btnSaveApi;
        private TextBox txtApiKey;
        private Button btnExit;
        private Button btnHide;
        private GroupBox grpNotifySettings;
        private CheckBox chkFinishedTraining;
        private Label lblNotify;
        private CheckBox chkNoSkillTrining;
        private Label lblHours;
        private NumericUpDown numCheckInterval;
        private Label lblCheckEvery;
        private CheckBox chk1hourleft;
        private CheckBox chk5minsleft;
        private CheckBox chkShowStateOnClick;
        private GroupBox grpStartupSettings;
        private CheckBox chkUpdateOnStart;
        private CheckBox chkStartWithWIn;
        private Button btnSaveSettings;
        private Button btnUpdateNow;
        private Button btnShowSkillInfo;
        private Label lblCacheNotice;
        private Label lblCachedUntil;
        private GroupBox grpCurrentInfo;
        private TextBox txtSkillInfo;
        /// <summary>
        /// Holds designer components for disposal; stays null when none are created.
        /// </summary>
        private System.ComponentModel.IContainer components = null; 
        
        #endregion
    }
}
