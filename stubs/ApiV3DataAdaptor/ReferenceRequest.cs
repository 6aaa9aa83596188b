// Stand-in for the ApiV3 data adaptor, the client of a market-data server that is not available here.

namespace ApiV3DataAdaptor
{
    public class ReferenceRequest
    {
    }
}
