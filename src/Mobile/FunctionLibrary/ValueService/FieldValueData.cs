/*
 * Holds one field mnemonic paired with its value as a string, and can reformat that value when the
 * field's data type is DATE.
 */
using System;
using Talrotro.FunctionBuilder.Common.Enumerations;

namespace Talrotro.FunctionBuilder.ValueService
{
    public class FieldValueData
    {
        public FieldValueData()
        {
        }

        public FieldValueData(string fieldMnemonic, string fieldValue)
        {
            FieldMnemonic = fieldMnemonic;
            FieldValue = fieldValue;
        }

        public string FieldMnemonic { get; set; }

        public string FieldValue { get; set; }
        
        /// <summary>
        /// The resolver is returning string data, but some parameter types require DateTime.
        /// </summary>
        public string GetConvertedFieldValue(FieldDataTypeEnum dataType)
        {
            if (dataType == FieldDataTypeEnum.DATE)
            {
                DateTime parsedDate;
                if (DateTime.TryParse(FieldValue, out parsedDate))
                {
                    // A value that parses as a date becomes an eight-digit year-month-day string
                    // with no separators. Values that fail to parse, and every non-DATE type, fall
                    // through to the unchanged string below.
                    return parsedDate.ToString("yyyyMMdd");
                }
            }
            
            return FieldValue;
        }
    }
}
