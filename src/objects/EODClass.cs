using System.Collections.Generic;

namespace RenneBex.objects
{
    /// <summary>The real-time end-of-day reply: the cursor for the next request and the quotes.</summary>
    public class EODClass
    {
        public long next;
        public List<EODItem> data;
    }

    public class EODItem
    {
        public string symbol;
        public float open;
        public float high;
        public float low;
        public float close;
        public long volume;
    }
}
