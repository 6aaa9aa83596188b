using Talrotro.FunctionBuilder.Metadata.Data.Interfaces;
using System.Collections.Generic;

namespace Talrotro.FunctionBuilder.ValueService
{
    /// <summary>
    /// The shown implementation returns an empty sequence when no ticker is found or the lookup
    /// fails, with entries only for fields that have values.
    /// </summary>
    public interface IFieldValueLookupService
    {
        /// <summary>
        /// Looks up values for each of the given field mnemonics based on property values in the function data.
        /// </summary>
        IEnumerable<FieldValueData> GetValuesForFields(IFunctionData functionData, IEnumerable<string> fieldMnemonics);

        /// <summary>
        /// Looks up values for each of the given field mnemonics based on the given security ticker.
        /// </summary>
        IEnumerable<FieldValueData> GetValuesForFields(string securityTicker, IEnumerable<string> fieldMnemonics);
    }
}
