/*
 * Drives the Main form and its SkillNotify through buttons, tray menu items and private fields,
 * against a local HTTP server that EveApiServer starts once for the whole class from a
 * tab-separated account file. Each test gets its own temporary folder holding a copied
 * eveskills.txt and a settings.ini written by Start, and Dispose closes every form, stops the
 * program's timer and tray icon, and deletes the folder. Timer-driven behaviour is observed by
 * pumping Windows messages for a fixed time, and modal dialogs are closed by a WinForms timer that
 * records their caption. Parallel runs are disabled because tests share Application.OpenForms, the
 * registry Run key and the one server.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Timer = System.Windows.Forms.Timer;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EveSkillNotify.Tests
{
	/// <summary>
	/// The EVE API stand-in on a free local port, with one account a case
	/// </summary>
	public class EveApiServer : IDisposable
	{
		public string Url;
		private HttpListener listener;
		private string data;

		public EveApiServer()
		{
			// Port 0 lets the OS pick a free loopback port; the probe is stopped at once so the
			// HttpListener can bind that port.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
			probe.Stop();
			data = Path.GetTempFileName();
			// Columns follow the server's order, and the last one is minutes from server start
			// until training ends, so -10 gives an end already past. Account 1 has two characters,
			// and account 6 has the same character under two keys, so changing the key changes the
			// training the server reports.
			File.WriteAllLines(data, new string[] {
				"1\tKEY1\t901\tAlia Tessen\tCorp\t98\t3300\t4\t45",
				"1\tKEY1\t902\tBren Kovar\tCorp\t98\t0\t0\t0",
				"2\tKEY2\t903\tCass Ortho\tCorp\t98\t3330\t3\t3",
				"3\tKEY3\t904\tDain Vey\tCorp\t98\t3386\t2\t-10",
				"4\tKEY4\t905\tEska Lund\tCorp\t98\t0\t0\t0",
				"5\tKEY5\t906\tFell Amar\tCorp\t98\t99999\t1\t90",
				"6\tKEY6\t907\tGale Orr\tCorp\t98\t3386\t2\t-10",
				"6\tKEY6B\t907\tGale Orr\tCorp\t98\t3386\t3\t30" });
			// Start returns once listening; requests are answered on a background thread.
			listener = EveApiStub.Program.Start(Url, data);
		}

		public void Dispose()
		{
			// Closing the listener makes GetContext throw, which ends the server's answer loop.
			listener.Close();
			File.Delete(data);
		}
	}

	public class ProgramTests : IClassFixture<EveApiServer>, IDisposable
	{
		private EveApiServer server;
		/// <summary>
		/// xUnit creates a new instance for each test, so every test gets a fresh random folder.
		/// </summary>
		private string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private Main main;

		public ProgramTests(EveApiServer inServer)
		{
			server = inServer;
			Directory.CreateDirectory(dir);
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "eveskills.txt"), Path.Combine(dir, "eveskills.txt"));
		}

		public void Dispose()
		{
			// ToArray takes a snapshot, because disposing a form removes it from OpenForms while
			// it is being enumerated.
			foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
				form.Dispose();
			if (main != null)
				Stop(main);
			Directory.Delete(dir, true);
		}

		/// <summary>
		/// Start the program on the test folder, as Program.Main does, with these settings.ini lines
		/// </summary>
		private Main Start(params string[] settings)
		{
			File.WriteAllLines(Path.Combine(dir, "settings.ini"), settings);
			main = new Main(true, dir);
			return main;
		}

		/// <summary>
		/// Settings of an account on the stand-in, and more lines
		/// </summary>
		private string[] Account(string userID, params string[] more)
		{
			// Account("1") gives UserID=1 and ApiKey=KEY1, which match the first data row.
			return new string[] { "UserID=" + userID, "ApiKey=KEY" + userID, "ApiUrl=" + server.Url, "CheckInterval=1" }.Concat(more).ToArray();
		}

		private static void Stop(Main program)
		{
			// Disposing the timer stops its ticks, so this program cannot raise notices during
			// later tests that read the shared OpenForms.
			SkillNotify notify = Member<SkillNotify>(program, "skNotify");
			Member<Timer>(notify, "notifyTimer").Dispose();
			Member<NotifyIcon>(notify, "trayicon").Dispose();
			program.Dispose();
		}

		private static T Member<T>(object owner, string name)
		{
			// Looks only at private instance fields of the runtime type; a missing name makes
			// GetField return null, and the test then fails with NullReferenceException.
			return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		private static void SetMember(object owner, string name, object value)
		{
			owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(owner, value);
		}

		private static T Control<T>(Main program, string name) where T : Control
		{
			// Searches nested controls too; index 0 throws when no control has that name.
			return (T)program.Controls.Find(name, true)[0];
		}

		private static MenuItem TrayMenu(Main program, string text)
		{
			NotifyIcon tray = Member<NotifyIcon>(Member<SkillNotify>(program, "skNotify"), "trayicon");
			// Matches the item text exactly; First throws when no item has it.
			return tray.ContextMenu.MenuItems.Cast<MenuItem>().First(item => item.Text == text);
		}

		/// <summary>
		/// Pump messages, so that the program's timer ticks
		/// </summary>
		private static void Pump(int milliseconds)
		{
			// DoEvents lets WinForms timer ticks and painting run on this thread, which owns the
			// forms; the sleep keeps the loop from spinning.
			DateTime until = DateTime.Now.AddMilliseconds(milliseconds);
			while (DateTime.Now < until)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(10);
			}
		}

		/// <summary>
		/// Run an action that opens a modal window, close that window, and return its caption
		/// </summary>
		private static string CloseModal(Action action)
		{
			string caption = null;
			// action blocks inside the dialog's own message loop, and this timer ticks there every
			// 300 ms, closing each modal form and keeping the last caption. It returns null when
			// no modal form opened, e.g. for a successful update.
			using (Timer closer = new Timer())
			{
				closer.Interval = 300;
				closer.Tick += delegate
				{
					foreach (Form form in Application.OpenForms.Cast<Form>().Where(form => form.Modal).ToArray())
					{
						caption = form.GetType().Name + ": " + form.Text;
						form.Close();
					}
				};
				closer.Start();
				action();
			}
			return caption;
		}

		private static string[] Notices()
		{
			// NotifyWindow closes itself after WaitTime, so only notices still open are listed.
			return Application.OpenForms.OfType<NotifyWindow>().Select(notice => notice.Title + ": " + notice.Text).ToArray();
		}

		[Fact]
		public void StartShowsSavedSettings()
		{
			Main program = Start("UserID=1234", "ApiKey=ABC", "NotifyWhenUnder1Hour=true", "CheckInterval=3", "StartWithWindows=false");

			Assert.True(program.Visible);
			Assert.Equal("1234", Control<TextBox>(program, "txtUserID").Text);
			Assert.Equal("ABC", Control<TextBox>(program, "txtApiKey").Text);
			Assert.True(Control<CheckBox>(program, "chk1hourleft").Checked);
			Assert.False(Control<CheckBox>(program, "chk5minsleft").Checked);
			Assert.Equal(3, Control<NumericUpDown>(program, "numCheckInterval").Value);
		}

		[Fact]
		public void SaveWritesSettingsAndNextStartShowsThem()
		{
			// The later assert on ApiUrl checks that a setting not typed into the form survives
			// the save.
			Main program = Start("ApiUrl=http://127.0.0.1:1");
			Control<TextBox>(program, "txtUserID").Text = "42";
			Control<TextBox>(program, "txtApiKey").Text = "SECRET";
			Control<CheckBox>(program, "chkNoSkillTrining").Checked = true;

			Assert.Equal("MessageBoxForm: Saved", CloseModal(Control<Button>(program, "btnSaveSettings").PerformClick));
			// The first program is stopped before the file is read, and the second Start writes
			// the saved lines back to settings.ini unchanged.
			Stop(program);
			string[] saved = File.ReadAllLines(Path.Combine(dir, "settings.ini"));
			Assert.Contains("ApiUrl=http://127.0.0.1:1", saved);
			program = Start(saved);

			Assert.Equal("42", Control<TextBox>(program, "txtUserID").Text);
			Assert.Equal("SECRET", Control<TextBox>(program, "txtApiKey").Text);
			Assert.True(Control<CheckBox>(program, "chkNoSkillTrining").Checked);
		}

		[Fact]
		public void StartWithWindowsSetsAndRemovesRunValue()
		{
			Main program = Start();
			CheckBox startWithWindows = Control<CheckBox>(program, "chkStartWithWIn");
			// GetValue returns null when the value is absent, which the final assert relies on.
			Func<object> runValue = () => Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run").GetValue("EveSkillNotify");

			startWithWindows.Checked = true;
			CloseModal(Control<Button>(program, "btnSaveApi").PerformClick);
			Assert.Equal("\"" + typeof(SkillNotify).Assembly.Location + "\" /quiet /dir:\"" + dir + "\"", runValue());

			startWithWindows.Checked = false;
			CloseModal(Control<Button>(program, "btnSaveApi").PerformClick);
			Assert.Null(runValue());
		}

		[Fact]
		public void UpdateNowShowsTrainingCachedUntilAndTooltip()
		{
			Main program = Start(Account("1"));

			Assert.Null(CloseModal(Control<Button>(program, "btnUpdateNow").PerformClick));
			// Gives the request time to reach the server and the answer time to be shown.
			Pump(1500);

			Assert.Matches("^Current Data Cached Until: \\d+:\\d\\d [AP]M$", Control<Label>(program, "lblCachedUntil").Text);
			// Account 1 training ends 45 minutes after the server started, earlier in the run, so
			// the remaining time is under 45 minutes and the pattern accepts 40 to 44.
			Assert.Matches("^Alia Tessen Currently Training \"Gunnery\" to Level 4\r\nSkill ETA : 4[0-4]m \\d+s$", Control<TextBox>(program, "txtSkillInfo").Text);
			Assert.Matches("^Eve Skill Notifier - Skill ETA : 4[0-4]m \\d+s$", Member<NotifyIcon>(Member<SkillNotify>(program, "skNotify"), "trayicon").Text);

			// another account's key loads that account's characters
			Control<TextBox>(program, "txtUserID").Text = "2";
			Control<TextBox>(program, "txtApiKey").Text = "KEY2";
			// Saving the new key first makes the next update use account 2.
			CloseModal(Control<Button>(program, "btnSaveApi").PerformClick);
			Assert.Null(CloseModal(Control<Button>(program, "btnUpdateNow").PerformClick));
			Pump(1500);
			Assert.StartsWith("Cass Ortho Currently Training", Control<TextBox>(program, "txtSkillInfo").Text);
		}

		[Theory]
		[InlineData("", "MessageBoxForm: Cannot Update")]
		[InlineData("ApiKey=WRONG", "MessageBoxForm: Error Occured")]
		public void UpdateNowErrorsShowMessageBox(string setting, string message)
		{
			// With no ApiKey line the update is refused; with a wrong key the server answers error
			// 203, since no row has user 1 and that key.
			Main program = Start("UserID=1", "ApiUrl=" + server.Url, setting);

			Assert.Equal(message, CloseModal(Control<Button>(program, "btnUpdateNow").PerformClick));
		}

		[Fact]
		public void ApiRulesErrorsUnknownSkillAndNoTraining()
		{
			Settings skills = new Settings(Path.Combine(dir, "eveskills.txt"));
			Func<string, string, EveApi> load = delegate(string userID, string apiKey)
			{
				EveApi api = new EveApi(skills);
				api.SetKey(userID, apiKey);
				api.SetApiUrl(server.Url);
				// LoadSkills is asserted only when characters loaded; after a failed
				// LoadCharacters, ErrorText carries the server's code and text.
				if (api.LoadCharacters())
					Assert.True(api.LoadSkills());
				return api;
			};

			Assert.Equal("Api Error (203): Authentication failure.", load("1", "WRONG").ErrorText);
			// Type 99999 is absent from eveskills.txt, so the name falls back to the number.
			Assert.Equal("Unknown Skill (99999)", load("5", "KEY5").TrainingStatus().SkillName);
			Assert.Null(load("4", "KEY4").TrainingStatus());
		}

		[Theory]
		[InlineData("1", "NotifyWhenUnder1Hour", "Alia Tessen: Training of Skill \nGunnery\n will complete in under 1 hour")]
		[InlineData("2", "NotifyWhenUnder5Mins", "Cass Ortho: Training of Skill \nCaldari Frigate\n will complete in under 5 minutes")]
		[InlineData("3", "NotifyWhenFinishedSkill", "Dain Vey: Training of Skill \nMining\n has been completed")]
		[InlineData("4", "NotifyWhenNoSkill", "Eve Skill Notifier: No Skill in training")]
		public void UpdateOnStartThenTickNotifies(string userID, string setting, string notice)
		{
			// Accounts 1 to 4 end in 45 minutes, in 3 minutes, 10 minutes ago, or are not
			// training; only the matching setting is on, so exactly one notice must appear.
			Start(Account(userID, "ForceUpdateOnStart=true", setting + "=true"));
			Pump(1500);

			Assert.Equal(new string[] { notice }, Notices());
		}

		[Fact]
		public void NextLevelOfSameSkillNotifiesAgain()
		{
			// KEY6 reports level 2 finished 10 minutes ago; KEY6B reports the same skill to level
			// 3 ending in 30 minutes, and the second notice shows that a new level is treated as
			// new training.
			Main program = Start("UserID=6", "ApiKey=KEY6", "ApiUrl=" + server.Url, "ForceUpdateOnStart=true", "NotifyWhenFinishedSkill=true", "NotifyWhenUnder1Hour=true");
			Pump(1500);
			Assert.Equal(new string[] { "Gale Orr: Training of Skill \nMining\n has been completed" }, Notices());

			// the server now has Mining training to level 3
			Control<TextBox>(program, "txtApiKey").Text = "KEY6B";
			CloseModal(Control<Button>(program, "btnSaveApi").PerformClick);
			CloseModal(Control<Button>(program, "btnUpdateNow").PerformClick);
			Pump(1500);

			Assert.Equal("Gale Orr: Training of Skill \nMining\n will complete in under 1 hour", Notices().Last());
		}

		[Theory]
		[InlineData("ForceUpdateOnStart=true", "Retrieval Error: Cound Not Get Skill Information (Api Error (203): Authentication failure.)")]
		[InlineData("CheckInterval=0", "Update Error: Cound not update Skill Information (Api Error (203): Authentication failure.)")]
		public void FailedUpdateNotifiesOnce(string setting, string notice)
		{
			Start("UserID=1", "ApiKey=WRONG", "ApiUrl=" + server.Url, setting);
			// After 2200 ms the list must still hold one notice, so the failure is not reported
			// again at each tick.
			Pump(2200);

			Assert.Equal(new string[] { notice }, Notices());
		}

		[Fact]
		public void FailureAfterSuccessfulRetryNotifiesAndWaitsAgain()
		{
			Main program = Start("UserID=1", "ApiKey=WRONG", "ApiUrl=" + server.Url, "CheckInterval=1", "ForceUpdateOnStart=true");
			SkillNotify notify = Member<SkillNotify>(program, "skNotify");
			EveApi api = Member<EveApi>(notify, "api");

			// the server answers the retry, then fails at the next hourly check
			api.SetKey("1", "KEY1");
			SetMember(notify, "SecondsUntilCheck", 0);
			Pump(1500);
			Assert.False(Member<bool>(notify, "WaitForRecheck"));
			api.SetKey("1", "WRONG");
			SetMember(notify, "LastCheck", DateTime.MinValue);
			Pump(1500);

			Assert.True(Member<bool>(notify, "WaitForRecheck"));
			Assert.StartsWith("Update Error: ", Notices().Last());
		}

		[Fact]
		public void ShowSkillInfoPopsUpTraining()
		{
			Main program = Start(Account("1"));
			Control<Button>(program, "btnShowSkillInfo").PerformClick();
			// Before any load the button can only report that no character data is present.
			Assert.Equal(new string[] { "Eve Skill Notifier: Character information not loaded / No Characters" }, Notices());

			// A successful reload opens no dialog, so the caption is null.
			Assert.Null(CloseModal(TrayMenu(program, "Force Reload").PerformClick));
			TrayMenu(program, "Show Skill Info").PerformClick();

			Assert.Matches("^Alia Tessen: Training Skill\nGunnery\nTo Level 4\nETA 4[0-4] Minutes, \\d+ Seconds $", Notices().Last());
		}

		[Fact]
		public void AboutOpensAndCloses()
		{
			Main program = Start();

			Assert.Equal("AboutBox: About Eve Skill Notify", CloseModal(TrayMenu(program, "About").PerformClick));
		}

		[Fact]
		public void CloseHidesAndTraySettingsShows()
		{
			Main program = Start();

			// Close hides the form without disposing it, so the tray menu can show it again.
			program.Close();
			Assert.False(program.Visible);
			Assert.False(program.IsDisposed);

			TrayMenu(program, "Settings").PerformClick();
			Assert.True(program.Visible);
		}

		[Fact]
		public void ExitSavesSettings()
		{
			Main program = Start();
			Control<TextBox>(program, "txtUserID").Text = "77";

			Control<Button>(program, "btnExit").PerformClick();

			// Exit writes the typed UserID without pressing a save button.
			Assert.Contains("UserID=77", File.ReadAllLines(Path.Combine(dir, "settings.ini")));
		}
	}
}
