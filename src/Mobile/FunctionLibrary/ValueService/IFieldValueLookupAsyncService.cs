/*
 * Declares the Begin/End asynchronous pair for field value lookups. The IAsyncResult from either
 * Begin overload must be passed to EndGetValuesForFields to collect the values.
 */
using System;
using Talrotro.FunctionBuilder.Metadata.Data.Interfaces;
using System.Collections.Generic;

namespace Talrotro.FunctionBuilder.ValueService
{
    public interface IFieldValueLookupAsyncService
    {
        IAsyncResult BeginGetValuesForFields(IFunctionData functionData, IEnumerable<string> fieldMnemonics);
        
        IAsyncResult BeginGetValuesForFields(string securityTicker, IEnumerable<string> fieldMnemonics);
        
        IEnumerable<FieldValueData> EndGetValuesForFields(IAsyncResult asyncResult);
    }
}
