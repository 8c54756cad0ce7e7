using System.Collections.Generic;

namespace Ixvevo.Bridge.Client.Error
{
    /// <summary>
    /// Maps error codes to a service's specific error messages.
    /// </summary>
    public class RpcErrorHelper
    {
        /// <summary>
        /// The service's error table, keyed by error code.
        /// </summary>
        private readonly Dictionary<int, string> errorMessages;

        /// <summary>
        /// Creates a helper over a service's error table.
        /// </summary>
        /// <param name="inErrorMessages">Error codes and their messages.</param>
        public RpcErrorHelper(Dictionary<int, string> inErrorMessages)
        {
            errorMessages = inErrorMessages;
        }

        /// <summary>
        /// Returns the service's message for an error code, or null when the table has none.
        /// </summary>
        /// <param name="errorCode">The error code.</param>
        /// <returns>The message, or null.</returns>
        public string GetErrorMessage(int errorCode)
        {
            return errorMessages.TryGetValue(errorCode, out string message) ? message : null;
        }
    }
}
