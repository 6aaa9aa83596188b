/*
 * Looks up field values for one security from the command line: it resolves the asynchronous
 * lookup service from a Unity container, begins a lookup with args[0] as ticker and the remaining
 * arguments as field mnemonics, and prints each result of the End call as mnemonic=value.
 */
using System;
using System.Linq;
using Talrotro.FunctionBuilder.Common.Logging;
using Talrotro.FunctionBuilder.ValueService;
using Unity;

namespace FieldValueLookup
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: FieldValueLookup.exe <security ticker> <field mnemonic>...");
                return 1;
            }

            var container = new UnityContainer()
                .RegisterType<IFbLogger, FbLogger>()
                .RegisterType<IFieldValueLookupService, FieldValueLookupService>()
                .RegisterType<IFieldValueLookupAsyncService, FieldValueLookupAsyncService>();
            var service = container.Resolve<IFieldValueLookupAsyncService>();

            // A ticker with spaces, such as IBM US Equity, must be quoted to arrive whole in
            // args[0].
            var asyncResult = service.BeginGetValuesForFields(args[0], args.Skip(1).ToList());
            foreach (var fieldValue in service.EndGetValuesForFields(asyncResult))
            {
                Console.WriteLine("{0}={1}", fieldValue.FieldMnemonic, fieldValue.FieldValue);
            }

            return 0;
        }
    }
}
