/*
 * Runs the tray-icon front end. The constructor reads settings.ini and eveskills.txt from the
 * working directory, builds the tray menu and starts a one-second timer, optionally loading data
 * right away. Each tick may reload through ReloadChars, which asks EveApi for characters and skill
 * training, and then rebuilds the tooltip and main form text from EveApi.TrainingStatus.
 * ReloadChars clears the alert flags (finished, under five minutes, under one hour) when the
 * trained skill or level changes, so each alert fires once per skill level. After a failed load,
 * WaitForRecheck and SecondsUntilCheck drive a retry about every twenty seconds, with a single
 * error popup until a load succeeds.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
namespace EveSkillNotify
{
	public class SkillNotify
	{
		// class used for accessing eve api
		private EveApi api;
		// Settings storage
		// - contains user-id/api key etc
		private Settings EveSettings;
		// - contains a hash of skill ids and skill names
		private Settings SkillTypeIDs;

		// Tray icon
		private NotifyIcon trayicon = new NotifyIcon();
		// Timer that starts notifies etc
		private Timer notifyTimer = new Timer();
		// Character UserID
		private string EveUserID = "";
		// Character APIKey
		private string EveApiKey = "";
		// should we notify when no skill in training
		private bool NotifyWhenNoSkill = false;
		// should we notify when a skill is finished
		private bool NotifyWhenFinishedSkill = false;
		// should we notify when a skill finishes under 5 minutes
		private bool NotifyWhenUnder5Mins = false;
		// should we notify when a skill finishes under 1 hour
		// and not notified at 5 minutes
		private bool NotifyWhenUnder1Hour = false;
		// have we notified that we cannot update data
		private bool NotifiedUpdateError = false;
		// check interval (hours)
		private int CheckInterval = 1;
		// should we show the status when we click on the tray icon
		private bool ShowStatusOnTrayClick = false;
		// start with windows
		private bool StartWithWindows = false;
		// update when started (and after failure)
		private bool ForceUpdateOnStart = false;
		// have we loaded every characters skill training status
		private bool CharsLoaded = false;

		// time since we last loaded values
		private DateTime LastCheck = DateTime.Now;
		// have we notified the skill finish is under 1 hour
		private bool Notified1HourWarning = false;
		// have we notified the skill finish is under 5 minutes
		private bool Notified5minWarning = false;
		// time of last no skill notification
		private DateTime LastNoSkillNotify = DateTime.MinValue;
		// have we notified that training is complete
		private bool NotifiedSkillFinished = false;
		// current skill
		private int CurrentSkill = 0;
		// level the current skill trains to
		private int CurrentSkillLevel = 0;
		// working directory
		private string WorkingDir = "";
		// form used to view status / change settings
		private Main mainForm = null;
		// time until we recheck our skills after a failure to connect
		private int SecondsUntilCheck = 0;
		// should we wait instead of reconnecting instantly after failure
		private bool WaitForRecheck = false;

		/// <summary>
		/// Load skill info / create tray icon etc
		/// </summary>
		/// <param name="inMainForm"></param>
		/// <param name="inWorkingDir"></param>
		public SkillNotify(Main inMainForm, string inWorkingDir)
		{
			// A working directory that does not exist falls back to the process's current
			// directory, so the settings files are looked up in an existing folder.
			WorkingDir = inWorkingDir;
			if (!System.IO.Directory.Exists(WorkingDir))
				WorkingDir = System.Environment.CurrentDirectory;
			SkillTypeIDs = new Settings(System.IO.Path.Combine(WorkingDir, "eveskills.txt"));
			EveSettings = new Settings(System.IO.Path.Combine(WorkingDir, "settings.ini"));
			// The API gets the same skill-name lookup loaded here, so skill names resolve from
			// eveskills.txt.
			api = new EveApi(SkillTypeIDs);

			// Without a supplied form one is created here, because LoadSettings and the timer
			// write into mainForm without checking it for null.
			if (inMainForm == null)
				mainForm = new Main(false, "");
			else
				mainForm = inMainForm;

			// tray icon

			trayicon.Text = "Eve Skill Notify";
			// Icons are read from resources embedded under this type's namespace; ShowBusyIcon and
			// ShowIdleIcon swap them the same way.
			trayicon.Icon = new System.Drawing.Icon(this.GetType(), "trayicon.ico");
			ContextMenu contextmenu = new ContextMenu();
			contextmenu.MenuItems.Add("About", new System.EventHandler(about_Click));
			contextmenu.MenuItems.Add("Settings", new System.EventHandler(Settings_Click));
			contextmenu.MenuItems.Add("Force Reload", new System.EventHandler(ForceReload_Click));
			contextmenu.MenuItems.Add("Show Skill Info", new System.EventHandler(ShowInfo_Click));
			contextmenu.MenuItems.Add("Exit", new System.EventHandler(Exit_Click));
			trayicon.ContextMenu = contextmenu;
			// A double-click shows status only when ShowStatusOnTrayClick is set.
			trayicon.DoubleClick += new System.EventHandler(this.trayicon_DoubleClick);
			trayicon.Visible = true;

			// notify timer
			notifyTimer.Interval = 1000; // every second = 1000ms
			notifyTimer.Tick += notifyTimer_Tick;
			notifyTimer.Enabled = true;

			// Settings must load before the start-up update, since ReloadChars refuses to run
			// without the user ID and key they provide.
			LoadSettings();

			// update option
			if (ForceUpdateOnStart)
			{
				// Errors are not shown as message boxes here. A failure instead shows one popup
				// and arms the twenty-second retry that notifyTimer_Tick runs.
				bool chars = ReloadChars(false);

				if (!chars)
				{
					if (!NotifiedUpdateError)
					{
						NotifyWindow notify = new NotifyWindow();
						notify.Text = "Cound Not Get Skill Information (" + api.ErrorText + ")";
						notify.Title = "Retrieval Error";
						notify.WaitTime = 10000;
						notify.Notify();
						WaitForRecheck = true;
						SecondsUntilCheck = 20;
						NotifiedUpdateError = true;
					}
				}
				else
				{
					WaitForRecheck = false;
					SecondsUntilCheck = 0;
					NotifiedUpdateError = false;
				}
			}
		}
		/// <summary>
		/// Load setting from eve settings hash
		/// </summary>
		private void LoadSettings()
		{
			// Each value goes through a converter, so any text other than "true" reads as false
			// and a non-numeric CheckInterval reads as 0.
			EveUserID = EveSettings.Get("UserID");
			EveApiKey = EveSettings.Get("ApiKey");

			NotifyWhenNoSkill = ConvertToBool(EveSettings.Get("NotifyWhenNoSkill"));
			NotifyWhenFinishedSkill = ConvertToBool(EveSettings.Get("NotifyWhenFinishedSkill"));
			NotifyWhenUnder5Mins = ConvertToBool(EveSettings.Get("NotifyWhenUnder5Mins"));
			NotifyWhenUnder1Hour = ConvertToBool(EveSettings.Get("NotifyWhenUnder1Hour"));

			CheckInterval = ConvertToInt(EveSettings.Get("CheckInterval"));

			ShowStatusOnTrayClick = ConvertToBool(EveSettings.Get("ShowStatusOnTrayClick"));
			StartWithWindows = ConvertToBool(EveSettings.Get("StartWithWindows"));
			ForceUpdateOnStart = ConvertToBool(EveSettings.Get("ForceUpdateOnStart"));

			// The API receives the key and server before any request. The form receives the same
			// values so its controls match the stored settings.
			api.SetKey(EveUserID, EveApiKey);
			api.SetApiUrl(EveSettings.Get("ApiUrl"));

			mainForm.LoadSettings(EveUserID, EveApiKey, NotifyWhenNoSkill, NotifyWhenFinishedSkill, NotifyWhenUnder5Mins, NotifyWhenUnder1Hour,
				CheckInterval, ShowStatusOnTrayClick, StartWithWindows, ForceUpdateOnStart);
		}

		/// <summary>
		/// Save settings from parameters
		/// </summary>
		/// <param name="inEveUserID"></param>
		/// <param name="inEveApiKey"></param>
		/// <param name="inNotifyWhenNoSkill"></param>
		/// <param name="inNotifyWhenFinishedSkill"></param>
		/// <param name="inNotifyWhenUnder5Mins"></param>
		/// <param name="inNotifyWhenUnder1Hour"></param>
		/// <param name="inCheckInterval"></param>
		/// <param name="inShowStatusOnTrayClick"></param>
		/// <param name="inStartWithWindows"></param>
		/// <param name="inForceUpdateOnStart"></param>
		public void SaveSettings(string inEveUserID, string inEveApiKey, bool inNotifyWhenNoSkill, bool inNotifyWhenFinishedSkill,
			bool inNotifyWhenUnder5Mins, bool inNotifyWhenUnder1Hour, int inCheckInterval, bool inShowStatusOnTrayClick,
			bool inStartWithWindows, bool inForceUpdateOnStart)
		{
			// characters of another account are loaded on the next update
			if (inEveUserID != EveUserID || inEveApiKey != EveApiKey)
			{
				// Clearing the list matters because LoadCharacters appends. ReloadChars fetches
				// characters again whenever CharsLoaded is false.
				CharsLoaded = false;
				api.characters.Clear();
			}
			EveUserID = inEveUserID;
			EveApiKey = inEveApiKey;
			NotifyWhenNoSkill = inNotifyWhenNoSkill;
			NotifyWhenFinishedSkill = inNotifyWhenFinishedSkill;
			NotifyWhenUnder5Mins = inNotifyWhenUnder5Mins;
			NotifyWhenUnder1Hour = inNotifyWhenUnder1Hour;
			CheckInterval = inCheckInterval;
			ShowStatusOnTrayClick = inShowStatusOnTrayClick;
			StartWithWindows = inStartWithWindows;
			ForceUpdateOnStart = inForceUpdateOnStart;

			EveSettings.Set("UserID", EveUserID);
			EveSettings.Set("ApiKey", EveApiKey);
			EveSettings.Set("NotifyWhenNoSkill", ConvertToString(NotifyWhenNoSkill));
			EveSettings.Set("NotifyWhenFinishedSkill", ConvertToString(NotifyWhenFinishedSkill));
			EveSettings.Set("NotifyWhenUnder5Mins", ConvertToString(NotifyWhenUnder5Mins));
			EveSettings.Set("NotifyWhenUnder1Hour", ConvertToString(NotifyWhenUnder1Hour));
			EveSettings.Set("NotifyWhenUnder1Hour", ConvertToString(NotifyWhenUnder1Hour));
			EveSettings.Set("CheckInterval", CheckInterval.ToString());
			EveSettings.Set("ShowStatusOnTrayClick", ConvertToString(ShowStatusOnTrayClick));
			EveSettings.Set("StartWithWindows", ConvertToString(StartWithWindows));
			EveSettings.Set("ForceUpdateOnStart", ConvertToString(ForceUpdateOnStart));

			// Settings are persisted first; then the Run registry entry is synced to
			// StartWithWindows and the API gets the new key.
			EveSettings.Save();
			StartupWithWindows(StartWithWindows);
			api.SetKey(EveUserID, EveApiKey);
		}

		/// <summary>
		/// Returns 0 for null, empty or non-numeric text, because TryParse leaves 0 in its output
		/// on failure.
		/// </summary>
		private int ConvertToInt(string value)
		{
			int val = 0;
			Int32.TryParse(value, out val);
			return val;
		}

		/// <summary>
		/// Only the exact lowercase text "true" is true, matching what ConvertToString writes;
		/// "True" or any other text reads as false.
		/// </summary>
		private bool ConvertToBool(string value)
		{
			if (value == "true")
				return true;
			else if (value == "false")
				return false;
			return false;
		}
		private string ConvertToString(bool value)
		{
			if (value)
				return "true";
			else
				return "false";
		}

		/// <summary>
		/// Retrieve character information from the server
		/// </summary>
		/// <param name="showErrors"></param>
		/// <returns></returns>
		private bool ReloadChars(bool showErrors)
		{

			// Without both credentials no request is made. showErrors is true only for the
			// user-triggered ForceUpdate, so timer and start-up failures show no message box.
			if (EveApiKey == "" || EveUserID == "")
			{
				if (showErrors)
					MessageBox.Show("Api key/User ID not set", "Cannot Update", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			// The busy icon stays up during the blocking requests, and every return after this
			// point restores the idle icon.
			ShowBusyIcon();
			bool success = false;
			// Characters are fetched on the first load, after SaveSettings has changed the
			// account, or when the list is empty; later reloads only refresh skills.
			if (!CharsLoaded || api.characters.Count == 0)
			{
				success = api.LoadCharacters();
				if (!success)
				{
					if (showErrors)
						MessageBox.Show(api.ErrorText, "Error Occured", MessageBoxButtons.OK, MessageBoxIcon.Error);
					ShowIdleIcon();
					return false;
				}
				CharsLoaded = true;
			}
			if (CharsLoaded)
			{
				success = api.LoadSkills();
				if (!success)
				{
					if (showErrors)
						MessageBox.Show(api.ErrorText, "Error Occured", MessageBoxButtons.OK, MessageBoxIcon.Error);
					ShowIdleIcon();
					return false;
				}

			}
			// LastCheck moves only on success, and the timer's interval test compares against it.
			LastCheck = DateTime.Now;
			EveApi.characterStatus CharStatus = api.TrainingStatus();
			// A change of skill or target level clears all alert flags so the new level gets its
			// own warnings. For example, the same skill going from level 3 to 4 re-arms them,
			// while a reload with no training character leaves them as they were.
			if (CharStatus != null && CharStatus.IsTraining && (CharStatus.SkillID != CurrentSkill || CharStatus.TrainingToLevel != CurrentSkillLevel))
			{
				Notified1HourWarning = false;
				Notified5minWarning = false;
				LastNoSkillNotify = DateTime.MinValue;
				NotifiedSkillFinished = false;
				CurrentSkill = CharStatus.SkillID;
				CurrentSkillLevel = CharStatus.TrainingToLevel;
			}

			// Forwarded only when the last response carried a parsable cachedUntil.
			if (api.CachedUntil != DateTime.MinValue)
				mainForm.UpdateCacheTime(api.CachedUntil);

			ShowIdleIcon();
			return true;
		}

		void Settings_Click(object sender, EventArgs e)
		{
			mainForm.Show();
		}

		void about_Click(object sender, EventArgs e)
		{
			AboutBox box = new AboutBox();
			box.ShowDialog();
		}


		void ForceReload_Click(object sender, EventArgs e)
		{
			ForceUpdate();
		}

		void ShowInfo_Click(object sender, EventArgs e)
		{
			ShowSkillInfo();
		}

		private void trayicon_DoubleClick(object sender, EventArgs e)
		{
			if (ShowStatusOnTrayClick)
				ShowSkillInfo();
		}

		void Exit_Click(object sender, EventArgs e)
		{
			Exit();
		}
		/// <summary>
		/// Settings are saved and the tray icon disposed before exiting, so the icon is removed
		/// from the notification area.
		/// </summary>
		public void Exit()
		{
			EveSettings.Save();
			trayicon.Dispose();
			System.Windows.Forms.Application.Exit();
		}

		/// <summary>
		/// Timer that is called to check if we should notify the customer of anything
		/// and update tooltip etc
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void notifyTimer_Tick(object sender, EventArgs e)
		{
			// Retry countdown after a failed load: it drops by one each tick and reloads when it
			// reaches zero. A further failure resets it to 20.
			if (WaitForRecheck)
			{
				if (SecondsUntilCheck <= 0)
				{
					bool success = ReloadChars(false);
					if (success)
					{
						WaitForRecheck = false;
						NotifiedUpdateError = false;
					}
					else
						SecondsUntilCheck = 20;
				}
				// This runs even right after a reset, so 20 becomes 19 in the same tick and the
				// next attempt comes about twenty ticks later.
				SecondsUntilCheck--;
			}
			// True once more than CheckInterval hours have passed since LastCheck; e.g. with 1
			// hour and LastCheck at 10:00, the first tick after 11:00 reloads. It is skipped while
			// a retry countdown is running.
			if (System.DateTime.Now.Subtract(new TimeSpan(CheckInterval, 0, 0)).CompareTo(LastCheck) > 0 && !WaitForRecheck)
			{
				// check interval in hours
				bool chars = ReloadChars(false);
				if (!chars)
				{
					// Only the first failure in a run shows a popup; NotifiedUpdateError stays set
					// until a load succeeds in either branch.
					if (!NotifiedUpdateError)
					{
						NotifyWindow notify = new NotifyWindow();
						notify.Text = "Cound not update Skill Information (" + api.ErrorText + ")";
						notify.Title = "Update Error";
						notify.WaitTime = 10000;
						notify.Notify();
						WaitForRecheck = true;
						SecondsUntilCheck = 20;
						NotifiedUpdateError = true;
					}
				}
				else
				{
					WaitForRecheck = false;
					SecondsUntilCheck = 0;
					NotifiedUpdateError = false;
				}
			}
			// Fetched on every tick, so the ETA shown below counts down by the second between
			// server reloads.
			EveApi.characterStatus CharStatus = api.TrainingStatus();
			trayicon.Text = "Eve Skill Notifier";
			if (CharStatus == null)
				trayicon.Text += " - No Skill Info";
			else
			{
				trayicon.Text += " - Skill ETA : ";
				// A negative ETA means the end time has already passed.
				if (CharStatus.SkillCompletionETA.TotalSeconds < 0)
					trayicon.Text += "Training Complete";
				else
				{
					// Zero parts are left out; e.g. 1 day, 0 hours, 5 minutes and 0 seconds gives
					// "1d 5m ".
					string strText = "";
					if (CharStatus.SkillCompletionETA.Days > 0)
						strText += CharStatus.SkillCompletionETA.Days.ToString() + "d ";
					if (CharStatus.SkillCompletionETA.Hours > 0)
						strText += CharStatus.SkillCompletionETA.Hours.ToString() + "h ";
					if (CharStatus.SkillCompletionETA.Minutes > 0)
						strText += CharStatus.SkillCompletionETA.Minutes.ToString() + "m ";
					if (CharStatus.SkillCompletionETA.Seconds > 0)
						strText += CharStatus.SkillCompletionETA.Seconds.ToString() + "s";
					trayicon.Text += strText;
				}
			}
			// The icon is made visible again on every tick if anything has hidden it.
			if (!trayicon.Visible)
				trayicon.Visible = true;



			string mainformstr = "";

			if (CharStatus == null)
				mainformstr = "Unknown";
			else if (!CharStatus.IsTraining)
				mainformstr = "No Skill in Training";
			else
			{
				mainformstr = CharStatus.CharName + " Currently Training \"" + CharStatus.SkillName + "\" to Level "
					+ CharStatus.TrainingToLevel.ToString() + "\r\n";
				if (CharStatus.SkillCompletionETA.TotalSeconds < 0)
					mainformstr += "Training Complete";
				else
				{

					string strText = "";
					if (CharStatus.SkillCompletionETA.Days > 0)
						strText += CharStatus.SkillCompletionETA.Days.ToString() + "d ";
					if (CharStatus.SkillCompletionETA.Hours > 0)
						strText += CharStatus.SkillCompletionETA.Hours.ToString() + "h ";
					if (CharStatus.SkillCompletionETA.Minutes > 0)
						strText += CharStatus.SkillCompletionETA.Minutes.ToString() + "m ";
					if (CharStatus.SkillCompletionETA.Seconds > 0)
						strText += CharStatus.SkillCompletionETA.Seconds.ToString() + "s";
					mainformstr += "Skill ETA : " + strText;
				}
			}
			// The main form gets the longer text, including the character and skill names.
			mainForm.UpdateSkillInfo(mainformstr);

			// Repeats at most once every five minutes while no character is training after
			// characters have loaded. LastNoSkillNotify starts at DateTime.MinValue, so the first
			// reminder comes on the first eligible tick.
			if (NotifyWhenNoSkill)
			{
				// - should we notify there is no skill in training
				if (CharStatus == null && CharsLoaded && System.DateTime.Now.Subtract(new TimeSpan(0, 5, 0)).CompareTo(LastNoSkillNotify) >= 0)
				{
					NotifyWindow notify = new NotifyWindow("Eve Skill Notifier", "No Skill in training");
					notify.WaitTime = 10000;
					notify.Notify();
					LastNoSkillNotify = DateTime.Now;
				}
			}
			// The finished alert is checked first so that, once it is sent, NotifiedSkillFinished
			// suppresses the five-minute and one-hour alerts in this tick and later ones.
			if (CharStatus != null && CharStatus.SkillCompletionETA.TotalSeconds < 0 && !NotifiedSkillFinished && NotifyWhenFinishedSkill)
			{
				NotifyWindow notify = new NotifyWindow(CharStatus.CharName, "Training of Skill \n" + CharStatus.SkillName + "\n has been completed");
				notify.WaitTime = 15000;
				notify.Notify();
				NotifiedSkillFinished = true;
			}
			// A negative ETA also counts as under five minutes, so with finished alerts off this
			// warning still fires after completion. Setting Notified5minWarning also suppresses
			// the one-hour alert.
			if (CharStatus != null && CharStatus.SkillCompletionETA.TotalMinutes < 5 && !Notified5minWarning && NotifyWhenUnder5Mins && !NotifiedSkillFinished)
			{
				NotifyWindow notify = new NotifyWindow(CharStatus.CharName, "Training of Skill \n" + CharStatus.SkillName + "\n will complete in under 5 minutes");
				notify.WaitTime = 8000;
				notify.Notify();
				Notified5minWarning = true;
			}
			// Fires only when neither later alert has been sent. For example, an ETA of 40 minutes
			// triggers it, while a first reading of 3 minutes with five-minute alerts on goes
			// straight to that alert and skips this one.
			if (CharStatus != null && CharStatus.SkillCompletionETA.TotalHours < 1 && !Notified1HourWarning && NotifyWhenUnder1Hour && !Notified5minWarning && !NotifiedSkillFinished)
			{
				NotifyWindow notify = new NotifyWindow(CharStatus.CharName, "Training of Skill \n" + CharStatus.SkillName + "\n will complete in under 1 hour");
				notify.WaitTime = 8000;
				notify.Notify();
				Notified1HourWarning = true;
			}

		}

		public void ShowBusyIcon()
		{
			trayicon.Icon = new System.Drawing.Icon(this.GetType(), "traybusy.ico");
		}

		public void ShowIdleIcon()
		{
			trayicon.Icon = new System.Drawing.Icon(this.GetType(), "trayicon.ico");
		}

		/// <summary>
		/// Force reload of character data from the server
		/// </summary>
		/// <returns></returns>
		public bool ForceUpdate()
		{
			return ReloadChars(true);
		}

		/// <summary>
		/// Gives an on-demand popup; unlike the timer, it reports missing character data separately
		/// from the case where nothing is training.
		/// </summary>
		public void ShowSkillInfo()
		{
			if (!CharsLoaded)
			{
				NotifyWindow notify = new NotifyWindow("Eve Skill Notifier", "Character information not loaded / No Characters");
				notify.WaitTime = 5000;
				notify.Notify();
				return;
			}
			EveApi.characterStatus CharStatus = api.TrainingStatus();
			if (CharStatus == null)
			{
				NotifyWindow notify = new NotifyWindow("Eve Skill Notifier", "No Skill in training");
				notify.WaitTime = 5000;
				notify.Notify();
			}
			else
			{
				if (CharStatus != null && CharStatus.SkillCompletionETA.TotalSeconds < 0)
				{
					NotifyWindow notify = new NotifyWindow(CharStatus.CharName, "Training of Skill \"" + CharStatus.SkillName + "\" has been completed");
					notify.WaitTime = 15000;
					notify.Notify();
				}
				else
				{
					NotifyWindow notify = new NotifyWindow();
					notify.Title = CharStatus.CharName;
					notify.Text = "Training Skill\n" + CharStatus.SkillName;
					// Levels above 5 are omitted, which hides the fallback value 10 that EveApi
					// stores when the level does not parse.
					if (CharStatus.TrainingToLevel <= 5)
						notify.Text += "\nTo Level " + CharStatus.TrainingToLevel;


					// Each nonzero part is listed with singular or plural wording; e.g. 1 day and
					// 2 hours gives "ETA 1 Day, 2 Hours, ".
					int Days = CharStatus.SkillCompletionETA.Days;
					int Hours = CharStatus.SkillCompletionETA.Hours;
					int Minutes = CharStatus.SkillCompletionETA.Minutes;
					int Seconds = CharStatus.SkillCompletionETA.Seconds;
					notify.Text += "\nETA ";
					if (Days > 0)
					{
						notify.Text += Days.ToString();
						if (Days == 1)
							notify.Text += " Day, ";
						else
							notify.Text += " Days, ";
					}
					if (Hours > 0)
					{
						notify.Text += Hours.ToString();
						if (Hours == 1)
							notify.Text += " Hour, ";
						else
							notify.Text += " Hours, ";
					}
					if (Minutes > 0)
					{
						notify.Text += Minutes.ToString();
						if (Minutes == 1)
							notify.Text += " Minute, ";
						else
							notify.Text += " Minutes, ";
					}
					if (Seconds > 0)
					{
						notify.Text += Seconds.ToString();
						if (Seconds == 1)
							notify.Text += " Second ";
						else
							notify.Text += " Seconds ";
					}
					// Negative ETAs take the completed branch above, so this only applies when
					// exactly zero remains.
					if (CharStatus.SkillCompletionETA.TotalSeconds <= 0)
						notify.Text += "Completion Imminent";

					notify.ActualWidth = 200;
					notify.Notify();
				}
			}
		}

		// Start with windows using registry
		private void StartupWithWindows(bool value)
		{
			// CreateSubKey opens the per-user Run key, creating it if needed; values stored there
			// launch programs at logon.
			RegistryKey rk = Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run");

			// The command quotes the executable path and the working directory and adds /quiet and
			// /dir:, so a logon start reuses the same settings folder.
			string progName = "\"" + this.GetType().Assembly.Location + "\" /quiet /dir:"
				+ "\"" + WorkingDir + "\"";
			if (value)
			{
				string[] names = rk.GetValueNames();
				bool found = false;
				foreach (string name in names)
				{
					if (name == "EveSkillNotify")
						found = true;
				}
				// The value is written only when it is missing or different, e.g. after the
				// program or its working directory has moved.
				if (found)
				{
					string currentval = (string)rk.GetValue("EveSkillNotify");
					if (currentval != progName)
						rk.SetValue("EveSkillNotify", progName);
				}
				else
					rk.SetValue("EveSkillNotify", progName);

			}
			else
			{
				// Passing false means no exception is thrown when the value is already absent.
				rk.DeleteValue("EveSkillNotify", false);
			}
			Registry.CurrentUser.Flush();
		}

	}
}
