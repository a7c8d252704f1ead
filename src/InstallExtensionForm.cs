/*
 * Lets the user pick an AmiBroker folder and copies a plugin DLL, downloaded over HTTP from
 * PLUGIN_URL, into that folder's Plugins subfolder. The folder box is read-only, so selectBT_Click
 * and its folder dialog are the only way it gets a value. installBT_Click then reads that path,
 * downloads the whole file into memory, creates Plugins if needed and writes the DLL there,
 * replacing any earlier copy. Each outcome, including a missing folder and any download or write
 * exception, is reported in the yellow status label rather than in a message box.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace RenneBex
{
    /// <summary>
    /// Installs the AmiBroker plugin: downloads it from the feed host into the Plugins folder of
    /// the AmiBroker folder the user picks.
    /// </summary>
    public class InstallExtensionForm : Form
    {
        public const String PLUGIN_URL = "http://prices.example/feed/RenneBexPlugin.dll";
        /// <summary>
        /// The saved file name is set here rather than taken from PLUGIN_URL, so changing one does
        /// not change the other.
        /// </summary>
        public const String PLUGIN_FILE = "RenneBexPlugin.dll";

        private TextBox folderTB;
        private Button selectBT;
        private Button installBT;
        private Label statusLB;

        public InstallExtensionForm()
        {
            Text = "Cài plugin cho AmiBroker";
            ClientSize = new Size(420, 190);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.FromArgb(19, 81, 41);
            ForeColor = Color.White;
            Font = new Font("Segoe UI Light", 11F);

            Controls.Add(new Label { Text = "Thư mục AmiBroker", Location = new Point(20, 15), AutoSize = true });
            // ReadOnly means the path cannot be typed and only comes from the dialog in
            // selectBT_Click.
            folderTB = new TextBox { Name = "folderTB", Location = new Point(20, 45), Width = 280, ReadOnly = true };
            selectBT = new Button { Name = "selectBT", Text = "Chọn", Location = new Point(310, 42), Size = new Size(90, 32), BackColor = Color.FromArgb(37, 127, 69), FlatStyle = FlatStyle.Flat };
            installBT = new Button { Name = "installBT", Text = "Cài đặt", Location = new Point(20, 90), Size = new Size(380, 40), BackColor = Color.FromArgb(37, 127, 69), FlatStyle = FlatStyle.Flat };
            statusLB = new Label { Name = "statusLB", Location = new Point(20, 140), Size = new Size(380, 45), ForeColor = Color.Yellow };
            selectBT.Click += selectBT_Click;
            installBT.Click += installBT_Click;
            Controls.AddRange(new Control[] { folderTB, selectBT, installBT, statusLB });
        }

        private void selectBT_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                // Cancelling the dialog keeps the folder chosen earlier, if any.
                if (fbd.ShowDialog() == DialogResult.OK)
                    folderTB.Text = fbd.SelectedPath;
            }
        }

        private void installBT_Click(object sender, EventArgs e)
        {
            // An empty box means no folder was ever chosen, so the install stops before any
            // network access.
            if (folderTB.Text == "")
            {
                statusLB.Text = "Bạn chưa chọn thư mục AmiBroker.";
                return;
            }
            try
            {
                byte[] plugin;
                using (WebClient client = new WebClient())
                {
                    // DownloadData holds the whole DLL in memory and throws on an HTTP error
                    // status, so nothing reaches the disk unless the download completed.
                    plugin = client.DownloadData(PLUGIN_URL);
                }
                String pluginsFolder = Path.Combine(folderTB.Text, "Plugins");
                // CreateDirectory does nothing when Plugins already exists, so a folder that
                // already holds other plugins works as well as a fresh one.
                Directory.CreateDirectory(pluginsFolder);
                // An existing file of the same name is overwritten, so installing again updates
                // the plugin; a file in use makes this throw.
                File.WriteAllBytes(Path.Combine(pluginsFolder, PLUGIN_FILE), plugin);
                statusLB.Text = "Đã cài plugin vào " + pluginsFolder;
            }
            catch (Exception ex)
            {
                // Network, permission and path failures all end here, shown as the exception's own
                // text after a fixed prefix.
                statusLB.Text = "Cài plugin không thành công: " + ex.Message;
            }
        }
    }
}
