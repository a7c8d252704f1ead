/*
 * Builds a small always-on-top tool window in the bottom-right corner of the primary screen's
 * working area, with a read-only multiline text box and a time label that callers fill through the
 * public fields. A click on the text, the label or the form itself opens link through the shell,
 * and does nothing while link is empty. A close by the user becomes a hide, so the same instance
 * can be filled and shown again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RenneBex
{
    /// <summary>
    /// The notice for a new news item, shown at the bottom right of the screen. Clicking it opens
    /// the item's page; closing it only hides it, so the next item can show it again.
    /// </summary>
    public class NotificationForm : Form
    {
        public TextBox newsTextBox;
        public Label timeLabel;
        public String link = "";

        public NotificationForm()
        {
            Text = "Tin mới";
            ClientSize = new Size(320, 100);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            // The position is computed once, 10 pixels in from the right and bottom edges using
            // the form's outer size, and is not updated if the screen changes later.
            Location = new Point(area.Right - Width - 10, area.Bottom - Height - 10);
            BackColor = Color.FromArgb(19, 81, 41);
            ForeColor = Color.White;

            newsTextBox = new TextBox { Location = new Point(10, 10), Size = new Size(300, 56), Multiline = true, ReadOnly = true, BorderStyle = BorderStyle.None, BackColor = BackColor, ForeColor = Color.White, Font = new Font("Segoe UI Semibold", 10F), Cursor = Cursors.Hand };
            timeLabel = new Label { Location = new Point(10, 72), Size = new Size(300, 20), ForeColor = Color.Yellow };
            Controls.Add(newsTextBox);
            Controls.Add(timeLabel);
            newsTextBox.Click += notice_Click;
            timeLabel.Click += notice_Click;
            Click += notice_Click;
        }

        private void notice_Click(object sender, EventArgs e)
        {
            // Process.Start hands the link to the shell, so a web address opens in the default
            // browser.
            if (link != "")
                System.Diagnostics.Process.Start(link);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Only closes by the user are cancelled; a close from Application.Exit or a Windows
            // shutdown goes through, so this form does not block exit.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }
    }
}
