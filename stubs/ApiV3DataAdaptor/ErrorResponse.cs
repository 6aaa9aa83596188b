// Stand-in for the ApiV3 data adaptor, the client of a market-data server that is not available here.
using System.Collections;
using System.Collections.Generic;
using ExpressData;

namespace ApiV3DataAdaptor
{
    public class ErrorResponse : IApiV3Response
    {
        public List<TField> Fields { get; }

        public IEnumerable Rows { get; }
    }
}
