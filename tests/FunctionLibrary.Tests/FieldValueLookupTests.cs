/*
 * Checks field value lookups against the tab-separated file named by APIV3_DATA_FILE, by ticker or
 * by function data whose Security or Securities parameter names the security, through both the
 * synchronous and the Begin/End services. Range fields come back comma-joined, and fields,
 * securities or files without data yield nothing. FieldValueData's date conversion is tested
 * directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Talrotro.FunctionBuilder.Common.Enumerations;
using Talrotro.FunctionBuilder.Common.Logging;
using Talrotro.FunctionBuilder.Metadata.Data.Interfaces;
using Talrotro.FunctionBuilder.ValueService;
using Unity;
using Xunit;

namespace Talrotro.FunctionBuilder.Tests
{
    public class FieldValueLookupTests
    {
        /// <summary>
        /// Must match the variable the data adaptor reads its file path from.
        /// </summary>
        private const string DATA_FILE_VARIABLE = "APIV3_DATA_FILE";

        private readonly IUnityContainer container = new UnityContainer()
            .RegisterType<IFbLogger, FbLogger>()
            .RegisterType<IFieldValueLookupService, FieldValueLookupService>()
            .RegisterType<IFieldValueLookupAsyncService, FieldValueLookupAsyncService>();

        /// <summary>
        /// xUnit makes a new instance per test, so this resets the path before each one and undoes
        /// the missing file set in UnknownSecurityOrMissingDataFileGivesEmptyList.
        /// </summary>
        public FieldValueLookupTests()
        {
            Environment.SetEnvironmentVariable(DATA_FILE_VARIABLE,
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "test-data.tsv"));
        }

        [Fact]
        public void TickerLookupJoinsRangeValuesAndLeavesOutFieldsWithoutValue()
        {
            // NAME and NO_SUCH_FIELD have no value for this security in the data file and are left
            // out, while INDX_MEMBERS has several lines that come back joined with a comma.
            var values = container.Resolve<IFieldValueLookupService>()
                .GetValuesForFields("INDU Index", new[] { "INDX_MEMBERS", "NAME", "NO_SUCH_FIELD" });

            Assert.Equal(new[] { "INDX_MEMBERS=AAPL UW Equity,IBM UN Equity" }, Describe(values));
        }

        [Fact]
        public void FunctionDataLookupUsesSecurityParameter()
        {
            var values = container.Resolve<IFieldValueLookupService>()
                .GetValuesForFields(FunctionWith("Security", "IBM US Equity"), new[] { "NAME" });

            Assert.Equal(new[] { "NAME=International Business Machines" }, Describe(values));
        }

        [Fact]
        public void AsyncLookupsGiveWhatSyncLookupsGive()
        {
            var service = container.Resolve<IFieldValueLookupAsyncService>();
            var byTicker = service.BeginGetValuesForFields("IBM US Equity", new[] { "NAME" });
            // Both lookups start before either ends, so each handle must keep its own result.
            var byFunction = service.BeginGetValuesForFields(FunctionWith("Securities", "INDU Index"), new[] { "INDX_MEMBERS" });

            Assert.Equal(new[] { "NAME=International Business Machines" }, Describe(service.EndGetValuesForFields(byTicker)));
            Assert.Equal(new[] { "INDX_MEMBERS=AAPL UW Equity,IBM UN Equity" }, Describe(service.EndGetValuesForFields(byFunction)));
        }

        [Fact]
        public void UnknownSecurityOrMissingDataFileGivesEmptyList()
        {
            var service = container.Resolve<IFieldValueLookupService>();
            // An unknown security gives an empty list, not an exception.
            Assert.Empty(service.GetValuesForFields("NO_SUCH Equity", new[] { "NAME" }));

            // The constructor restores the real path for later tests.
            Environment.SetEnvironmentVariable(DATA_FILE_VARIABLE, "missing.tsv");
            Assert.Empty(service.GetValuesForFields("IBM US Equity", new[] { "NAME" }));
        }

        [Fact]
        public void FunctionDataWithoutSecurityGivesEmptyList()
        {
            var service = container.Resolve<IFieldValueLookupService>();
            // A Currency parameter is not read as the security, and a blank Security value counts
            // as none.
            Assert.Empty(service.GetValuesForFields(FunctionWith("Currency", "IBM US Equity"), new[] { "NAME" }));
            Assert.Empty(service.GetValuesForFields(FunctionWith("Security", " "), new[] { "NAME" }));
        }

        [Fact]
        public void DateValueIsConvertedToYyyyMMdd()
        {
            // Example: 2026-11-10 becomes 20261110.
            Assert.Equal("20261110", new FieldValueData("DVD_EX_DT", "2026-11-10").GetConvertedFieldValue(FieldDataTypeEnum.DATE));
        }

        [Fact]
        public void ValueIsUnchangedWhenNotADateOrNotForDateType()
        {
            // Unparsable text passes through, and STRING leaves a date-shaped value as it is.
            Assert.Equal("n/a", new FieldValueData("DVD_EX_DT", "n/a").GetConvertedFieldValue(FieldDataTypeEnum.DATE));
            Assert.Equal("2026-11-10", new FieldValueData("NAME", "2026-11-10").GetConvertedFieldValue(FieldDataTypeEnum.STRING));
        }

        /// <summary>
        /// Mnemonic=value strings let one Assert.Equal compare whole lists, order included.
        /// </summary>
        private static IEnumerable<string> Describe(IEnumerable<FieldValueData> values)
        {
            return values.Select(v => v.FieldMnemonic + "=" + v.FieldValue);
        }

        /// <summary>
        /// One object serves as dictionary key (metadata) and value (data), and its Values yields
        /// itself as the only IParameterValue.
        /// </summary>
        private static IFunctionData FunctionWith(string parameterId, string value)
        {
            var parameter = new Parameter { Id = parameterId, StringValue = value };
            return new FunctionData { Parameters = { { parameter, parameter } } };
        }

        private class FunctionData : IFunctionData
        {
            public IDictionary<IParameterMetadata, IParameterData> Parameters { get; } = new Dictionary<IParameterMetadata, IParameterData>();
        }

        private class Parameter : IParameterMetadata, IParameterData, IParameterValue
        {
            public string Id { get; set; }

            public string StringValue { get; set; }

            public IEnumerable<IParameterValue> Values => new[] { this };
        }
    }
}
