// Stand-in for the ApiV3 data adaptor, the client of a market-data server that is not available here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ExpressData;
using Talrotro.Util;

namespace ApiV3DataAdaptor
{
    /// <summary>
    /// Answers reference requests from the tab-separated file named by APIV3_DATA_FILE,
    /// one "security, field, value" a line; several lines of one security and field make a range field.
    /// </summary>
    public class ApiV3Adaptor : IDisposable
    {
        private const string DATA_FILE_VARIABLE = "APIV3_DATA_FILE";

        public object SendRequest(ReferenceRequest request, ReferenceRequestArguments arguments)
        {
            var dataFile = Environment.GetEnvironmentVariable(DATA_FILE_VARIABLE);
            if (string.IsNullOrEmpty(dataFile) || !File.Exists(dataFile))
            {
                return new ErrorResponse();
            }

            var lines = File.ReadAllLines(dataFile)
                .Select(line => line.Split('\t'))
                .Where(columns => columns.Length == 3)
                .ToList();
            var security = arguments.Securities.First().Security.name;
            var securityLines = lines.Where(columns => columns[0] == security).ToList();
            if (!securityLines.Any())
            {
                return new ErrorResponse();
            }

            var fields = new List<TField>();
            var rows = new List<object[]>();
            foreach (var field in arguments.Fields)
            {
                var mnemonic = lines.Select(columns => columns[1])
                    .FirstOrDefault(name => string.Equals(name, field.DynamicMnemonic, StringComparison.OrdinalIgnoreCase));
                fields.Add(new TField { DynamicMnemonic = field.DynamicMnemonic, Mnemonic = mnemonic ?? string.Empty });

                var values = securityLines.Where(columns => string.Equals(columns[1], mnemonic, StringComparison.OrdinalIgnoreCase)).Select(columns => columns[2]).ToList();
                object value = null;
                if (values.Count == 1)
                {
                    value = values[0];
                }
                else if (values.Count > 1)
                {
                    value = values.Select(v => new object[] { new RowDataValue { Value = v } }).ToList();
                }

                rows.Add(new object[] { security, value });
            }

            return new ReferenceResponse(fields, rows);
        }

        /// <summary>
        /// The stand-in holds no connection to release.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
