using Ixvevo.Bridge.Client.SDKs.CustomTriggerSDK.Enums;
using Newtonsoft.Json;
using System;

namespace Ixvevo.Bridge.Client.SDKs.CustomTriggerSDK.JsonObjects
{
    /// <summary>
    /// Unlike the other requests, this one allows a missing trigger ID, because a missing ID means
    /// stop all.
    /// </summary>
    public sealed class StopBiosEventCustomTriggerRequest
    {
        /// <summary>
        /// Specify the trigger ID you specified with the Start BIOS Event Custom Trigger function.
        /// Once this variable is specified, only the thread waiting on the Custom Event trigger with this ID argument is terminated.
        /// If not specified, the function stops waiting on all threads.
        /// </summary>
        [JsonProperty(PropertyName = Constants.triggerIdJsonName)]
        public string TriggerId { get; set; }

        public StopBiosEventCustomTriggerRequest(string inTriggerId)
        {
            // An empty string is turned into null so that both forms are serialized the same way
            // and mean stop all.
            if (String.IsNullOrEmpty(inTriggerId))
            {
                inTriggerId = null;
            }

            TriggerId = inTriggerId;
        }
    }
}
