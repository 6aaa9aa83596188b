/*
 * Supplies an NLog logger for a source object; FbLogger implements it.
 */
using NLog;

namespace Talrotro.FunctionBuilder.Common.Logging
{
    public interface IFbLogger
    {
        Logger GetLogger(object source);
    }
}
