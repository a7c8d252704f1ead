using System;

namespace RenneBex.objects
{
    /// <summary>
    /// One entry of the end-of-day update list: the last close the server holds for a symbol.
    /// </summary>
    public class DCPrice
    {
        public int volume;
        public float close;
        // The YYYYMMDD date of that close.
        public int date;
        // Set by updateHistoryPrice: the local MWD file, where to fetch it from, and whether its
        // last bar already matches this entry.
        public String eodFilePath = "";
        public String filePathUrl = "";
        public bool balance;

        public DCPrice(int volume, float close, String date)
        {
            this.volume = volume;
            this.close = close;
            this.date = int.Parse(date);
        }
    }
}
