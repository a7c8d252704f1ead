/*
 * Appends timed intraday records to a binary data file of 16-byte records, and keeps that symbol's
 * entry in the MASTER index file beside it in step. writeDATMetaStockIntraday locates where
 * today's records begin, builds one record per "time-value-value" line, drops skipped and empty
 * slots, and writes the rest at the company's offset. It then refreshes the MASTER entry through
 * editMaster and updates the header's record count. reDownloadIntraday replaces a data file from a
 * temp copy and refreshes its MASTER entry the same way. The Company passed by ref holds state
 * carried between calls: the write offset and the last written time.
 */
using System;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.IO;
using RenneBex.encrypt;
using RenneBex.io;
using RenneBex.objects;
using System.Globalization;
using System.Collections.Concurrent;

namespace RenneBex
{
    public partial class DataFeedForm : Form
    {
        /// <summary>
        /// Returns early, with nothing written, when the path is empty, the file is missing or
        /// intradayDatas is null. Otherwise it overwrites from company.intradayMetastockOffset and
        /// advances that offset and company.lastTimeMetastockIntraday for the next call.
        /// </summary>
        public void writeDATMetaStockIntraday(ref Company company, string currentDateStr, string[] intradayDatas = null)
        {
            // ParseExact throws unless currentDateStr is exactly yyyyMMdd, and this runs before
            // any of the early returns.
            DateTime currentDate = DateTime.ParseExact(currentDateStr, "yyyyMMdd", CultureInfo.InvariantCulture);

            #region do meta stock

            string intradayMSPath = company.intradayMetastockPath;
            if (intradayMSPath == "")
                return;
            // MASTER is looked up in the same folder as the data file.
            string masterMsFile = String.Format(@"{0}\MASTER", Path.GetDirectoryName(intradayMSPath));
            if (!File.Exists(intradayMSPath) || intradayDatas == null)
                return;

            long currentSize = new FileInfo(intradayMSPath).Length;

            // currentSize - 16 is the start of the last 16-byte record, whose first 4 bytes hold
            // its date.
            byte[] last4byteFile = readBytesFromFiles(intradayMSPath, 4, (int)(currentSize - 16));

            float lastFloatDate = CommonFunction.ConvertMbf4ToFloat(last4byteFile);
            last4byteFile = null;

            // An offset of 0 means today's start is not known yet. The scan walks back from the
            // last record while dates equal today, and it stops at offset 16 so record 0 (the
            // header) is never read. The offset ends on the earliest of today's trailing records,
            // so today's bars are rewritten in place. If the last record is from another day, the
            // loop breaks at once and the offset stays 0.
            if (company.intradayMetastockOffset == 0)
            {
                for (long i = currentSize - 16; i >= 16; i -= 16)
                {
                    byte[] byteOffset = readBytesFromFiles(intradayMSPath, 4, (int)i);
                    float floatDateOffset = CommonFunction.ConvertMbf4ToFloat(byteOffset);
                    byteOffset = null;

                    // The record date is truncated to an int and compared with the yyyyMMdd
                    // number less 19000000, e.g. "20240115" gives 1240115 as records keep it.
                    if (int.Parse(currentDateStr) - 19000000 == (int)floatDateOffset)
                    {
                        company.intradayMetastockOffset = i;
                    }
                    else
                    {
                        break;
                    }

                }
            }


            // When no record from today is found, writing appends at the end. For example, a
            // 160-byte file gives offset 160, which is record index 10.
            if (company.intradayMetastockOffset == 0)
                company.intradayMetastockOffset = currentSize;


            if (intradayDatas != null)
            {
                // Each input line gets a 16-byte slot at i * 16: the date at +0, the time at +4
                // and the two parsed values at +8 and +12.
                byte[] datToWrite = new byte[intradayDatas.Length * 16];
                int skipped = 0;
                string lastTime = "";

                for (int i = 0; i < intradayDatas.Length; i++) //loop minutes
                {
                    // Fields are split on '-', and the values are parsed with en-US rules, so a
                    // dot is the decimal separator.
                    string[] intradayItem = intradayDatas[i].Split(new string[] { "-" }, StringSplitOptions.None);
                    // Both times are compared as integers, so lastTimeMetastockIntraday must hold
                    // a numeric string. For example, with last "1030", an item "1015" is skipped
                    // and its slot stays all zeros.
                    if (int.Parse(company.lastTimeMetastockIntraday) >= int.Parse(intradayItem[0]))
                    {
                        skipped++;
                        continue;
                    }

                    lastTime = intradayItem[0];
                    CommonFunction.replaceByte(ref datToWrite, CommonFunction.ConvertFloatToMbf4(CommonFunction.DateToSingle(currentDate)), i * 16);
                    CommonFunction.replaceByte(ref datToWrite, CommonFunction.timeToMBFByte(intradayItem[0]), 4 + i * 16);
                    CommonFunction.replaceByte(ref datToWrite, CommonFunction.ieeeFloatToMBFByte(float.Parse(intradayItem[1], CultureInfo.GetCultureInfo("en-US"))), 8 + i * 16);
                    CommonFunction.replaceByte(ref datToWrite, CommonFunction.ieeeFloatToMBFByte(float.Parse(intradayItem[2], CultureInfo.GetCultureInfo("en-US"))), 12 + i * 16);
                    intradayItem = null;
                }

                #region lat lai nhung lenh ko co data
                // Skipped minutes leave zero-filled slots. Dropping the first skipped slots relies
                // on skipped minutes being the leading entries, which holds when times ascend.
                if (intradayDatas.Length > skipped)
                {
                    // For example, 5 lines with 2 skipped copy 48 bytes, starting from byte 32.
                    byte[] datToWrite2 = new byte[(intradayDatas.Length - skipped) * 16];
                    Buffer.BlockCopy(datToWrite, skipped * 16, datToWrite2, 0, datToWrite2.Length);

                    int i;
                    // Any further leading records that are empty are also passed over. A record
                    // counts as empty when bytes 2 to 15 are zero and byte 0 or byte 1 is zero. i
                    // stops at the first record with data, or at the array length.
                    for (i = 0; i < datToWrite2.Length; i += 16)
                    {
                        if ((datToWrite2[i] == 0 || datToWrite2[i + 1] == 0) && (datToWrite2[i + 2] == 0 && datToWrite2[i + 3] == 0 && datToWrite2[i + 4] == 0 && datToWrite2[i + 5] == 0 && datToWrite2[i + 6] == 0 && datToWrite2[i + 7] == 0 && datToWrite2[i + 8] == 0 && datToWrite2[i + 9] == 0 && datToWrite2[i + 10] == 0 && datToWrite2[i + 11] == 0 && datToWrite2[i + 12] == 0 && datToWrite2[i + 13] == 0 && datToWrite2[i + 14] == 0) && datToWrite2[i + 15] == 0)
                            continue;
                        else
                            break;
                    }

                    // Nothing is written, and no state changes, when every slot was skipped or
                    // empty.
                    if (datToWrite2.Length > i)
                    {
                        byte[] datToWrite3 = new byte[datToWrite2.Length - i];
                        Buffer.BlockCopy(datToWrite2, i, datToWrite3, 0, datToWrite3.Length);


                        // If the write fails, the method returns before the time and offset are
                        // advanced, so the next call retries from the same place.
                        if (!SaveBytesToFile(intradayMSPath, company.intradayMetastockOffset, datToWrite3))
                            return;

                        // lastTime is the time of the last line that was not skipped, taken in
                        // input order.
                        if (lastTime != "")
                        {
                            company.lastTimeMetastockIntraday = lastTime;
                            lastIntradayDate = lastTime;
                        }

                        // The offset now points past the written bytes. Because it is no longer 0,
                        // the next call skips the backward scan and continues from here.
                        company.intradayMetastockOffset += datToWrite3.Length;
                        datToWrite = null;
                        datToWrite2 = null;
                        datToWrite3 = null;


                        // The file is re-read after the write to get its new size and the dates of
                        // the first data record (offset 16) and the last record.
                        long mCurrentSize = new FileInfo(intradayMSPath).Length;
                        byte[] mLast4byteFile = readBytesFromFiles(intradayMSPath, 4, (int)(mCurrentSize - 16));
                        float mLastFloatMax = CommonFunction.ConvertMbf4ToFloat(mLast4byteFile);

                        byte[] mFirst4byteFile = readBytesFromFiles(intradayMSPath, 4, 16);
                        float mFirstFloatMin = CommonFunction.ConvertMbf4ToFloat(mFirst4byteFile);

                        // The count excludes the header record. Dates above 1000000 drop that
                        // amount, so 1240115 becomes 240115.
                        editMaster(masterMsFile, company.symbol, (int)mCurrentSize / 16 - 1, ((int)(mFirstFloatMin > 1000000 ? mFirstFloatMin - 1000000 : mFirstFloatMin)).ToString(), ((int)(mLastFloatMax > 1000000 ? mLastFloatMax - 1000000 : mLastFloatMax)).ToString());

                        mLast4byteFile = null;
                        mFirst4byteFile = null;

                        // The header field at byte 2 is refreshed with the record count (the
                        // header included) only once the file extends past two 16-byte records.
                        if (company.intradayMetastockOffset > 32)
                            SaveBytesToFile(intradayMSPath, 2, CommonFunction.intToShort((int)(company.intradayMetastockOffset / 16)));
                    }

                }

                #endregion

            }
            #endregion

        }
        /// <summary>
        /// Returns false when the temp copy is missing or any step throws, and logs the exception.
        /// Unlike writeDATMetaStockIntraday, it always subtracts 1000000 from both dates.
        /// </summary>
        private bool reDownloadIntraday(ref Company company, string folderPath)
        {

            try
            {
                string intradayTempFile = String.Format(@"{0}\temp\intraday\{1}.DAT", folderPath, company.symbol);
                string saveFile = String.Format(@"{0}\intraday\{1}\F{2}.DAT", folderPath, company.intradayPath, company.intradayFileNumber);
                // If the temp copy is missing, the old file is kept and false is returned.
                if (!File.Exists(intradayTempFile))
                    return false;
                // The old file is deleted first because File.Copy without overwrite throws when
                // the target exists.
                if (File.Exists(saveFile))
                    File.Delete(saveFile);

                if (File.Exists(intradayTempFile))
                    File.Copy(intradayTempFile, saveFile);

                string masterFilePath = String.Format(@"{0}\intraday\{1}\MASTER", folderPath, company.intradayPath);
                if (File.Exists(saveFile))
                {
                    // The inner handler tags MASTER-update errors "1", and the outer one tags copy
                    // errors "2", so the log shows which stage failed.
                    try
                    {
                        long currentSize = new FileInfo(saveFile).Length;
                        byte[] last4byteFile = readBytesFromFiles(saveFile, 4, (int)(currentSize - 16));
                        float lastFloatMax = CommonFunction.ConvertMbf4ToFloat(last4byteFile);

                        byte[] first4byteFile = readBytesFromFiles(saveFile, 4, 16);
                        float firstFloatMin = CommonFunction.ConvertMbf4ToFloat(first4byteFile);

                        editMaster(masterFilePath, company.symbol, (int)currentSize / 16 - 1, ((int)(firstFloatMin - 1000000)).ToString(), ((int)(lastFloatMax - 1000000)).ToString());
                        last4byteFile = null;
                        first4byteFile = null;
                    }
                    catch (Exception ex)
                    {
                        logToFile("reDownloadIntraday 1 " + company.symbol + " ", ex.Message, true);
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                logToFile("reDownloadIntraday 2 " + company.symbol + " ", ex.Message, true);
                return false;
            }

            return true;

        }
        /// <summary>
        /// Scans MASTER records from index 1, skipping record 0 as the header. It reads 14
        /// characters at +36 as the symbol, then trims them and removes NULs. On the first match it
        /// writes the count at +3, the start date at +25 and the end date at +29. HNX also matches
        /// HNXINDEX, and UPCOM matches UPINDEX. With no match nothing is written, and errors are
        /// logged instead of thrown.
        /// </summary>
        private void editMaster(string masterFilePath, string symbol, int candleCount, string startDate, string endDate)
        {
            try
            {
                symbol = symbol.Trim();
                if (File.Exists(masterFilePath))
                {
                    long masterFileSize = new FileInfo(masterFilePath).Length;
                    // Integer division ignores a trailing partial record.
                    for (int i = 1; i < masterFileSize / Master.RECORD_LENGTH; i++)
                    {
                        char[] symbolOnMaster = readCharsFromFiles(masterFilePath, 14, i * Master.RECORD_LENGTH + 36);
                        string symbolOnMasterStr = new string(symbolOnMaster);
                        symbolOnMasterStr = symbolOnMasterStr.Trim().Replace("\0", string.Empty);
                        symbolOnMaster = null;

                        if (symbolOnMasterStr == symbol || (symbolOnMasterStr == "HNXINDEX" && symbol == "HNX") || (symbolOnMasterStr == "UPINDEX" && symbol == "UPCOM"))
                        {
                            // The count is stored in a single byte, so only its low 8 bits are
                            // kept; 300 becomes 44.
                            byte[] candleCountBytes = new byte[1] { (byte)candleCount };
                            SaveBytesToFile(masterFilePath, i * Master.RECORD_LENGTH + 3, candleCountBytes);
                            candleCountBytes = null;



                            byte[] startDateBytes = CommonFunction.dateToMBFByte(startDate);
                            byte[] endDateBytes = CommonFunction.dateToMBFByte(endDate);
                            SaveBytesToFile(masterFilePath, i * Master.RECORD_LENGTH + 25, startDateBytes);
                            SaveBytesToFile(masterFilePath, i * Master.RECORD_LENGTH + 29, endDateBytes);


                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logToFile("editMaster", masterFilePath + " : " + ex.Message, true);
            }

        }
        /// <summary>
        /// If the file is shorter than numberOfBytes, the seek throws, the exception is swallowed,
        /// and an all-zero array is returned. A missing file still throws, because it is opened
        /// outside the try.
        /// </summary>
        public byte[] readLastBytesFromFiles(string filename, int numberOfBytes)
        {
            using (BinaryReader b = new BinaryReader(new FileStream(filename, FileMode.Open)))
            {
                byte[] returnByte = new byte[numberOfBytes];
                try
                {
                    b.BaseStream.Seek(-numberOfBytes, SeekOrigin.End);
                    b.Read(returnByte, 0, numberOfBytes);
                    return returnByte;
                }
                catch (Exception)
                {

                }
                return returnByte;
            }
        }
        /// <summary>
        /// There is no error handling here. Reading past the end leaves the remaining bytes zero,
        /// and a negative offset makes Seek throw.
        /// </summary>
        public byte[] readBytesFromFiles(string filename, int numberOfBytes, int offset)
        {
            using (BinaryReader b = new BinaryReader(new FileStream(filename, FileMode.Open)))
            {
                byte[] returnByte = new byte[numberOfBytes];
                b.BaseStream.Seek(offset, SeekOrigin.Begin);
                b.Read(returnByte, 0, numberOfBytes);
                return returnByte;
            }
        }
        /// <summary>
        /// BinaryReader decodes with UTF-8 by default, so for ASCII symbols 14 characters means 14
        /// bytes.
        /// </summary>
        public char[] readCharsFromFiles(string filename, int numberOfBytes, int offset)
        {
            using (BinaryReader b = new BinaryReader(new FileStream(filename, FileMode.Open)))
            {
                b.BaseStream.Seek(offset, SeekOrigin.Begin);
                return b.ReadChars(numberOfBytes);
            }
        }
        /// <summary>
        /// Returns false for a null or empty filename, null bytes, or any exception, which is
        /// logged. Otherwise the bytes are written at the given offset.
        /// </summary>
        public bool SaveBytesToFile(string filename, long offset, byte[] bytesToWrite)
        {
            try
            {
                if (filename == null || filename.Length == 0 || bytesToWrite == null)
                    return false;

                if (!Directory.Exists(Path.GetDirectoryName(filename)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(filename));
                }

                // A missing file or a negative offset makes File.Create truncate or create the
                // file, so the bytes land at position 0 and replace all existing content.
                if (!File.Exists(filename) || offset < 0)
                {
                    FileStream sw = File.Create(filename);
                    sw.Write(bytesToWrite, 0, bytesToWrite.Length);
                    sw.Close();
                }
                else
                {
                    // The existing bytes at offset are overwritten in place. Seeking past the end
                    // extends the file, and the gap is zero-filled.
                    using (BinaryWriter b = new BinaryWriter(new FileStream(filename, FileMode.OpenOrCreate)))
                    {
                        //Position Shift    
                        b.BaseStream.Seek(offset, SeekOrigin.Begin);
                        //Write the binary file
                        b.Write(bytesToWrite, 0, bytesToWrite.Length);
                    }
                }
            }
            catch (Exception ex)
            {
                // Write errors are logged, and false tells the caller that nothing was written.
                logToFile("SaveBytesToFile", ex.Message, true);
                return false;
            }
            return true;
        }
    }
}
