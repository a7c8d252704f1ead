using System;
using System.Collections.Generic;
using System.IO;
using RenneBex.objects;

namespace RenneBex.io
{
    /// <summary>
    /// The XMASTER index of the F{n}.MWD end-of-day files: a 150-byte header, then one 150-byte
    /// entry per file with the symbol at 1 (15 bytes), the name at 16, the period at 62, the file
    /// number at 65 and the dates that updateHistoryPrice writes at 80 and 104.
    /// </summary>
    public static class XMaster
    {
        public const int RECORD_LENGTH = 150;

        public static void writeXMaster(ref List<Company> companies, String folderPath)
        {
            byte[] xmaster = new byte[(companies.Count + 1) * RECORD_LENGTH];
            int lastFile = 0;
            for (int i = 0; i < companies.Count; i++)
            {
                Company company = companies[i];
                int entry = (i + 1) * RECORD_LENGTH;
                xmaster[entry] = 1;
                Master.putText(xmaster, company.symbol, entry + 1, 15, 0);
                Master.putText(xmaster, company.name, entry + 16, 45, 0);
                xmaster[entry + 62] = (byte)'D';
                BitConverter.GetBytes((ushort)company.eodFileNumber).CopyTo(xmaster, entry + 65);
                xmaster[entry + 70] = 0x3F; // date, open, high, low, close, volume
                lastFile = Math.Max(lastFile, company.eodFileNumber);
            }
            byte[] header = { 0x5D, 0xFE, (byte)'X', (byte)'M' };
            header.CopyTo(xmaster, 0);
            BitConverter.GetBytes((ushort)companies.Count).CopyTo(xmaster, 10);
            BitConverter.GetBytes((ushort)companies.Count).CopyTo(xmaster, 14);
            BitConverter.GetBytes((ushort)(lastFile + 1)).CopyTo(xmaster, 18);
            Directory.CreateDirectory(folderPath);
            File.WriteAllBytes(folderPath + "/XMASTER", xmaster);
        }
    }
}
