/*
 * Handles an enum value that a switch or mapping does not recognise: under test tools it fails
 * hard, otherwise it logs and carries on with a fallback.
 */
using Core.Tools.Application.Instrumentation;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Exceptions;

namespace Mobile.Infrastructure.Server.Services
{
    public static class UnknownEnumHelper
    {
        public static T HandleUnknownEnumValue<T>(object value, T defaultValue, string callerName)
        {
            // value must not be null, because its runtime type is read to build the message.
            var message = $"Unknown value {value} of enum {value.GetType()}";
            if (TestTools.AreEnabled)
                throw new FailOnlyIfTestToolsEnabledException(message);
           
            // Logged under a logger named after callerName, then the caller gets defaultValue.
            LoggerFactory.GetClassLogger(callerName).DevError(message);
            return defaultValue;
        }
    }
}
