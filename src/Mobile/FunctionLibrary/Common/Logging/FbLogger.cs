/*
 * Hands out NLog loggers named by the full runtime type of the source object.
 */
using NLog;

namespace Talrotro.FunctionBuilder.Common.Logging
{
    public class FbLogger : IFbLogger
    {
        public Logger GetLogger(object source)
        {
            return LogManager.GetLogger(source.GetType().FullName);
        }
    }
}
