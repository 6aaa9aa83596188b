// Stand-in for the ApiV3 data adaptor, the client of a market-data server that is not available here.
using System.Collections.Generic;
using ExpressData;

namespace ApiV3DataAdaptor
{
    public class ReferenceRequestArguments
    {
        /// <summary>
        /// The stand-in answers from its data file alone, so it keeps only the securities and the fields.
        /// </summary>
        public ReferenceRequestArguments(List<SecurityAdaptor> securities, List<TField> fields,
            List<RequestOverride> overrides, List<string> parameters, object options, bool flag)
        {
            Securities = securities;
            Fields = fields;
        }

        public List<SecurityAdaptor> Securities { get; }

        public List<TField> Fields { get; }
    }
}
