// Stand-in for the outside NotifyWindow popup class, which no package registry serves:
// a small topmost window near the bottom right of the screen that shows a title and a text
// and closes itself after WaitTime milliseconds.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EveSkillNotify
{
	/// <summary>
	/// Popup notice with a title and a text
	/// </summary>
	public class NotifyWindow : Form
	{
		// closes the window when WaitTime has passed
		private Timer closeTimer = new Timer();

		/// <summary>
		/// Bold first line of the notice
		/// </summary>
		public string Title { get; set; }
		/// <summary>
		/// Milliseconds the notice stays on screen
		/// </summary>
		public int WaitTime { get; set; }
		/// <summary>
		/// Width of the notice in pixels
		/// </summary>
		public int ActualWidth { get; set; }

		public NotifyWindow()
		{
			Title = "";
			WaitTime = 10000;
			ActualWidth = 160;
			FormBorderStyle = FormBorderStyle.None;
			StartPosition = FormStartPosition.Manual;
			ShowInTaskbar = false;
			TopMost = true;
			BackColor = SystemColors.Info;
			// a close is refused while a modal dialog disables the window: try again each WaitTime
			closeTimer.Tick += delegate { Close(); };
		}

		public NotifyWindow(string title, string text) : this()
		{
			Title = title;
			Text = text;
		}

		protected override bool ShowWithoutActivation
		{
			get { return true; }
		}

		/// <summary>
		/// Show the notice near the bottom right of the screen until WaitTime has passed
		/// </summary>
		public void Notify()
		{
			int textHeight = TextRenderer.MeasureText(Text, Font, new Size(ActualWidth - 16, 0), TextFormatFlags.WordBreak).Height;
			Size = new Size(ActualWidth, Font.Height + textHeight + 20);
			Rectangle screen = Screen.PrimaryScreen.WorkingArea;
			Location = new Point(screen.Right - Width - 8, screen.Bottom - Height - 8);
			closeTimer.Interval = WaitTime;
			closeTimer.Start();
			Show();
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			closeTimer.Dispose();
			base.OnFormClosed(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.DrawRectangle(SystemPens.WindowFrame, 0, 0, Width - 1, Height - 1);
			using (Font titleFont = new Font(Font, FontStyle.Bold))
				TextRenderer.DrawText(e.Graphics, Title, titleFont, new Point(8, 6), ForeColor);
			TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(8, Font.Height + 12, ActualWidth - 16, Height), ForeColor, TextFormatFlags.WordBreak);
		}
	}
}
