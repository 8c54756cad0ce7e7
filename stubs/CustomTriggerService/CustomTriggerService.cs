// Stand-in: this program stands in for the system's custom trigger service and the firmware events
// behind it, neither of which is on these machines. It keeps its triggers and raised events in memory.
using Ixvevo.Bridge.Client.SDKs.CustomTriggerSDK;
using Ixvevo.Bridge.Client.SDKs.CustomTriggerSDK.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace Ixvevo.Bridge.Stubs
{
    /// <summary>
    /// Answers CustomTriggerHelper's commands on the endpoint that it names, one JSON line each way.
    /// </summary>
    public class CustomTriggerService
    {
        /// <summary>
        /// The service name that the stand-in answers.
        /// </summary>
        private const string ServiceName = "CustomTriggerService";

        /// <summary>
        /// A started trigger: the event ID that it watches and the event IDs raised for it.
        /// </summary>
        private sealed class Trigger
        {
            public uint EventId;
            public List<uint> Events = new List<uint>();
        }

        /// <summary>
        /// The started triggers by trigger ID.
        /// </summary>
        private readonly Dictionary<string, Trigger> triggers = new Dictionary<string, Trigger>();

        /// <summary>
        /// The endpoint that CustomTriggerHelper names.
        /// </summary>
        public static readonly string EndpointName = (string)typeof(CustomTriggerHelper)
            .GetField("RpcClientEndPointName", BindingFlags.NonPublic | BindingFlags.Static).GetRawConstantValue();

        public static void Main()
        {
            Console.WriteLine("Stand-in custom trigger service serving its endpoint; Ctrl+C stops it.");
            new CustomTriggerService().ServeAsync().Wait();
        }

        /// <summary>
        /// Serves one connection at a time: one command line in, one reply line out. The next pipe
        /// instance is made before a connection is answered, so the endpoint never goes away.
        /// </summary>
        public async Task ServeAsync()
        {
            NamedPipeServerStream next = NewPipe();
            while (true)
            {
                NamedPipeServerStream pipe = next;
                await pipe.WaitForConnectionAsync();
                next = NewPipe();
                using (pipe)
                {
                    (int Status, JToken Result) reply;
                    try
                    {
                        JObject message = JObject.Parse(await new StreamReader(pipe).ReadLineAsync());
                        reply = Answer((string)message["service"], (uint)message["command"], (string)message["request"]);
                    }
                    catch (Exception)
                    {
                        reply = (ErrorNumber(CustomTriggerServiceErrors.FailedToParseJsonError), null);
                    }

                    try
                    {
                        StreamWriter writer = new StreamWriter(pipe) { AutoFlush = true };
                        await writer.WriteLineAsync(new JObject { ["status"] = reply.Status, ["result"] = reply.Result }.ToString(Formatting.None));
                    }
                    catch (IOException)
                    {
                        // The client went away; serve the next one.
                    }
                }
            }
        }

        /// <summary>
        /// A new instance of the endpoint's pipe.
        /// </summary>
        private static NamedPipeServerStream NewPipe()
        {
            return new NamedPipeServerStream(EndpointName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
        }

        /// <summary>
        /// The service's own error number: the last 8 bits of the error code.
        /// </summary>
        private static int ErrorNumber(int errorCode)
        {
            return errorCode & 0xFF;
        }

        /// <summary>
        /// Runs one command and returns its status and result.
        /// </summary>
        private (int Status, JToken Result) Answer(string serviceName, uint commandCode, string jsonRequest)
        {
            if (serviceName != ServiceName || !Enum.IsDefined(typeof(CustomTriggerServiceCommands), (int)commandCode))
            {
                return (ErrorNumber(CustomTriggerServiceErrors.FunctionNotFoundError), null);
            }

            CustomTriggerServiceCommands command = (CustomTriggerServiceCommands)commandCode;
            JObject request = JObject.Parse(jsonRequest);
            string triggerId = (string)request[Constants.triggerIdJsonName];

            if (command == CustomTriggerServiceCommands.StopBiosEventCustomTrigger)
            {
                if (triggerId == null)
                {
                    triggers.Clear();
                    return (0, BiosEventCustomTriggerResults.Success);
                }

                return (0, triggers.Remove(triggerId) ? BiosEventCustomTriggerResults.Success : BiosEventCustomTriggerResults.SpecifiedTriggerIdHasNotStartedCustomTrigger);
            }

            if (String.IsNullOrEmpty(triggerId))
            {
                return (ErrorNumber(CustomTriggerServiceErrors.TriggerIdNullError), null);
            }

            triggers.TryGetValue(triggerId, out Trigger trigger);
            if (command == CustomTriggerServiceCommands.StartBiosEventCustomTrigger)
            {
                JToken eventId = request[Constants.eventIdJsonName];
                if (trigger != null)
                {
                    return (0, BiosEventCustomTriggerResults.SameTriggerIdHasAlreadyStartedCustomTrigger);
                }
                if (eventId == null || eventId.Type == JTokenType.Null)
                {
                    return (ErrorNumber(CustomTriggerServiceErrors.EventIdNullError), null);
                }

                triggers[triggerId] = new Trigger { EventId = (uint)eventId };
                return (0, BiosEventCustomTriggerResults.Success);
            }

            if (command == CustomTriggerServiceCommands.GetTriggerIdInformation)
            {
                List<uint> events = trigger?.Events ?? new List<uint>();
                return (0, new JObject { ["total_count"] = events.Count, ["event"] = new JArray(events) });
            }

            if (trigger == null)
            {
                return (ErrorNumber(CustomTriggerServiceErrors.SpecifiedTriggerIdHasNotStartedCustomTriggerError), null);
            }

            switch (command)
            {
                case CustomTriggerServiceCommands.RaiseCustomEventTrigger:
                    trigger.Events.Add(trigger.EventId);
                    return (0, trigger.EventId);
                case CustomTriggerServiceCommands.QueryBiosEventData:
                    return (0, trigger.Events.Count > 0 ? 1u : 0u);
                default:
                    return (0, trigger.Events.LastOrDefault());
            }
        }
    }
}
