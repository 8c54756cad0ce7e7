using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO;
using System.IO.Pipes;
using System.Threading.Tasks;

namespace Ixvevo.Bridge.Client
{
    /// <summary>
    /// Sends commands to services over the local named pipe of an endpoint. Each command is one JSON
    /// line {"service", "command", "request"}; the reply is one JSON line {"status", "result"}.
    /// </summary>
    public class RpcClient
    {
        /// <summary>
        /// How long a command waits for the endpoint to accept a connection.
        /// </summary>
        private const int ConnectTimeoutMilliseconds = 5000;

        /// <summary>
        /// The pipe name of the endpoint.
        /// </summary>
        private readonly string endpointName;

        /// <summary>
        /// Creates a client for an endpoint; nothing connects until a command is sent.
        /// </summary>
        private RpcClient(string inEndpointName)
        {
            endpointName = inEndpointName;
        }

        /// <summary>
        /// Returns a client for the named endpoint.
        /// </summary>
        /// <param name="endpointName">The endpoint's name.</param>
        /// <returns>The client.</returns>
        public static RpcClient GetClientForEndpoint(string endpointName)
        {
            return new RpcClient(endpointName);
        }

        /// <summary>
        /// Sends a command to a service and returns its status (0 for success) and result.
        /// </summary>
        /// <param name="serviceName">The service to run the command.</param>
        /// <param name="command">The command code.</param>
        /// <param name="jsonRequest">The JSON request.</param>
        /// <returns>The status and the JSON result.</returns>
        public async Task<(int Status, JToken Result)> SendCommandAsync(string serviceName, uint command, string jsonRequest)
        {
            using (NamedPipeClientStream pipe = new NamedPipeClientStream(".", endpointName, PipeDirection.InOut, PipeOptions.Asynchronous))
            {
                await pipe.ConnectAsync(ConnectTimeoutMilliseconds);

                StreamWriter writer = new StreamWriter(pipe) { AutoFlush = true };
                JObject message = new JObject { ["service"] = serviceName, ["command"] = command, ["request"] = jsonRequest };
                await writer.WriteLineAsync(message.ToString(Formatting.None));

                string replyLine = await new StreamReader(pipe).ReadLineAsync();
                if (replyLine == null)
                {
                    throw new IOException("The endpoint " + endpointName + " closed the connection without a reply.");
                }

                JObject reply = JObject.Parse(replyLine);
                return ((int)reply["status"], reply["result"]);
            }
        }
    }
}
