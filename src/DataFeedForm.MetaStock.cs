/*
 * Downloads the MetaStock archive, unpacks it into the chosen folder, and passes every MASTER file
 * under its EOD and Intraday subfolders to the reader along with the shared companies collection.
 * A failed attempt is logged and the whole sequence restarts until one pass completes.
 */
using RenneBex.io;
using RenneBex.objects;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.NetworkInformation;
using System.Windows.Forms;

namespace RenneBex
{
    public partial class DataFeedForm : Form
    {
        #region Write MetaStock Data

        private void WriteMetaStockData()
        {
            string amibrokerPath = string.Format("{0}/AmiBroker", folderPathTextBox.Text);
            // The zip is saved under AmiBroker/temp but extracted into the chosen folder itself,
            // so the later searches rely on the archive holding a top-level MetaStock directory.
            string zipFilePath = string.Format("{0}/temp/MetaStock.zip", amibrokerPath);
            do
            {
                try
                {
                    // ExtractToDirectory throws if a target file already exists, so the previous
                    // MetaStock folder is removed before each attempt.
                    deleteDirectory(string.Format("{0}/MetaStock", folderPathTextBox.Text));
                    using (WebClient wc = new WebClient())
                    {
                        wc.DownloadFile(METASTOCK_ZIP_URL, zipFilePath);
                        ZipFile.ExtractToDirectory(zipFilePath, folderPathTextBox.Text);

                        foreach (var file in Directory.EnumerateFiles(string.Format("{0}/MetaStock/EOD", folderPathTextBox.Text), "MASTER", SearchOption.AllDirectories))
                        {
                            // The flag is true for these end-of-day files and false for the
                            // intraday ones below.
                            Master.readOldMasterMetaStock(ref companies, file, true);
                            Console.WriteLine(file);
                        }

                        foreach (var file in Directory.EnumerateFiles(string.Format("{0}/MetaStock/Intraday", folderPathTextBox.Text), "MASTER", SearchOption.AllDirectories))
                        {
                            Master.readOldMasterMetaStock(ref companies, file, false);
                            Console.WriteLine(file);
                        }
                        // This is reached only after every MASTER file is read; any earlier
                        // exception restarts the loop with a fresh download.
                        break;
                    }
                }
                catch (Exception ex)
                {
                    logToFile("DOWNLOAD METSTOCK ", ex.Message, true);
                }

            } while (true);
        }

        #endregion
    }
}
