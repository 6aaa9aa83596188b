/*
 * Identifies a function parameter by its Id, such as Security in the tests.
 */
namespace Talrotro.FunctionBuilder.Metadata.Data.Interfaces
{
    public interface IParameterMetadata
    {
        string Id { get; }
    }
}
