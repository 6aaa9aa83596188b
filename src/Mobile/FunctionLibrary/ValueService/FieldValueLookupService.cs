/*
 * Fetches the current values of named fields for one security. It sends a reference request
 * through ApiV3Adaptor and flattens the reply into FieldValueData pairs. The function-data
 * overload takes the ticker from the first value of the parameter whose Id is Security or
 * Securities, then hands off to the ticker overload. That overload builds and sends the request,
 * reads one row per returned field, and turns range values into comma-joined strings via
 * FormStringFrom. A failure, an error response or missing rows yields the shared empty result, and
 * once the adaptor is created it is disposed on every path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ApiV3DataAdaptor;
using Talrotro.FunctionBuilder.Common.Logging;
using Talrotro.FunctionBuilder.Metadata.Data.Interfaces;
using Talrotro.Util;
using ExpressData;
using Unity;

namespace Talrotro.FunctionBuilder.ValueService
{
    public class FieldValueLookupService : IFieldValueLookupService
    {
        private const string SECURITY_PARAMETER_ID = "Security";
        private const string SECURITIES_PARAMETER_ID = "Securities";
        private static readonly IEnumerable<FieldValueData> EmptyResponse = new FieldValueData[0];

        [Dependency]
        public IFbLogger Logger { get; set; }

        public IEnumerable<FieldValueData> GetValuesForFields(IFunctionData functionData, IEnumerable<string> fieldMnemonics)
        {
            var securityTicker = string.Empty;
            // Whichever of the two Ids comes first in key order wins, and only that parameter's
            // first value is used, so any further securities are ignored.
            var parameter = functionData.Parameters.Keys.FirstOrDefault(p => p.Id == SECURITY_PARAMETER_ID || p.Id == SECURITIES_PARAMETER_ID);
            if (parameter != null && functionData.Parameters.ContainsKey(parameter))
            {
                var values = functionData.Parameters[parameter].Values.ToList();
                if (values.Any())
                {
                    securityTicker = values.First().StringValue;
                }
            }

            // A missing parameter, an empty value list and a blank ticker all end here without
            // contacting the API.
            if (string.IsNullOrWhiteSpace(securityTicker))
            {
                return EmptyResponse;
            }

            return GetValuesForFields(securityTicker, fieldMnemonics);
        }

        public IEnumerable<FieldValueData> GetValuesForFields(string securityTicker, IEnumerable<string> fieldMnemonics)
        {
            ApiV3Adaptor api3Adapter = null;
            try
            {
                // The ticker serves as both the display label and the name of the security.
                var security = new TSimpleSecurity
                {
                    displayLabel = securityTicker,
                    name = securityTicker
                };
                var securityAdaptor = new SecurityAdaptor(security);

                // Each mnemonic becomes one requested field, in the order given.
                var fieldsList = fieldMnemonics.Select(fn => new TField { DynamicMnemonic = fn}).ToList();

                var args = new ReferenceRequestArguments(new List<SecurityAdaptor> { securityAdaptor },
                    fieldsList,
                    new List<RequestOverride>(),
                    new List<string> { null, null },
                    null, false);

                api3Adapter = new ApiV3Adaptor();

                var response = (IApiV3Response)api3Adapter.SendRequest(new ReferenceRequest(), args);
                // An error response is not reported, so callers simply see no values.
                if (response is ErrorResponse)
                {
                    return EmptyResponse; 
                }

                if (response.Rows != null)
                {
                    var rowData = new List<FieldValueData>();
                    
                    // Row n is taken to belong to field n, with the value in column 1. A field
                    // with a blank mnemonic is skipped together with its row.
                    for (var n = 0; n < response.Fields.Count; n++)
                    {
                        var field = response.Fields[n];
                        if (!string.IsNullOrWhiteSpace(field.Mnemonic))
                        {
                            var fieldValue = ((List<object[]>)response.Rows)[n][1];
                            if (fieldValue != null)
                            {
                                // Plain strings are kept as they are, even when empty. Null values
                                // and types other than string or List<object[]> are dropped.
                                var fieldValueStr = fieldValue as string;
                                if (fieldValueStr != null)
                                {
                                    rowData.Add(new FieldValueData(field.Mnemonic, fieldValueStr));
                                }
                                else
                                {
                                    var fieldValueListOfObjectArrays = fieldValue as List<object[]>;
                                    if (fieldValueListOfObjectArrays != null)
                                    {
                                        fieldValueStr = FormStringFrom(fieldValueListOfObjectArrays);
                                        // A range that yields no text is left out.
                                        if (fieldValueStr.Length > 0)
                                        {
                                            rowData.Add(new FieldValueData(field.Mnemonic, fieldValueStr));
                                        }
                                    }
                                }
                            }
                        }
                    }
                    
                    return rowData.AsEnumerable();                    
                }
                
                return EmptyResponse;
            }
            catch
            {
                // Any exception, including a failed cast on the response or its rows, is swallowed
                // without logging and produces the empty result.
                return EmptyResponse;
            }
            finally
            {
                // The adaptor is released in finally, so this runs after both returns and after
                // swallowed exceptions. It is null only when the failure happened before the
                // adaptor was created.
                if (api3Adapter != null)
                {
                    api3Adapter.Dispose();
                }
            }
        }

        /// <summary>
        /// Adaptors are returning list of object arrays as the Value for Range Fields.
        /// We need concatenated string as the Value of Range Fields.
        /// </summary>
        private string FormStringFrom(IEnumerable<object[]> listOfObjectArrays)
        {
            // The value starts empty, so a null input or a failure returns an empty string, which
            // the caller then drops.
            string fieldValueStr = string.Empty;
            try
            {
                if (listOfObjectArrays != null)
                {
                    // All arrays are flattened into one sequence, only RowDataValue items with a
                    // non-null Value are kept, and their text is joined with commas. For example,
                    // values 1.5 in one array and 2 in another give "1.5,2".
                    fieldValueStr =
                        string.Join(",",
                            listOfObjectArrays.SelectMany(o => o)
                                .OfType<RowDataValue>()
                                .Where(rdv => rdv.Value != null)
                                .Select(rdv => rdv.Value.ToString()));
                }
            }
            catch (Exception ex)
            {
                // The error is logged and the empty string is returned, because fieldValueStr is
                // assigned only after Join completes.
                Logger.GetLogger(this).ErrorException("Error in FormStringFrom", ex);
            }

            return fieldValueStr;
        }
    }
}
