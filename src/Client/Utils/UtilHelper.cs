using Ixvevo.Bridge.Client.Error;
using Ixvevo.Bridge.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;

namespace Ixvevo.Bridge.Client.Utils
{
    /// <summary>
    /// Builds and logs the exceptions that an SDK throws.
    /// </summary>
    public class UtilHelper
    {
        /// <summary>
        /// Event Logger.
        /// </summary>
        private readonly SystemInformationEventSource logger;

        /// <summary>
        /// Maps error codes to the service's messages.
        /// </summary>
        private readonly RpcErrorHelper errorHelper;

        /// <summary>
        /// Creates a helper that logs to the given logger and maps codes through the service's error table.
        /// </summary>
        /// <param name="inLogger">Event Logger.</param>
        /// <param name="inErrorMessages">The service's error table.</param>
        public UtilHelper(SystemInformationEventSource inLogger, Dictionary<int, string> inErrorMessages)
        {
            logger = inLogger;
            errorHelper = new RpcErrorHelper(inErrorMessages);
        }

        /// <summary>
        /// Logs a failure and returns the exception to throw. Its HResult is the code of the subcode,
        /// and its message the service's text for that code where the table has one.
        /// </summary>
        /// <param name="methodName">The method that failed.</param>
        /// <param name="message">The message used when the table has none for the code.</param>
        /// <param name="innerException">The exception that caused the failure, or null.</param>
        /// <param name="subcode">The service's error number; 0 for the caller's own mistake.</param>
        /// <param name="level">The level to log at.</param>
        /// <returns>The exception to throw.</returns>
        public Exception GenerateException(string methodName, string message, Exception innerException, int subcode, EventLevel level)
        {
            int errorCode = ErrorParser.ServiceApplicationErrorCode(subcode);
            string errorMessage = errorHelper.GetErrorMessage(errorCode) ?? message;

            logger.Failure(methodName, errorMessage, errorCode, level);

            return new Exception(errorMessage, innerException) { HResult = errorCode };
        }
    }
}
