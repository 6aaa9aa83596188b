// Stand-in for the ApiV3 data adaptor, the client of a market-data server that is not available here.
using System.Collections;
using System.Collections.Generic;
using ExpressData;

namespace ApiV3DataAdaptor
{
    public interface IApiV3Response
    {
        List<TField> Fields { get; }

        IEnumerable Rows { get; }
    }
}
