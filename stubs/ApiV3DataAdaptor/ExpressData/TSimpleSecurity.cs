// Stand-in for the ApiV3 data adaptor, the client of a market-data server that is not available here.

namespace ExpressData
{
    public class TSimpleSecurity
    {
        public string displayLabel { get; set; }

        public string name { get; set; }
    }
}
