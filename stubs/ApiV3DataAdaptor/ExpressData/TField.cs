// Stand-in for the ApiV3 data adaptor, the client of a market-data server that is not available here.

namespace ExpressData
{
    public class TField
    {
        /// <summary>
        /// The field as it was asked for.
        /// </summary>
        public string DynamicMnemonic { get; set; }

        /// <summary>
        /// The field as the data source knows it; empty where it doesn't.
        /// </summary>
        public string Mnemonic { get; set; }
    }
}
