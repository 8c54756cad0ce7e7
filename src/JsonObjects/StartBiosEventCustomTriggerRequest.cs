/*
 * Builds the JSON request that starts BIOS event custom triggering, pairing a trigger ID with an
 * event ID. CustomTriggerHelper serializes it under the triggerId and eventId names. Only the
 * trigger ID is validated.
 */
using Ixvevo.Bridge.Client.Error;
using Ixvevo.Bridge.Client.SDKs.CustomTriggerSDK.Enums;
using Ixvevo.Bridge.Client.Utils;
using Ixvevo.Bridge.Logging;
using Newtonsoft.Json;
using System;
using System.Diagnostics.Tracing;

namespace Ixvevo.Bridge.Client.SDKs.CustomTriggerSDK.JsonObjects
{
    public sealed class StartBiosEventCustomTriggerRequest
    {
        /// <summary>
        /// The trigger ID.
        /// </summary>
        [JsonProperty(PropertyName = Constants.triggerIdJsonName)]
        public string TriggerId { get; set; }
        /// <summary>
        /// Specify the HP event ID to start the watch.
        /// </summary>
        [JsonProperty(PropertyName = Constants.eventIdJsonName)]
        public uint EventId { get; set; }

        public StartBiosEventCustomTriggerRequest(string inTriggerId, uint inEventId)
        {
            // Local Constants
            string methodName = "StartBiosEventCustomTriggerRequest";

            UtilHelper util = new UtilHelper(SystemInformationEventSource.Log, CustomTriggerServiceErrors.ErrorMessages);

            // An empty string counts as missing, just like null, so the request is never built
            // without a trigger ID.
            if (String.IsNullOrEmpty(inTriggerId))
            {
                ArgumentNullException ex = new ArgumentNullException("TriggerId");

                // Throws here, before EventId is assigned.
                throw util.GenerateException(methodName, ex.Message, ex, 0, EventLevel.Warning);
            }
            else
            {
                TriggerId = inTriggerId;
            }

            // Any uint is accepted, including 0, which CustomTriggerHelper names ListenAllEvents.
            EventId = inEventId;
        }
    }
}
