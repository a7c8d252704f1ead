/*
 * Signs a user in by posting the email and password as form fields to LOGIN_URL and parsing the
 * reply as JSON. A reply with a checksum stores the email in the registry under DataFeedForm's
 * key, creates a DataFeedForm with the checksum, name and vip values, shows it and hides this
 * window, which stays alive behind it. backToParentForm reverses that: it empties the main
 * window's checksum, disposes that window and shows this one with a message, first moving itself
 * onto the UI thread when another thread calls it.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;

namespace RenneBex
{
    /// <summary>
    /// The sign-in window: the program starts here, and the main window comes back here on log
    /// out or when the account signs in elsewhere.
    /// </summary>
    public class LoginForm : Form
    {
        public const String LOGIN_URL = "http://prices.example/intraday/login.php";

        private TextBox emailTB;
        private TextBox passwordTB;
        private Button loginBT;
        private Label messageLB;
        /// <summary>
        /// The open main window between a successful sign-in and backToParentForm; null while
        /// signed out.
        /// </summary>
        private DataFeedForm mainForm;

        public LoginForm()
        {
            Text = "RenneBex - Đăng nhập";
            ClientSize = new Size(360, 250);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.FromArgb(19, 81, 41);
            ForeColor = Color.White;
            Font = new Font("Segoe UI", 11F);

            Controls.Add(new Label { Text = "Email", Location = new Point(30, 25), AutoSize = true });
            emailTB = new TextBox { Name = "emailTB", Location = new Point(30, 50), Width = 300 };
            Controls.Add(new Label { Text = "Mật khẩu", Location = new Point(30, 85), AutoSize = true });
            passwordTB = new TextBox { Name = "passwordTB", Location = new Point(30, 110), Width = 300, UseSystemPasswordChar = true };
            loginBT = new Button { Name = "loginBT", Text = "Đăng nhập", Location = new Point(30, 150), Size = new Size(300, 36), BackColor = Color.FromArgb(37, 127, 69), FlatStyle = FlatStyle.Flat };
            messageLB = new Label { Name = "messageLB", Location = new Point(30, 195), Size = new Size(300, 45), ForeColor = Color.Yellow };
            loginBT.Click += loginBT_Click;
            Controls.AddRange(new Control[] { emailTB, passwordTB, loginBT, messageLB });
            // AcceptButton makes Enter in either box run loginBT_Click.
            AcceptButton = loginBT;
        }

        private void loginBT_Click(object sender, EventArgs e)
        {
            // Only the email is trimmed and checked; the password is sent exactly as typed, and an
            // empty one is left for the server to reject.
            String email = emailTB.Text.Trim();
            if (email == "")
            {
                messageLB.Text = "Bạn chưa nhập email.";
                return;
            }
            JObject reply;
            try
            {
                using (WebClient client = new WebClient())
                {
                    NameValueCollection form = new NameValueCollection { { "email", email }, { "password", passwordTB.Text } };
                    // UploadValues sends a form-encoded POST; the reply bytes are decoded as UTF-8
                    // before parsing.
                    reply = JObject.Parse(Encoding.UTF8.GetString(client.UploadValues(LOGIN_URL, form)));
                }
            }
            catch (Exception ex)
            {
                // Parsing sits inside the try, so a reply that is not valid JSON lands here as
                // well as a failed connection.
                messageLB.Text = "Không kết nối được máy chủ: " + ex.Message;
                return;
            }
            // Success is judged only by the presence of a checksum; otherwise the server's error
            // text is shown, e.g. {"error":"x"} shows x, or a fixed message when error is absent.
            if (reply["checksum"] == null)
            {
                messageLB.Text = (String)reply["error"] ?? "Đăng nhập không thành công.";
                return;
            }
            // DataFeedForm.getUsername reads the email back to check the session.
            Registry.SetValue(DataFeedForm.KEY_REGISTRY_PATH, DataFeedForm.KEY_USERNAME_NAME, email);
            messageLB.Text = "";
            // A missing name or vip key converts to null here rather than throwing.
            mainForm = new DataFeedForm(this, (String)reply["checksum"], (String)reply["name"], (String)reply["vip"]);
            mainForm.Show();
            // Hide, not Close: Program runs the message loop on this form, so closing it would end
            // the program.
            Hide();
        }

        /// <summary>
        /// Ends the main window's session and shows this window again with the message, if any.
        /// The main window's threads call it too.
        /// </summary>
        public void backToParentForm(String message)
        {
            // Invoke blocks the calling thread until the UI thread has run the call, so the
            // session is torn down before that thread goes on.
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)delegate { backToParentForm(message); });
                return;
            }
            if (mainForm != null)
            {
                // The checksum is emptied before the window is hidden and disposed, so anything
                // reading it afterwards finds no session.
                mainForm.checksum = "";
                mainForm.Hide();
                mainForm.Dispose();
                // With the field null, a repeated call skips this block but still sets the message
                // and shows this window.
                mainForm = null;
            }
            messageLB.Text = message;
            Show();
        }
    }
}
