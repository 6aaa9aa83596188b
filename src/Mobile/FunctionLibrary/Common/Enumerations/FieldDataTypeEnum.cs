/*
 * Data types by which a field value is converted for output.
 */
namespace Talrotro.FunctionBuilder.Common.Enumerations
{
    public enum FieldDataTypeEnum
    {
        STRING,
        DATE
    }
}
