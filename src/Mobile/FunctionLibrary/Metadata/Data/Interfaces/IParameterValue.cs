/*
 * One value of a function parameter, read as a string.
 */
namespace Talrotro.FunctionBuilder.Metadata.Data.Interfaces
{
    public interface IParameterValue
    {
        string StringValue { get; }
    }
}
