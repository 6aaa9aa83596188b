// Stand-in for the ApiV3 data adaptor, the client of a market-data server that is not available here.
using ExpressData;

namespace ApiV3DataAdaptor
{
    public class SecurityAdaptor
    {
        public SecurityAdaptor(TSimpleSecurity security)
        {
            Security = security;
        }

        public TSimpleSecurity Security { get; }
    }
}
