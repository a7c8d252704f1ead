/*
 * Signs in through LoginForm on a Ui thread against the local feed. The tests cover the main
 * window opening, the account saved in the registry, refused sign-ins, a session taken by a second
 * sign-in, logging out, and the saved folder. SignIn returns the login form, and the main window
 * is found through its private mainForm field, which stays null when sign-in fails.
 */
using System.Collections.Specialized;
using System.Net;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace RenneBex.Tests
{
    public class SignInTests
    {
        static LoginForm SignIn(Ui ui, string email, string password)
        {
            return ui.Run(() =>
            {
                var login = new LoginForm();
                login.Show();
                Priv.Control<TextBox>(login, "emailTB").Text = email;
                Priv.Control<TextBox>(login, "passwordTB").Text = password;
                Priv.Control<Button>(login, "loginBT").PerformClick();
                return login;
            });
        }

        [Fact]
        public void SignInOpensTheMainWindowWithTheAccount()
        {
            using (new Feed())
            using (var ui = new Ui())
            {
                var login = SignIn(ui, "demo@example.com", "demo123");
                var main = ui.Run(() => Priv.Get<DataFeedForm>(login, "mainForm"));
                Assert.NotNull(main);
                Assert.True(ui.Run(() => main.Visible && !login.Visible));
                Assert.Equal("Nguyễn Văn Demo", ui.Run(() => Priv.Control<Label>(main, "nameLB").Text));
                Assert.Equal("Bạn là VIP tới: 31/12/2027", ui.Run(() => Priv.Control<Label>(main, "vipLB").Text));
                // Registry.GetValue returns the given "" when the value is missing, so a sign-in
                // that saved nothing fails here.
                Assert.Equal("demo@example.com", Registry.GetValue(DataFeedForm.KEY_REGISTRY_PATH, DataFeedForm.KEY_USERNAME_NAME, ""));
            }
        }

        [Fact]
        public void EmptyOrRefusedSignInOpensNothing()
        {
            using (new Feed())
            using (var ui = new Ui())
            {
                // Both the empty fields and the wrong password must leave mainForm null and show a
                // non-empty message.
                foreach (var login in new[] { SignIn(ui, "", ""), SignIn(ui, "demo@example.com", "wrong") })
                {
                    Assert.Null(ui.Run(() => Priv.Get<DataFeedForm>(login, "mainForm")));
                    Assert.NotEqual("", ui.Run(() => Priv.Control<Label>(login, "messageLB").Text));
                }
            }
        }

        [Fact]
        public void SessionTakenElsewhereSendsBackToSignInOnce()
        {
            using (new Feed())
            using (var ui = new Ui())
            {
                var login = SignIn(ui, "demo@example.com", "demo123");
                var main = ui.Run(() => Priv.Get<DataFeedForm>(login, "mainForm"));
                using (var other = new WebClient())
                    other.UploadValues(LoginForm.LOGIN_URL, new NameValueCollection { { "email", "demo@example.com" }, { "password", "demo123" } });

                var message = ui.Run(() => Priv.Control<Label>(login, "messageLB"));
                Assert.True(Priv.Within(8, () => ui.Run(() => login.Visible && message.Text == DataFeedForm.LOGIN_FROM_OTHER_IP)));
                // Once it fires, the check clears the window's checksum.
                Assert.Equal("", Priv.Get<string>(main, "checksum"));
                ui.Run(() => message.Text = "");
                // After the message is cleared, five quiet seconds show that the check does not
                // fire again.
                Assert.False(Priv.Within(5, () => ui.Run(() => message.Text != "")));
            }
        }

        [Fact]
        public void LogOutReturnsToSignIn()
        {
            using (new Feed())
            using (var ui = new Ui())
            {
                var login = SignIn(ui, "demo@example.com", "demo123");
                var main = ui.Run(() => Priv.Get<DataFeedForm>(login, "mainForm"));
                // After the click, the main window is disposed and the login form is shown again
                // with an empty message.
                ui.Run(() => { Priv.Control<Button>(main, "logoutBt").PerformClick(); return 0; });
                Assert.True(ui.Run(() => login.Visible && main.IsDisposed && Priv.Control<Label>(login, "messageLB").Text == ""));
            }
        }

        [Fact]
        public void ChosenFolderIsSavedAndReadBack()
        {
            using (var feed = new Feed())
            {
                Priv.Call(feed.MainForm(), "setSavePath", feed.Folder);
                // A new window reads the folder saved by setSavePath back into its text box, and
                // builds FILE_LOG from it with two backslash characters before log.data.
                var main = new DataFeedForm(new LoginForm(), "", "", "");
                Assert.Equal(feed.Folder, Priv.Control<TextBox>(main, "folderPathTextBox").Text);
                Assert.Equal(feed.Folder + "\\\\log.data", Priv.Get<string>(main, "FILE_LOG"));
            }
        }
    }
}
