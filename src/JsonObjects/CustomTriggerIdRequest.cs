/*
 * Builds the one-field JSON request body that carries a trigger ID. CustomTriggerHelper serializes
 * it with Newtonsoft.Json, and the constructor rejects a missing ID before any request is sent.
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
    public sealed class CustomTriggerIdRequest
    {
        /// <summary>
        /// The trigger ID.
        /// </summary>
        [JsonProperty(PropertyName = Constants.triggerIdJsonName)]
        public string TriggerId { get; set; }

        public CustomTriggerIdRequest(string inTriggerId)
        {
            // Local Constants
            string methodName = "CustomTriggerIdRequest";

            UtilHelper util = new UtilHelper(SystemInformationEventSource.Log, CustomTriggerServiceErrors.ErrorMessages);

            // Null and empty strings are both refused, so TriggerId is never empty on a
            // constructed object.
            if (String.IsNullOrEmpty(inTriggerId))
            {
                ArgumentNullException ex = new ArgumentNullException("TriggerId");

                // Throws the exception that GenerateException returns, built from the
                // ArgumentNullException's message with code 0 at Warning level.
                throw util.GenerateException(methodName, ex.Message, ex, 0, EventLevel.Warning);
            }
            else
            {
                TriggerId = inTriggerId;
            }
        }
    }
}
