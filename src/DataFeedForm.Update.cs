/*
 * Runs the background loops that download end-of-day and intraday prices and write them into
 * AmiBroker data folders under the chosen folder, plus the form's button, tray and tooltip
 * handlers. WriteStockData loads the company list, starts WriteAmiData, fills dcPrices from the
 * end-of-day reply, then starts the WriteIntradayData and WriteMetaStockData threads before
 * updating history and polling real-time prices. WriteIntradayData polls the intraday feed and
 * hands each matching company's rows to writeDAT, which keeps 16-byte records in each company's
 * F*.DAT file and updates its MASTER entry. The threads share companies, checksum,
 * lastIntradayDate and the changedPath and changedPathIntraday flags, which selectBT_Click sets to
 * stop both loops after a folder change. Background threads change labels only through
 * SetControlPropertyThreadSafe.
 */
using System;
using System.Windows.Forms;
using RenneBex.io;
using System.Threading;
using System.Globalization;
using System.Diagnostics;
using RenneBex.objects;
using RenneBex.encrypt;
using System.Security.Cryptography;
using Newtonsoft.Json.Linq;
using System.IO;
using System.IO.Compression;

namespace RenneBex
{
    public partial class DataFeedForm : Form
    {
        /// <summary>
        /// Runs on a background thread started by WriteStockData and keeps polling the intraday
        /// feed until checksum becomes empty or the folder changes.
        /// </summary>
        private void WriteIntradayData()
        {
            // Polls once a second until another thread has assigned the company list, because the
            // master write below needs it.
            while (companies == null)
            {
                Thread.Sleep(1000);
            }
            // Write cac file Master, xMaster, Company vào thư mục AmiBroker 
            Master.writeMaster(ref companies, folderPathTextBox.Text + "/AmiBroker");

            // Gan gia cua buoi chieu vao ngay hien tai trong lich su gia
            updateHistoryIntradayPrice(ref companies, folderPathTextBox.Text + "/AmiBroker");

            // writeDAT checks getFirstUse to decide whether a company's intraday file must be
            // downloaded again before rows are added.
            setFirstUse();
            
            // An empty checksum ends the polling; a folder change also ends it through the break
            // at the bottom of the loop.
            while (checksum != "")
            {
                String returnString = "";
                try
                {
                    DateTime startTime = DateTime.Now;

                    // lastIntradayDate goes into the request; writeDAT sets it to the newest row
                    // time it wrote, so each poll continues from there, and it is reset to
                    // "000000" after a folder change.
                    returnString = DownloadString(String.Format(URL_INTRADAY_REALTIME, lastIntradayDate));
                    
                    DateTime doneDownload = DateTime.Now;

                    // The reply must carry "date" in yyyyMMdd form, which writeDAT parses, and
                    // "data", an object mapping each symbol to an array of strings that writeDAT
                    // splits on '-' into time, price and volume.
                    JObject reply = JObject.Parse(returnString);
                    string currentDateStr = reply["date"].ToString();

                    DateTime doneParse = DateTime.Now;

                    JObject data = reply.Value<JObject>("data");
                    foreach (var detail in data)
                    {
                        string companySym = detail.Key;
                        dynamic companyJSONValue = detail.Value;
                        // Linear search over the company list for each symbol in the reply;
                        // symbols not in the list are ignored.
                        for (int i = 0; i < companies.Count; i++)
                        {
                            Company company = companies[i];
                            if (company.symbol == companySym)
                            {
                                var intradayLenTotal = companyJSONValue.Count;
                                String[] intradayDatas = new string[intradayLenTotal];
                                for (int j = 0; j < intradayLenTotal; j++)
                                {
                                    intradayDatas[j] = companyJSONValue[j];
                                }

                                // Rows are written only when the poll starts between 02:00 and
                                // 22:59 local time; outside that window the reply is downloaded
                                // and dropped.
                                if (startTime.Hour > 1 && startTime.Hour < 23)
                                {
                                    writeDAT(ref company, folderPathTextBox.Text + "/AmiBroker", currentDateStr, intradayDatas);
                                    writeDATMetaStockIntraday(ref company, currentDateStr, intradayDatas);
                                }
                                intradayDatas = null;
                                break;
                            }
                        }
                    
                    }

                    DateTime doneWriteDat = DateTime.Now;
         
                    // After each poll, every running process whose name contains "AmiBroker" is
                    // sent window message 14024 on its main window, and every Process object is
                    // disposed whether or not it matched.
                    Process[] processlist = Process.GetProcesses();

                
                    foreach (Process process in processlist)
                    {
                        if (process.ProcessName.Contains("AmiBroker"))
                        {
                            NativeMethod.SendMessage(process.MainWindowHandle, 14024u, IntPtr.Zero, IntPtr.Zero);
                        }
                        process.Dispose();
                    }

                    // The status label is set and the loop pauses 100 ms, so the poll rate is
                    // about one download and write cycle plus 100 ms.
                    SetControlPropertyThreadSafe(sttIntradayLb, "Text", STT_UPDATING_INTRADAY);
                    Thread.Sleep(100);
                    // Logs the start, download, parse and write times of this cycle as one
                    // dash-joined line.
                    logToFile("Check_Write_Intraday", startTime.ToString() + "-" + doneDownload.ToString() + "-" + doneParse.ToString() + "-" + doneWriteDat.ToString(), false);
                }
                catch (Exception ex)
                {
                    // On any failure, including a bad reply or a write error, the raw reply is
                    // logged and the loop waits a second before trying again.
                    SetControlPropertyThreadSafe(sttIntradayLb, "Text", STT_UPDATING_INTRADAY);
                    logToFile("WriteIntradayData", ex.Message, true);
                    logToFile("WriteIntraday Data", returnString, true);
                    Thread.Sleep(1000);

                }

                // Set by selectBT_Click when a new folder is chosen while this thread exists.
                if (changedPathIntraday)
                {
                    break;
                }
            }
            // After a folder change, the company state is reset and this loop ends. WriteStockData
            // waits for that and starts it again with the new company list, so the master and
            // data files are rebuilt under the new folder by one loop only.
            if (changedPathIntraday)
            {
                Master.reset(ref companies);
                lastIntradayDate = "000000";
                changedPathIntraday = false;
            }
        }

        /// <summary>
        /// Startup sequence: the company list is loaded first because the threads started below
        /// read it, then history and real-time prices are written in that order.
        /// </summary>
        private void WriteStockData()
        {
            try
            {
                SetControlPropertyThreadSafe(statusLB, "Text", STT_UPDATING_COMPANY_NAME);
                companies = getAllCompany();

                // The AmiBroker thread starts before the end-of-day prices are parsed, so it can
                // run while the rest of this method continues.
                amiThread = new Thread(new ThreadStart(WriteAmiData));
                amiThread.IsBackground = true;
                amiThread.Start();

                // The reply is a ';'-separated list of "symbol|volume|price|date" entries; entries
                // without exactly four fields are skipped, while a volume or price that fails to
                // parse throws and ends the whole method in the catch below.
                String retStr = DownloadString(URL_EOD_UPDATE);
                String[] retArr = retStr.Split(';');
                for (int i = 0; i < retArr.Length; i++)
                {
                    String tStr = retArr[i].Trim();
                    String[] datArr = tStr.Split('|');
                    if (datArr.Length != 4) continue;
                    String sym = datArr[0]; 
                    int vol = int.Parse(datArr[1]);
                    // Parsed with en-US culture, so '.' is the decimal separator whatever the
                    // machine's regional settings are.
                    float prc = float.Parse(datArr[2], CultureInfo.GetCultureInfo("en-US"));
                    string date = datArr[3];
                    // A later entry for the same symbol replaces the earlier one.
                    dcPrices[sym] = new DCPrice(vol, prc, date);
                }

                intradayThread = new Thread(new ThreadStart(WriteIntradayData));
                intradayThread.IsBackground = true;
                intradayThread.Start();

                // The field now refers to the MetaStock thread; selectBT_Click only checks it for
                // null.
                intradayThread = new Thread(new ThreadStart(WriteMetaStockData));
                intradayThread.IsBackground = true;
                intradayThread.Start();

                // === Write cac file Master, xMaster, Company vào thư mục AmiBroker 
                XMaster.writeXMaster(ref companies, folderPathTextBox.Text + "/AmiBroker");

                // Full history is written before the first real-time update so the real-time bars
                // land after it.
                SetControlPropertyThreadSafe(statusLB, "Text", STT_UPDATING_HISTORY_PRICE);
                // === Download toan bo intraday history
                updateHistoryPrice(ref companies, folderPathTextBox.Text + "/AmiBroker");

                // === Download realtime intraday hien tại vào cuối file
                SetControlPropertyThreadSafe(statusLB, "Text", STT_UPDATING_REALTIME_PRICE + " " + DateTime.Now.ToString("HH:mm"));
                updateRealtimePrice(ref companies, folderPathTextBox.Text + "/AmiBroker");

                // Repeats the real-time update every 500 ms plus the time the update takes, until
                // checksum is empty or the folder changes.
                while (checksum != "")
                {
                    updateRealtimePrice(ref companies, folderPathTextBox.Text + "/AmiBroker");
                    SetControlPropertyThreadSafe(statusLB, "Text", STT_UPDATING_REALTIME_PRICE + " " + DateTime.Now.ToString("HH:mm"));
                    Thread.Sleep(500);

                    if (changedPath)
                    {
                        break;
                    }
                }
                if (changedPath)
                {
                    changedPath = false;
                    // The new folder's files have no real-time bar yet, so the cursor starts over.
                    lastEODDate = "0";
                    // Waits for WriteIntradayData to reset the company state and clear its flag,
                    // so the rebuild below starts from a clean list; if no intraday thread was
                    // started, the flag stays false and there is no wait.
                    while (changedPathIntraday)
                    {
                        Thread.Sleep(100);
                    }
                    // Restarts the whole sequence for the new folder: reloads companies and starts
                    // new threads; each folder change adds one nested call.
                    WriteStockData();
                }
            }
            catch (Exception ex)
            {
                // An exception ends this method, but threads it already started keep running.
                logToFile("WriteStockData  ", ex.Message, true);
            }
        }

        private void setStatusCompany(String company)
        {
            SetControlPropertyThreadSafe(statusLB, "Text", STT_UPDATING_PROGRESS + company);
        }
        private void setStatusCompanyDC(String company)
        {
            SetControlPropertyThreadSafe(statusLB, "Text", STT_UPDATING_DC_PROGRESS + company);
        }

        /// <summary>
        /// From a background thread, Invoke blocks until the UI thread runs this same method; there
        /// the property is set by name through reflection, so an unknown name or a wrong value type
        /// throws, and Invoke passes that exception back to the calling thread.
        /// </summary>
        public static void SetControlPropertyThreadSafe(Control control, string propertyName, object propertyValue)
        {
            if (control.InvokeRequired)
            {
                control.Invoke(new SetControlPropertyThreadSafeDelegate(SetControlPropertyThreadSafe), new object[] { control, propertyName, propertyValue });
            }
            else
            {
                control.GetType().InvokeMember(propertyName, System.Reflection.BindingFlags.SetProperty, null, control, new object[] { propertyValue });
            }
        }


        private void DataFeedForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            Application.Exit();
        }

        private void CloseBT_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// Only a path different from the current one has any effect; each loop's stop flag is set
        /// only if its thread has already been created.
        /// </summary>
        private void selectBT_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                if (fbd.ShowDialog() == DialogResult.OK)
                {
                    if (folderPathTextBox.Text != fbd.SelectedPath)
                    {
                        folderPathTextBox.Text = fbd.SelectedPath;
                        setSavePath(folderPathTextBox.Text);

                        // The log file moves with the chosen folder.
                        FILE_LOG = folderPathTextBox.Text + "\\\\log.data";

                        if (startThread != null)
                        {
                            changedPath = true;
                        }

                        if (intradayThread != null)
                        {
                            changedPathIntraday = true;
                        }
                    }
                }
            }
        }

        private void chatBT_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://vendor.example/");
        }

        private void askBT_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://vendor.example/");
        }

        private void minimizeBT_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }

        private void startButton_MouseHover(object sender, EventArgs e)
        {
            startButton.BackgroundImage = Properties.Resources.design_mainform_startBT_select;
        }
        private void startButton_MouseLeave(object sender, EventArgs e)
        {
            startButton.BackgroundImage = Properties.Resources.design_mainform_startBT;
        }

        /// <summary>
        /// Minimizing hides the form and shows the tray icon with a 500 ms balloon; a double-click
        /// on the icon restores it, and returning to Normal hides the icon again.
        /// </summary>
        private void DataFeedForm_Resize(object sender, EventArgs e)
        {
            this.notifyIcon.BalloonTipTitle = "WELRERIX Live Data";
            this.notifyIcon.BalloonTipText = "Bạn có thể bật lại WELRERIX  Live Data từ khay hệ thống";
            if (FormWindowState.Minimized == WindowState)
            {
                notifyIcon.Visible = true;
                notifyIcon.ShowBalloonTip(500);
                this.Hide();
            }

            else if (this.WindowState == FormWindowState.Normal)
            {
                notifyIcon.Visible = false;
            }
        }

        private void notifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            Show();
            this.WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// The tooltip shows the full folder path, which may not fit in the text box.
        /// </summary>
        private void folderPathTextBox_MouseHover(object sender, EventArgs e)
        {
            toolTip1.AutoPopDelay = 5000;
            toolTip1.InitialDelay = 1000;
            toolTip1.ReshowDelay = 500;
            toolTip1.ShowAlways = true;

            toolTip1.SetToolTip(this.folderPathTextBox, folderPathTextBox.Text);
        }

        private void logoutBt_Click(object sender, EventArgs e)
        {
            parentForm.backToParentForm("");
        }

        private void pluginBT_Click(object sender, EventArgs e)
        {
            InstallExtensionForm installForm = new InstallExtensionForm();
            installForm.Show();
        }

        private void amiBt_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://vendor.example/AmiBroker_vendor.zip");
        }

        private void button1_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://vendor.example/");
        }

        // Ghi du lieu intraday vao AmiBroker
        public void writeDAT(ref Company company, String folderPath, String currentDateStr, String[] intradayDatas = null)
        {
            //Lay ngay hien tai
            DateTime currentDate = DateTime.ParseExact(currentDateStr, "yyyyMMdd", CultureInfo.InvariantCulture);

            // Each record is 16 bytes: date, time, price and volume as 4-byte MBF floats at
            // offsets 0, 4, 8 and 12; the record at offset 0 is a header whose bytes 2 and 3 hold
            // the record count.
            String fileIntradayToSave = String.Format("{0}\\intraday\\{1}\\F{2}.DAT", folderPath, company.intradayPath, company.intradayFileNumber);
            string pathMasterIntraday = String.Format("{0}\\intraday\\{1}\\MASTER", folderPath, company.intradayPath);

            // Mở file Intraday ra, dòng cuối cùng là thời gian gần nhất, neu dong cuoi qua cu, download lai
            if (!File.Exists(fileIntradayToSave) || getFirstUse() || intradayDatas == null)
            {
                // The file is rebuilt from the server when it is missing, on first use, or when no
                // rows were passed; if that fails nothing is written.
                bool rtn = reDownloadIntraday(ref company, folderPath);

                if (!rtn)
                {
                    return;
                }
            }
            else
            {
                long length = new FileInfo(fileIntradayToSave).Length;
                // A length that is not a multiple of 16 means a cut-off record, so the file is
                // rebuilt rather than appended to.
                if (length % 16 != 0)
                {
                    bool rt = reDownloadIntraday(ref company, folderPath);
                    if (!rt)
                    {
                        return;
                    }
                }
            }

            // The re-download may still leave no file, in which case there is nothing to update.
            if (!File.Exists(fileIntradayToSave))
            {
                return;
            }
            long fileLength = new FileInfo(fileIntradayToSave).Length;

            //Lấy 4 bytes thời gian dòng cuối cùng của file lịch sử
            byte[] lastRecordBytes = readBytesFromFiles(fileIntradayToSave, 4, (int)(fileLength - 16));

            // Reads the date field of the last record, which starts 16 bytes before the end of the
            // file.
            float tempDate = CommonFunction.ConvertMbf4ToFloat(lastRecordBytes);
            lastRecordBytes = null;
                if (intradayDatas == null)
                {
                    // Neu file intraday sai lệch download lại
                if (((int)tempDate + 1 < int.Parse(currentDateStr)) && DateTime.Now.DayOfWeek != DayOfWeek.Sunday && DateTime.Now.DayOfWeek != DayOfWeek.Saturday)
                {
                    bool rtn = reDownloadIntraday(ref company, folderPath);
                    if (!rtn)
                    {
                        return;
                    }
                }
   
            }
            // get previous time if exist
            if (company.intradayOffset == 0)
            {
                // Walks back in 16-byte steps from the last record while its date equals today's
                // date (records count years from 1900, so yyyyMMdd less 19000000). This leaves
                // intradayOffset at the first record of today, so today's rows are rewritten in
                // place rather than appended twice. Offset 0 is never read as a record.
                for (Int64 i = fileLength - 16; i >= 16; i -= 16)
                {
                    byte[] recordBytes = readBytesFromFiles(fileIntradayToSave, 4, (int)i);
                    tempDate = CommonFunction.ConvertMbf4ToFloat(recordBytes);
                    recordBytes = null;
                    if (int.Parse(currentDateStr) - 19000000 == (int)tempDate)
                    {
                        company.intradayOffset = i;
                    }else
                    {
                        break;
                    }
                }
            }
            // No record for today was found, so new rows are appended at the end of the file.
            if(company.intradayOffset == 0)
            {
                company.intradayOffset = fileLength;
            }
            if (intradayDatas != null && intradayDatas.Length > 0)
            {
                // Each row is encoded at slot j, so skipped rows leave zero-filled slots at their
                // own positions.
                byte[] encoded = new byte[intradayDatas.Length * 16]; // Moi dòng 16 bytes

                int skipped = 0;
                string lastTime = "";
                for (int j = 0; j < intradayDatas.Length; j++)
                {
                    String[] intradayItem = intradayDatas[j].Split('-');

                    // tim vi tri tu time
                    if (int.Parse(company.lastTimeIntraday) >= int.Parse(intradayItem[0]))
                    {
                        skipped++;
                        continue;
                    }
                    lastTime = intradayItem[0];
                    
                    // Ngay hom nay
                    CommonFunction.replaceByte(ref encoded, CommonFunction.ConvertFloatToMbf4(CommonFunction.DateToSingle(currentDate)), j*16);
                    //Thời gian
                    CommonFunction.replaceByte(ref encoded, CommonFunction.timeToMBFByte(intradayItem[0]), 4 + j * 16);
                    //Giá mở
                    CommonFunction.replaceByte(ref encoded, (CommonFunction.ieeeFloatToMBFByte(float.Parse(intradayItem[1], CultureInfo.GetCultureInfo("en-US")))), 8 + j * 16);
                    //Khối lượng
                    CommonFunction.replaceByte(ref encoded, CommonFunction.ieeeFloatToMBFByte(float.Parse(intradayItem[2], CultureInfo.GetCultureInfo("en-US"))), 12 + j * 16);
                }
                // Copying from skipped*16 drops the first skipped slots, which matches the skipped
                // rows only when rows arrive in ascending time; for example, 5 rows with the first
                // 2 old leave 3 records of 48 bytes.
                if (intradayDatas.Length > skipped)
                {
                    byte[] toWriteAR = new byte[(intradayDatas.Length - skipped) * 16];
                    Buffer.BlockCopy(encoded, skipped * 16, toWriteAR, 0, toWriteAR.Length); // chép vùng nhớ mới

                    // Remove empty data at start
                    int emptyBytes = 0;
                    // Drops leading records that are blank (bytes 2 to 15 zero and byte 0 or 1
                    // zero) and stops at the first record that is not blank; blank records after
                    // that are kept.
                    for (; emptyBytes < toWriteAR.Length; emptyBytes += 16){
                        if ((toWriteAR[emptyBytes] == 0 || toWriteAR[emptyBytes + 1] == 0) &&
                            toWriteAR[emptyBytes + 2] == 0 && toWriteAR[emptyBytes + 3] == 0 && toWriteAR[emptyBytes + 4] == 0 &&
                            toWriteAR[emptyBytes + 5] == 0 && toWriteAR[emptyBytes + 6] == 0 && toWriteAR[emptyBytes + 7] == 0 &&
                            toWriteAR[emptyBytes + 8] == 0 &&
                            toWriteAR[emptyBytes + 9] == 0 && toWriteAR[emptyBytes + 10] == 0 && toWriteAR[emptyBytes + 11] == 0 &&
                            toWriteAR[emptyBytes + 12] == 0 && toWriteAR[emptyBytes + 13] == 0 && toWriteAR[emptyBytes + 14] == 0 && 
                            toWriteAR[emptyBytes + 15] == 0
                            )
                        {
                            continue;
                        }
                        break;
                    }

                    // If every record was blank, nothing is written and the offset and times stay
                    // as they were.
                    if(toWriteAR.Length > emptyBytes)
                    {
                        byte[] tempAR = new byte[toWriteAR.Length - emptyBytes];
                        Buffer.BlockCopy(toWriteAR, emptyBytes, tempAR, 0, tempAR.Length);
                        // Overwrites the file from intradayOffset onward. Only a write that
                        // succeeded advances the offset and times, so the next poll continues
                        // after the bytes written.
                        if (!SaveBytesToFile(fileIntradayToSave, company.intradayOffset, tempAR))
                            return;
                        // lastIntradayDate is shared by all companies, so after a poll it holds
                        // the time from the last company that wrote rows.
                        if (lastTime != "")
                        {
                            company.lastTimeIntraday = lastTime;
                            lastIntradayDate = lastTime;
                        }
                        // Example: an offset of 1600 after writing 3 records becomes 1648.
                        company.intradayOffset = company.intradayOffset + tempAR.Length;
                        encoded = null;
                        toWriteAR = null;
                        tempAR = null;

                        // Update master
                        long fileLen = new FileInfo(fileIntradayToSave).Length;
                        //Lấy 4 bytes thời gian dòng cuối cùng của file lịch sử
                        byte[] lastDateBytes = readBytesFromFiles(fileIntradayToSave, 4, (int)(fileLen - 16));
                        float lastDate = CommonFunction.ConvertMbf4ToFloat(lastDateBytes);

                        byte[] firstDateBytes = readBytesFromFiles(fileIntradayToSave, 4, (16));
                        float firstDate = CommonFunction.ConvertMbf4ToFloat(firstDateBytes);

                        
                        // The MASTER entry gets the record count without the header, e.g. a
                        // 1648-byte file gives 102, with the first date read from the record at
                        // offset 16 and the last from the final record; either date above 1000000
                        // is reduced by 1000000.
                        editMaster(pathMasterIntraday, company.symbol, (int)(fileLen / 16) - 1, ((int)(firstDate > 1000000 ? firstDate - 1000000 : firstDate )).ToString(), ((int)( lastDate > 1000000 ? lastDate- 1000000 : lastDate)).ToString());
                        lastDateBytes = null;
                        firstDateBytes = null;

                        // Update the record count (16-byte records, the header included)
                        if (company.intradayOffset > 32)
                        {
                            // Example: offset 1648 gives a count of 103, written as a short at
                            // byte 2; this runs only when the offset is above 32, that is, past
                            // the header and one record.
                            byte[] recordCountBytes = CommonFunction.intToShort((int)(company.intradayOffset / 16));
                            SaveBytesToFile(fileIntradayToSave, 2, recordCountBytes);
                        }
                    }
                } 
            }
        }
		
    }

}
