using System;

namespace RenneBex.objects
{
    /// <summary>
    /// One symbol of the feed (company, commodity, covered warrant or derivative) with the files
    /// it is written to and the last values written there.
    /// </summary>
    public class Company
    {
        public String id;
        public String symbol;
        public String name;
        public String exchangeId;
        public bool isCommodity;
        public bool isCoveredWarrant;
        public bool isDerivative;

        // End-of-day: F{eodFileNumber}.MWD under AmiBroker, and the MetaStock EOD file once mapped.
        public int eodFileNumber;
        public String eodMetastockPath = "";

        // Intraday: F{intradayFileNumber}.DAT in AmiBroker/intraday/{intradayPath}, and the
        // MetaStock intraday file once mapped. The offsets are where today's rows start.
        public String intradayPath = "";
        public int intradayFileNumber;
        public long intradayOffset;
        public String intradayMetastockPath = "";
        public long intradayMetastockOffset;
        public String lastTimeIntraday = "000000";
        public String lastTimeMetastockIntraday = "000000";

        // The last bar written by updateRealtimePrice, to skip unchanged quotes.
        public float lastOpen, lastHigh, lastLow, lastClose;
        public long lastVolume;
        public float lastOpenMetastock, lastHighMetastock, lastLowMetastock, lastCloseMetastock;
        public long lastVolumeMetastock;

        public Company(String id, String symbol, String name, String exchangeId, bool isCommodity, bool isCoveredWarrant, bool isDerivative)
        {
            this.id = id;
            this.symbol = symbol;
            this.name = name;
            this.exchangeId = exchangeId;
            this.isCommodity = isCommodity;
            this.isCoveredWarrant = isCoveredWarrant;
            this.isDerivative = isDerivative;
        }
    }
}
