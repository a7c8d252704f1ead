/*
 * Checks how DataFeedForm and Master write intraday MetaStock files, using the Feed's local sample
 * data. History runs the setup the intraday writer does before its loop and returns the companies.
 * Each test then calls writeDAT or a related method and checks the DAT bytes and the MASTER entry
 * that MasterEntry reads back. Each test builds its own Feed, so no test sees another test's
 * files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RenneBex.encrypt;
using RenneBex.io;
using RenneBex.objects;
using Xunit;

namespace RenneBex.Tests
{
    public class IntradayTests
    {
        /// <summary>
        /// Today as yyyyMMdd, the form writeDAT takes. It is computed once, so a run that crosses
        /// midnight keeps the first day.
        /// </summary>
        static readonly string Today = DateTime.Now.ToString("yyyyMMdd");
        /// <summary>
        /// Each row is time (HHmmss), price and volume. The third row is the last one written, so
        /// it ends up as the last bar and in lastIntradayDate.
        /// </summary>
        static readonly string[] Rows = { "090000-121.0-1000", "090100-121.5-2500", "090200-121.8-1200" };

        // WriteIntradayData's steps before its real-time loop.
        static List<Company> History(Feed feed, out DataFeedForm form)
        {
            form = feed.MainForm();
            var companies = form.getAllCompany();
            Master.writeMaster(ref companies, feed.AmiBroker);
            form.updateHistoryIntradayPrice(ref companies, feed.AmiBroker);
            // setFirstUse is private, so the test calls it through reflection.
            Priv.Call(form, "setFirstUse");
            return companies;
        }

        // The record count and the first and last date (YYMMDD) that MASTER keeps for a symbol.
        static float[] MasterEntry(string master, string symbol)
        {
            // MASTER holds 53-byte records behind a 53-byte header, so record k starts at 53 * k;
            // for example, the second record starts at byte 106. In each record, byte 3 is read as
            // the count, bytes 25 and 29 hold the first and last dates as MBF floats, and bytes 36
            // to 49 hold the space-padded symbol. The method returns null when no record matches.
            byte[] bytes = File.ReadAllBytes(master);
            for (int at = 53; at < bytes.Length; at += 53)
                if (System.Text.Encoding.ASCII.GetString(bytes, at + 36, 14).Trim() == symbol)
                    return new[] { bytes[at + 3], CommonFunction.ConvertMbf4ToFloat(bytes.Skip(at + 25).Take(4).ToArray()), CommonFunction.ConvertMbf4ToFloat(bytes.Skip(at + 29).Take(4).ToArray()) };
            return null;
        }

        [Fact]
        public void WriteMasterPutsAtMost255FilesInAFolder()
        {
            using (var feed = new Feed())
            {
                // Three hundred companies all have "1" as the fourth constructor argument.
                var companies = Enumerable.Range(0, 300).Select(i => new Company(i.ToString(), "S" + i, "Mã " + i, "1", false, false, false)).ToList();
                Master.writeMaster(ref companies, feed.AmiBroker);
                // The first 255 files go in folder 1 and the other 45 in folder 2, so
                // companies[299] is file 299 - 255 + 1 = 45.
                Assert.Equal(new[] { "1", "2" }, companies.Select(c => c.intradayPath).Distinct());
                Assert.Equal(45, companies[299].intradayFileNumber);
                string master = feed.AmiBroker + "/intraday/2/MASTER";
                // The MASTER in folder 2 is 46 * 53 bytes: the header plus 45 records.
                Assert.Equal(46 * 53, new FileInfo(master).Length);

                // editMaster takes the count and the first and last dates as YYMMDD strings, and
                // MasterEntry reads them back as floats.
                Priv.Call(feed.MainForm(), "editMaster", master, "S299", 7, "261211", "261213");
                Assert.Equal(new float[] { 7, 261211, 261213 }, MasterEntry(master, "S299"));
                // The false argument is passed as shown; the test expects S299 to map to F45.DAT
                // in the same folder as the MASTER.
                Master.readOldMasterMetaStock(ref companies, master, false);
                Assert.Equal(Path.Combine(feed.AmiBroker + "/intraday/2", "F45.DAT"), companies[299].intradayMetastockPath);
            }
        }

        [Fact]
        public void HistoryPutsEachDatInPlaceWithItsMasterCount()
        {
            using (var feed = new Feed())
            {
                var companies = History(feed, out var form);
                // A second pass finds the last pass's files in temp.
                var again = new System.Threading.Thread(() => form.updateHistoryIntradayPrice(ref companies, feed.AmiBroker)) { IsBackground = true };
                again.Start();
                // Join(30000) fails the test instead of hanging it if the second pass blocks.
                Assert.True(again.Join(30000));
                Assert.Equal(File.ReadAllBytes(feed.Data + "/intraday/FPT.DAT"), File.ReadAllBytes(feed.AmiBroker + "/intraday/1/F1.DAT"));
                // The sample F1.DAT is 6 * 16 bytes: a header and 5 bars. The MASTER count is the
                // bar count, so it is 5.
                Assert.Equal(new float[] { 5, 261211, 261211 }, MasterEntry(feed.AmiBroker + "/intraday/1/MASTER", "FPT"));
            }
        }

        [Fact]
        public void RealtimeRowsAreAppendedAfterTheLastTimeWritten()
        {
            using (var feed = new Feed())
            {
                var fpt = History(feed, out var form)[0];
                string dat = feed.AmiBroker + "/intraday/1/F1.DAT";
                // The first call writes two rows. The second call passes all three but appends
                // only the row after the last time written, so the file grows by 3 bars, not 5.
                form.writeDAT(ref fpt, feed.AmiBroker, Today, Rows.Take(2).ToArray());
                form.writeDAT(ref fpt, feed.AmiBroker, Today, Rows);
                Assert.Equal(6 * 16 + 3 * 16, new FileInfo(dat).Length);
                // The short at offset 2 counts records including the header: 1 + 5 + 3 = 9.
                Assert.Equal(9, BitConverter.ToInt16(File.ReadAllBytes(dat), 2));
                // A 16-byte bar reads as four floats: the date as yyyyMMdd - 19000000, the time as
                // an HHmmss number, the price and the volume.
                Assert.Equal(new float[] { int.Parse(Today) - 19000000, 90200, 121.8f, 1200 }, StockDataTests.Bar(dat, -1, 16));
                // The count is 5 + 3 = 8, the first date is unchanged, and the last date becomes
                // YYMMDD, which is yyyyMMdd - 20000000 for years from 2000.
                Assert.Equal(new float[] { 8, 261211, int.Parse(Today) - 20000000 }, MasterEntry(feed.AmiBroker + "/intraday/1/MASTER", "FPT"));
                // The field holds "090200", the time of the last row written.
                Assert.Equal("090200", Priv.Get<string>(form, "lastIntradayDate"));
            }
        }

        [Fact]
        public void TodaysRowsAreRewrittenInPlaceNotAddedTwice()
        {
            using (var feed = new Feed())
            {
                var fpt = History(feed, out var form)[0];
                string dat = feed.AmiBroker + "/intraday/1/F1.DAT";
                form.writeDAT(ref fpt, feed.AmiBroker, Today, Rows);
                byte[] written = File.ReadAllBytes(dat);

                // A restart starts from fresh company state over the same files.
                var again = form.getAllCompany();
                Master.writeMaster(ref again, feed.AmiBroker);
                fpt = again[0];
                form.writeDAT(ref fpt, feed.AmiBroker, Today, Rows);
                Assert.Equal(written, File.ReadAllBytes(dat));
            }
        }

        [Fact]
        public void ABrokenDatIsTakenAgainFromTemp()
        {
            using (var feed = new Feed())
            {
                var fpt = History(feed, out var form)[0];
                string dat = feed.AmiBroker + "/intraday/1/F1.DAT";
                // The three extra bytes leave the length off a multiple of 16.
                File.AppendAllText(dat, "xyz");
                form.writeDAT(ref fpt, feed.AmiBroker, Today, Rows.Take(1).ToArray());
                byte[] bytes = File.ReadAllBytes(dat);
                // writeDAT takes the copy the history pass left in temp, then adds the one row:
                // the bars match the served file, and the total is 7 * 16 = header + 5 + 1.
                Assert.Equal(File.ReadAllBytes(feed.Data + "/intraday/FPT.DAT").Skip(16), bytes.Skip(16).Take(80));
                Assert.Equal(7 * 16, bytes.Length);

                // With no copy in temp, as updateHistoryPrice leaves it, the file is kept.
                Directory.Delete(feed.AmiBroker + "/temp/intraday", true);
                File.AppendAllText(dat, "xyz");
                form.writeDAT(ref fpt, feed.AmiBroker, Today, Rows);
                Assert.Equal(bytes.Concat(new byte[] { 120, 121, 122 }), File.ReadAllBytes(dat));
            }
        }

        [Fact]
        public void MetaStockArchiveIsMappedToTheCompanies()
        {
            using (var feed = new Feed())
            {
                var form = feed.MainForm();
                Priv.Control<TextBox>(form, "folderPathTextBox").Text = feed.Folder;
                var companies = form.getAllCompany();
                Priv.Set(form, "companies", companies);
                // The test creates AmiBroker/temp before the call.
                Directory.CreateDirectory(feed.AmiBroker + "/temp");
                Priv.Call(form, "WriteMetaStockData");
                string metaStock = Path.GetFullPath(feed.Folder + "/MetaStock");
                // GetFullPath puts both sides in the same form before comparing.
                Assert.Equal(metaStock + "/EOD/F1.DAT", Path.GetFullPath(companies[0].eodMetastockPath));
                Assert.Equal(metaStock + "/EOD/F2.DAT", Path.GetFullPath(companies[1].eodMetastockPath));
                Assert.Equal(metaStock + "/Intraday/F1.DAT", Path.GetFullPath(companies[0].intradayMetastockPath));
                // An empty string marks a company with no file in that part of the archive.
                Assert.Equal("", companies[1].intradayMetastockPath);
                Assert.Equal("", companies[2].eodMetastockPath);
            }
        }

        [Fact]
        public void MetaStockCopyGetsTheRealtimeRowsAndBar()
        {
            using (var feed = new Feed())
            {
                // Start builds the MetaStock copy along with the AmiBroker files.
                var form = StockDataTests.Start(feed);
                var companies = Priv.Get<List<Company>>(form, "companies");
                var fpt = companies[0];
                string dat = feed.Folder + "/MetaStock/Intraday/F1.DAT";
                form.writeDATMetaStockIntraday(ref fpt, Today, Rows.Take(2).ToArray());
                // This follows the same append rule as the AmiBroker DAT: 3 new bars, a header
                // count of 9, a last time of 90200 and a MASTER count of 8.
                form.writeDATMetaStockIntraday(ref fpt, Today, Rows);
                Assert.Equal(6 * 16 + 3 * 16, new FileInfo(dat).Length);
                Assert.Equal(9, BitConverter.ToInt16(File.ReadAllBytes(dat), 2));
                Assert.Equal(90200f, StockDataTests.Bar(dat, -1, 16)[1]);
                Assert.Equal(8f, MasterEntry(feed.Folder + "/MetaStock/Intraday/MASTER", "FPT")[0]);

                string eod = feed.Folder + "/MetaStock/EOD/F1.DAT";
                // updateRealtimePrice also writes today's 28-byte bar of seven MBF floats into the
                // MetaStock EOD copy, giving a file of 7 records.
                form.updateRealtimePrice(ref companies, feed.AmiBroker);
                Assert.Equal(7 * 28, new FileInfo(eod).Length);
                Assert.Equal(new float[] { int.Parse(Today) - 19000000, 121.5f, 123.5f, 121.25f, 123f, 1875000f, 0 }, StockDataTests.Bar(eod, -1, 28));
            }
        }
    }
}
