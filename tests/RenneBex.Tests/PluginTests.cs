/*
 * Drives InstallExtensionForm on a Ui thread. Install fills the folder box, clicks install and
 * returns the status text. The tests check the plugin copied from the feed, and the messages for a
 * missing folder and for a failed download.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace RenneBex.Tests
{
    public class PluginTests
    {
        static string Install(Ui ui, string folder)
        {
            return ui.Run(() =>
            {
                var form = new InstallExtensionForm();
                form.Show();
                Priv.Control<TextBox>(form, "folderTB").Text = folder;
                // PerformClick raises Click at once on this thread, and the status label is read
                // right after it.
                Priv.Control<Button>(form, "installBT").PerformClick();
                string status = Priv.Control<Label>(form, "statusLB").Text;
                form.Close();
                return status;
            });
        }

        [Fact]
        public void InstallPutsThePluginIntoThePluginsFolder()
        {
            using (var feed = new Feed())
            using (var ui = new Ui())
            {
                Assert.StartsWith("Đã cài plugin", Install(ui, feed.Folder));
                Assert.Equal(File.ReadAllBytes(feed.Data + "/feed/RenneBexPlugin.dll"), File.ReadAllBytes(feed.Folder + "/Plugins/RenneBexPlugin.dll"));
            }
        }

        [Fact]
        public void InstallNeedsAFolderAndReportsAFailedDownload()
        {
            // The disposed Feed's server is stopped, but WebRequest.DefaultWebProxy still points
            // at its port, so the download cannot succeed.
            var feed = new Feed();
            feed.Dispose();
            using (var ui = new Ui())
            {
                // An empty folder is refused with its own message.
                Assert.Equal("Bạn chưa chọn thư mục AmiBroker.", Install(ui, ""));
                Assert.StartsWith("Cài plugin không thành công", Install(ui, feed.Folder));
                // A failed install leaves no Plugins folder behind.
                Assert.False(Directory.Exists(feed.Folder + "/Plugins"));
            }
        }
    }
}
