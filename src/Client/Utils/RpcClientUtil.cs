using Ixvevo.Bridge.Logging;
using Newtonsoft.Json.Linq;
using System.Diagnostics.Tracing;
using System.Threading.Tasks;

namespace Ixvevo.Bridge.Client.Utils
{
    /// <summary>
    /// Runs service commands for the SDKs.
    /// </summary>
    public static class RpcClientUtil
    {
        /// <summary>
        /// Sends a command to a service and returns its result as T. A nonzero status is thrown as
        /// the exception that the util helper builds for it.
        /// </summary>
        /// <typeparam name="T">The type of the result.</typeparam>
        /// <param name="client">Rpc client to send the command through.</param>
        /// <param name="utilHelper">Helper that maps the status to an exception.</param>
        /// <param name="logger">Event Logger.</param>
        /// <param name="serviceName">The service to run the command.</param>
        /// <param name="jsonRequest">The JSON request.</param>
        /// <param name="command">The command code.</param>
        /// <returns>The result.</returns>
        public static async Task<T> RunCustomCapabilityCommandAsync<T>(RpcClient client, UtilHelper utilHelper, SystemInformationEventSource logger, string serviceName, string jsonRequest, uint command)
        {
            (int status, JToken result) = await client.SendCommandAsync(serviceName, command, jsonRequest);

            if (status != 0)
            {
                throw utilHelper.GenerateException("RunCustomCapabilityCommandAsync", serviceName + " command " + command + " failed with status " + status, null, status, EventLevel.Error);
            }

            return result.ToObject<T>();
        }
    }
}
