// Stand-in for the ApiV3 data adaptor, the client of a market-data server that is not available here.

namespace Talrotro.Util
{
    public class RowDataValue
    {
        public object Value { get; set; }
    }
}
