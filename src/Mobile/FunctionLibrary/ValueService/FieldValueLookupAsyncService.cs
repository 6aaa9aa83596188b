/*
 * Wraps the synchronous field value lookup in the delegate Begin/End asynchronous pattern. Each
 * Begin overload binds the matching GetValuesForFields overload of the injected lookup service to
 * a Func, starts it with BeginInvoke and returns the IAsyncResult. EndGetValuesForFields must be
 * given that same IAsyncResult. It recovers the delegate through the remoting AsyncResult, tries
 * the function-data delegate type first and then the ticker type, and calls EndInvoke on whichever
 * matches.
 */
using System;
using Talrotro.FunctionBuilder.Common.Logging;
using Talrotro.FunctionBuilder.Metadata.Data.Interfaces;
using System.Collections.Generic;
using Unity;

namespace Talrotro.FunctionBuilder.ValueService
{
    public class FieldValueLookupAsyncService : IFieldValueLookupAsyncService
    {
        private const string SECURITY_PARAMETER_ID = "Security";
        private static readonly IEnumerable<FieldValueData> EmptyResponse = new FieldValueData[0];

        [Dependency]
        public IFbLogger Logger { get; set; }

        [Dependency]
        public IFieldValueLookupService FieldValueLookupService { get; set; }

        public IAsyncResult BeginGetValuesForFields(IFunctionData functionData, IEnumerable<string> fieldMnemonics)
        {
            Func<IFunctionData, IEnumerable<string>, IEnumerable<FieldValueData>> functionDelegate =
                FieldValueLookupService.GetValuesForFields;
            
            // No callback or state is passed, so the caller must wait on the result or call
            // EndGetValuesForFields, which blocks until the lookup finishes.
            return functionDelegate.BeginInvoke(functionData, fieldMnemonics, null, null);
        }

        public IAsyncResult BeginGetValuesForFields(string securityTicker, IEnumerable<string> fieldMnemonics)
        {
            Func<string, IEnumerable<string>, IEnumerable<FieldValueData>> functionDelegate =
                FieldValueLookupService.GetValuesForFields;

            return functionDelegate.BeginInvoke(securityTicker, fieldMnemonics, null, null);
        }

        public IEnumerable<FieldValueData> EndGetValuesForFields(IAsyncResult asyncResult)
        {
            // This cast throws if asyncResult did not come from a delegate BeginInvoke.
            var asyncDelegateSecurityData = ((System.Runtime.Remoting.Messaging.AsyncResult)asyncResult).AsyncDelegate as Func<IFunctionData, IEnumerable<string>, IEnumerable<FieldValueData>>;
            if (asyncDelegateSecurityData != null)
            {
                return asyncDelegateSecurityData.EndInvoke(asyncResult);
            }

            var asyncDelegateSecurityTicker = ((System.Runtime.Remoting.Messaging.AsyncResult)asyncResult).AsyncDelegate as Func<string, IEnumerable<string>, IEnumerable<FieldValueData>>;
            if (asyncDelegateSecurityTicker != null)
            {
                return asyncDelegateSecurityTicker.EndInvoke(asyncResult);
            }

            // Reached only when the delegate is neither Func type, and returns the shared empty
            // array rather than null.
            return EmptyResponse;
        }
    }
}
