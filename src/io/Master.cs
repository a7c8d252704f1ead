using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using RenneBex.objects;

namespace RenneBex.io
{
    /// <summary>
    /// MetaStock MASTER files: a 53-byte header record (number of files, highest file number),
    /// then one 53-byte record per F{n}.DAT: file number at 0, record count at 3 (as editMaster
    /// keeps it), fields at 4, name at 7, first and last date (MBF, YYMMDD) at 25 and 29,
    /// period at 33, symbol at 36.
    /// </summary>
    public static class Master
    {
        public const int RECORD_LENGTH = 53;
        // A MASTER file numbers its files with one byte.
        public const int MAX_FILES = 255;

        /// <summary>
        /// Gives each company an intraday folder and file number, 255 to a folder
        /// (intraday/1, intraday/2, ...), and writes each folder's MASTER.
        /// </summary>
        public static void writeMaster(ref List<Company> companies, String folderPath)
        {
            for (int start = 0; start < companies.Count; start += MAX_FILES)
            {
                int count = Math.Min(MAX_FILES, companies.Count - start);
                String intradayPath = (start / MAX_FILES + 1).ToString();
                byte[] master = new byte[(count + 1) * RECORD_LENGTH];
                master[0] = (byte)count;
                master[2] = (byte)count;
                for (int i = 1; i <= count; i++)
                {
                    Company company = companies[start + i - 1];
                    company.intradayPath = intradayPath;
                    company.intradayFileNumber = i;
                    int record = i * RECORD_LENGTH;
                    master[record] = (byte)i;
                    master[record + 1] = 0x65;
                    master[record + 4] = 4; // date, time, price, volume
                    putText(master, company.name, record + 7, 16, (byte)' ');
                    master[record + 33] = (byte)'I';
                    putText(master, company.symbol, record + 36, 14, (byte)' ');
                }
                String folder = String.Format("{0}/intraday/{1}", folderPath, intradayPath);
                Directory.CreateDirectory(folder);
                File.WriteAllBytes(folder + "/MASTER", master);
            }
        }

        /// <summary>
        /// Maps each company named in a MetaStock MASTER to its F{n}.DAT beside that MASTER: the
        /// end-of-day file when eod is true, else the intraday file.
        /// </summary>
        public static void readOldMasterMetaStock(ref List<Company> companies, String masterFile, bool eod)
        {
            byte[] master = File.ReadAllBytes(masterFile);
            String folder = Path.GetDirectoryName(masterFile);
            for (int record = RECORD_LENGTH; record + RECORD_LENGTH <= master.Length; record += RECORD_LENGTH)
            {
                String symbol = Encoding.ASCII.GetString(master, record + 36, 14).Trim(' ', '\0');
                String dataFile = Path.Combine(folder, "F" + master[record] + ".DAT");
                foreach (Company company in companies)
                {
                    if (company.symbol.Trim() != symbol)
                        continue;
                    if (eod)
                        company.eodMetastockPath = dataFile;
                    else
                        company.intradayMetastockPath = dataFile;
                    break;
                }
            }
        }

        /// <summary>Forgets every company's intraday files, so they are mapped and written anew.</summary>
        public static void reset(ref List<Company> companies)
        {
            foreach (Company company in companies)
            {
                company.intradayPath = "";
                company.intradayFileNumber = 0;
                company.intradayOffset = 0;
                company.lastTimeIntraday = "000000";
                company.intradayMetastockPath = "";
                company.intradayMetastockOffset = 0;
                company.lastTimeMetastockIntraday = "000000";
            }
        }

        // Writes text into buffer at offset, cut to length bytes and padded with pad.
        internal static void putText(byte[] buffer, String text, int offset, int length, byte pad)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text ?? "");
            for (int i = 0; i < length; i++)
                buffer[offset + i] = i < bytes.Length ? bytes[i] : pad;
        }
    }
}
