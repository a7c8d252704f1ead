/*
 * Checks the end-of-day side of the program: the company list and file numbers from getAllCompany,
 * Start's copying of the archive and its XMASTER index, today's bar being written and then
 * rewritten, a folder change during a run, the history branch for files already present, and the
 * MBF conversions. Start and Bar are shared with IntradayTests. Values are read back as MBF floats
 * because that is the form the MetaStock files store.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using RenneBex.encrypt;
using RenneBex.objects;
using Xunit;

namespace RenneBex.Tests
{
    public class StockDataTests
    {
        /// <summary>
        /// The date in year-1900 form, as DateToSingle makes it: for any year from 2000 it is 1
        /// followed by yyMMdd.
        /// </summary>
        static readonly int Today = (DateTime.Now.Year - 1900) * 10000 + DateTime.Now.Month * 100 + DateTime.Now.Day;

        // Presses Start as the program does, in the feed's folder, and waits for the threads it
        // starts. With no session checksum the real-time loops are left out.
        public static DataFeedForm Start(Feed feed)
        {
            // Removing firstUse makes Start do a first-use run. The false argument keeps
            // DeleteValue from throwing when the value is absent.
            using (var key = Registry.CurrentUser.CreateSubKey(@"Software\RenneBex"))
                key.DeleteValue("firstUse", false);
            var form = feed.MainForm();
            Priv.Control<TextBox>(form, "folderPathTextBox").Text = feed.Folder;
            Priv.Call(form, "WriteStockData");
            // WriteStockData starts intradayThread, and the test waits up to 30 seconds for it to
            // finish.
            Assert.True(Priv.Get<Thread>(form, "intradayThread").Join(30000));
            // Start is complete once the first-use flag reads false again.
            Assert.True(Priv.Within(30, () => !(bool)Priv.Call(form, "getFirstUse")));
            return form;
        }

        public static float[] Bar(string file, int index, int size)
        {
            byte[] bytes = File.ReadAllBytes(file);
            // A negative index counts from the end. For example, with 28-byte records in a
            // 196-byte file, index -1 starts at 196 - 28 = 168.
            int at = index < 0 ? bytes.Length + index * size : index * size;
            // Each record reads as size / 4 MBF floats.
            return Enumerable.Range(0, size / 4).Select(i => CommonFunction.ConvertMbf4ToFloat(bytes.Skip(at + i * 4).Take(4).ToArray())).ToArray();
        }

        [Fact]
        public void GetAllCompanyNumbersTheFilesAndFillsTheTables()
        {
            using (var feed = new Feed())
            {
                var form = feed.MainForm();
                form.getAllCompany();
                // A folder change calls it again on the filled tables.
                var companies = form.getAllCompany();
                Assert.Equal(new[] { "FPT", "VNM", "HPG", "^GOLD", "CFPT2401", "CVNM2402", "VN30F2501" }, companies.Select(c => c.symbol));
                // Files are named by these numbers, so FPT's file is F268.MWD and VNM's is
                // F291.MWD.
                Assert.Equal(new[] { 268, 291, 3005, 4001, 5000, 5001, 6000 }, companies.Select(c => c.eodFileNumber));
                var exchange = Priv.Get<Dictionary<string, string>>(form, "hashStockExchange");
                // The exchange table is keyed by the lower-case symbol.
                Assert.Equal(new[] { "1", "1", "1", "5", "6", "6", "7" }, companies.Select(c => exchange[c.symbol.ToLower()]));
                Assert.Equal("Công ty Cổ phần FPT", Priv.Get<Dictionary<string, string>>(form, "hashStockName")["fpt"]);
                Assert.Equal(3, Priv.Get<Dictionary<string, string>>(form, "hashStockIcb").Count);
            }
        }

        [Fact]
        public void StartCopiesTheArchiveAndIndexesItInXMaster()
        {
            using (var feed = new Feed())
            {
                // CVNM2402 has no file in the archive, so its own file stays.
                byte[] own = File.ReadAllBytes(feed.Data + "/eod/FPT.MWD");
                File.WriteAllBytes(feed.AmiBroker + "/F5001.MWD", own);
                var form = Start(feed);
                Assert.Equal(own, File.ReadAllBytes(feed.AmiBroker + "/F5001.MWD").Take(own.Length));
                var companies = Priv.Get<List<Company>>(form, "companies");
                byte[] xmaster = File.ReadAllBytes(feed.AmiBroker + "/XMASTER");
                // XMASTER is a 150-byte header followed by one 150-byte record per company.
                Assert.Equal((companies.Count + 1) * 150, xmaster.Length);
                for (int i = 0; i < companies.Count; i++)
                {
                    int entry = (i + 1) * 150;
                    // Within a record: the NUL-padded symbol is at offset 1, the file number is a
                    // ushort at 65, and the first and last dates are ints at 104 and 108. Both
                    // dates are zero for a symbol with no archive file.
                    Assert.Equal(companies[i].symbol, System.Text.Encoding.ASCII.GetString(xmaster, entry + 1, 15).TrimEnd('\0'));
                    Assert.Equal(companies[i].eodFileNumber, BitConverter.ToUInt16(xmaster, entry + 65));
                    bool archived = File.Exists(feed.Data + "/eod/" + companies[i].symbol + ".MWD");
                    Assert.Equal(archived ? 20261207 : 0, BitConverter.ToInt32(xmaster, entry + 104));
                    Assert.Equal(archived ? 20261211 : 0, BitConverter.ToInt32(xmaster, entry + 108));
                }
                byte[] archive = File.ReadAllBytes(feed.Data + "/eod/FPT.MWD");
                byte[] mwd = File.ReadAllBytes(feed.AmiBroker + "/F268.MWD");
                // The archive is copied as the start of the file, and today's bar may follow it.
                Assert.Equal(archive, mwd.Take(archive.Length));
            }
        }

        [Fact]
        public void RealtimeAddsTodaysBarThenRewritesIt()
        {
            using (var feed = new Feed())
            {
                var form = Start(feed);
                string mwd = feed.AmiBroker + "/F268.MWD";
                // After Start, the file is 7 records of 28 bytes, and the last record is today's
                // bar.
                Assert.Equal(7 * 28, new FileInfo(mwd).Length);
                Assert.Equal(new float[] { Today, 121.5f, 123.5f, 121.25f, 123f, 1875000f, 0 }, Bar(mwd, -1, 28));

                string realtime = feed.Data + "/realtime_eod.json";
                // The close is the fifth float of the bar. The file's write time is moved a minute
                // ahead along with the edit.
                File.WriteAllText(realtime, File.ReadAllText(realtime).Replace("\"close\": 123.0", "\"close\": 124.5"));
                File.SetLastWriteTimeUtc(realtime, DateTime.UtcNow.AddMinutes(1));
                var companies = Priv.Get<List<Company>>(form, "companies");
                form.updateRealtimePrice(ref companies, feed.AmiBroker);
                // The length stays the same because today's bar is rewritten in place, not added
                // again.
                Assert.Equal(7 * 28, new FileInfo(mwd).Length);
                Assert.Equal(124.5f, Bar(mwd, -1, 28)[4]);
            }
        }

        [Fact]
        public void AFolderChangeRebuildsTheNewFolderWithOneWriter()
        {
            using (var feed = new Feed())
            {
                var form = feed.MainForm();
                // A non-empty checksum keeps the real-time loops running, so WriteStockData runs
                // on a background thread.
                Priv.Set(form, "checksum", "session");
                var folder = Priv.Control<TextBox>(form, "folderPathTextBox");
                folder.Text = feed.Folder;
                var start = new Thread(() => Priv.Call(form, "WriteStockData")) { IsBackground = true };
                start.Start();
                // Today's three FPT rows are written only from 02:00 to 22:59.
                int length = 6 * 16 + (DateTime.Now.Hour > 1 && DateTime.Now.Hour < 23 ? 3 * 16 : 0);
                string dat = "/AmiBroker/intraday/1/F1.DAT", other = Feed.NewFolder();
                Assert.True(Priv.Within(30, () => File.Exists(feed.Folder + dat) && new FileInfo(feed.Folder + dat).Length == length));

                folder.Text = other;
                // Both flags are set along with the new folder text, and the running loops must
                // rebuild the new folder.
                Priv.Set(form, "changedPath", true);
                Priv.Set(form, "changedPathIntraday", true);
                Assert.True(Priv.Within(30, () => File.Exists(other + dat) && new FileInfo(other + dat).Length == length));
                // If the files still match after two more seconds, no second writer added rows to
                // the new folder.
                Thread.Sleep(2000);
                // An empty checksum ends the loops, and Join checks that they stopped.
                Priv.Set(form, "checksum", "");
                Assert.Equal(File.ReadAllBytes(feed.Folder + dat), File.ReadAllBytes(other + dat));
                Assert.True(start.Join(10000));
            }
        }

        [Fact]
        public void CurrentFilesTakeThePerFileBranch()
        {
            using (var feed = new Feed())
            {
                var form = Start(feed);
                byte[] fpt = File.ReadAllBytes(feed.AmiBroker + "/F268.MWD");
                // The served FPT file is replaced and VNM's file is deleted. updateHistoryPrice
                // must leave F268.MWD as it was and copy only the missing F291.MWD again.
                File.WriteAllBytes(feed.Data + "/eod/FPT.MWD", new byte[56]);
                File.Delete(feed.AmiBroker + "/F291.MWD");
                var companies = Priv.Get<List<Company>>(form, "companies");
                form.updateHistoryPrice(ref companies, feed.AmiBroker);
                Assert.Equal(fpt, File.ReadAllBytes(feed.AmiBroker + "/F268.MWD"));
                Assert.Equal(File.ReadAllBytes(feed.Data + "/eod/VNM.MWD"), File.ReadAllBytes(feed.AmiBroker + "/F291.MWD"));
            }
        }

        [Fact]
        public void MbfConversionsMatchKnownBytes()
        {
            // MBF keeps a biased exponent in the last byte and the sign in the top bit of the
            // third byte: 1 is 0.1 (binary) * 2^1, so its exponent byte is 0x80 + 1.
            Assert.Equal(new byte[] { 0, 0, 0, 0x81 }, CommonFunction.ConvertFloatToMbf4(1f));
            Assert.Equal(new byte[] { 0, 0, 0x80, 0x81 }, CommonFunction.ieeeFloatToMBFByte(-1f));
            // 121.5 is 1111001.1 in binary, which is 0.11110011 * 2^7: the exponent byte is 0x87,
            // and the bits after the hidden leading one make 0x73.
            Assert.Equal(new byte[] { 0, 0, 0x73, 0x87 }, CommonFunction.ConvertFloatToMbf4(121.5f));
            // Zero maps to four zero bytes, and those bytes read back as zero.
            Assert.Equal(new byte[4], CommonFunction.ConvertFloatToMbf4(0f));
            Assert.Equal(121.5f, CommonFunction.ConvertMbf4ToFloat(new byte[] { 0, 0, 0x73, 0x87 }));
            Assert.Equal(0f, CommonFunction.ConvertMbf4ToFloat(new byte[4]));
            Assert.Equal(1261211f, CommonFunction.DateToSingle(new DateTime(2026, 12, 11)));
            // IntDateFromFloat adds 19000000 back to the year-1900 form.
            Assert.Equal(20261211, CommonFunction.IntDateFromFloat(1261211f));
            // timeToMBFByte reads an HHmmss string as a number.
            Assert.Equal(CommonFunction.ConvertFloatToMbf4(93000f), CommonFunction.timeToMBFByte("093000"));
            // These values must survive the round trip exactly.
            foreach (float value in new[] { 0.05f, 27.3f, 1875000f, -65.25f })
                Assert.Equal(value, CommonFunction.ConvertMbf4ToFloat(CommonFunction.ConvertFloatToMbf4(value)));
        }
    }
}
