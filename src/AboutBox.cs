/*
 * Builds a fixed-size, centred dialog in code that shows the program name with its assembly
 * version, and closes through its OK button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EveSkillNotify
{
	/// <summary>
	/// About box: the program's name, its version and an OK button
	/// </summary>
	public class AboutBox : Form
	{
		public AboutBox()
		{
			Label lblAbout = new Label();
			lblAbout.Text = "Eve Skill Notify\r\nVersion " + GetType().Assembly.GetName().Version;
			lblAbout.Location = new Point(12, 12);
			lblAbout.Size = new Size(220, 40);
			Button btnOk = new Button();
			btnOk.Text = "OK";
			btnOk.Location = new Point(197, 60);
			// When the form is shown modally, a click sets the form's DialogResult to OK, which
			// closes it; the AcceptButton setting below lets Enter do the same.
			btnOk.DialogResult = DialogResult.OK;
			Controls.Add(lblAbout);
			Controls.Add(btnOk);
			AcceptButton = btnOk;
			ClientSize = new Size(284, 95);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "About Eve Skill Notify";
		}
	}
}
