/*
 * The values held by one function parameter.
 */
using System.Collections.Generic;

namespace Talrotro.FunctionBuilder.Metadata.Data.Interfaces
{
    public interface IParameterData
    {
        IEnumerable<IParameterValue> Values { get; }
    }
}
