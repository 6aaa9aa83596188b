/*
 * Function input, mapping each parameter's metadata to that parameter's data.
 */
using System.Collections.Generic;

namespace Talrotro.FunctionBuilder.Metadata.Data.Interfaces
{
    public interface IFunctionData
    {
        IDictionary<IParameterMetadata, IParameterData> Parameters { get; }
    }
}
