using Ixvevo.Bridge.Client.Error;
using Ixvevo.Bridge.Client.SDKs.CustomTriggerSDK.Enums;
using Ixvevo.Bridge.Client.SDKs.CustomTriggerSDK.JsonObjects;
using Ixvevo.Bridge.Client.Utils;
using Ixvevo.Bridge.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Threading.Tasks;

namespace Ixvevo.Bridge.Client.SDKs.CustomTriggerSDK
{
    /// <summary>
    /// This SDK contains all of the interfaces offered by the CustomTriggerService
    /// and can be used to communicate with this service to retrieve/execute functionality.
    /// </summary>
    public static class CustomTriggerHelper
    {
        /// <summary>
        /// CustomTriggerService name.
        /// </summary>
		private const string CustomTriggerServiceName = "CustomTriggerService";

        /// <summary>
        /// HPSysInfoRpcEndpoint name.
        /// </summary>
        private const string RpcClientEndPointName = "HPSysInfoRpcEndpoint";

        /// <summary>
        /// Rpc client for issuing commands.
        /// </summary>
        private static RpcClient client;

        /// <summary>
        /// Internal use only - Helper for mapping error codes 
        /// to service specific error messages.
        /// </summary>
        private static RpcErrorHelper errorHelper;

        /// <summary>
        /// Internal use only - Event Logger.
        /// </summary>
        private static SystemInformationEventSource logger;

        /// <summary>
        /// Internal use only - Utility helper class to use.
        /// </summary>
        private static UtilHelper utilHelper;

        /// <summary>
        /// Event ID that starts the custom trigger for all defined events.
        /// </summary>
        public const int ListenAllEvents = 0;

        /// <summary>
        /// Static constructor for initialization of the class.
        /// </summary>
		static CustomTriggerHelper()
        {
            // RpcErrorHelper
            errorHelper = new RpcErrorHelper(CustomTriggerServiceErrors.ErrorMessages);

            // Logger
            logger = SystemInformationEventSource.Log;

            // Util Helper
            utilHelper = new UtilHelper(logger, CustomTriggerServiceErrors.ErrorMessages);

            // Acquire Rpc Client Handle to use for commands.
            client = RpcClient.GetClientForEndpoint(RpcClientEndPointName);
        }

		#region Public functions

        /// <summary>
        /// When you call this function, the service will send a custom event trigger to the system.
        /// </summary>
        /// <param name="triggerId">Specify the identifier to be delivered in CustomData of the raised UCTDEV_CustomEvent_Event to identify the source of the custom event trigger.</param>
        /// <returns>This function will return a uint which consists of HP event ids.</returns>
        public async static Task<uint> RaiseCustomEventTriggerAsync(string triggerId)
        {
            // Construct JSON request string
            string JsonRequest = JsonConvert.SerializeObject(new CustomTriggerIdRequest(triggerId));

                // The trigger ID is validated when the request object is built, so a null or empty
                // ID throws before any RPC call is made.
                return await RpcClientUtil.RunCustomCapabilityCommandAsync<uint>(
                    client,
                    utilHelper,
                    logger,
                    CustomTriggerServiceName,
                    JsonRequest,
					(uint)CustomTriggerServiceCommands.RaiseCustomEventTrigger);
 
        }

        /// <summary>
        /// You can call this function to start the BIOS event monitoring feature.
        /// You need to pass an arbitrary trigger ID and an HP event ID as the arguments to the function.
        /// Be aware that each event ID is unique. Create a unique trigger ID for each event ID that you specify.
        /// Once started, each call to Custom Event Trigger Function passes the trigger ID you specified along with the custom data to the specified Event ID.
        /// BIOS can subsequently publish the custom data using HP_KernEvtSubscribe function when the trigger event has triggered.Multiple clients can call this API with same event ID and use subscribe to get the notification.
        /// </summary>
        /// <param name="triggerId">Specify a desired trigger ID to be added to the events to be triggered. This trigger ID will also be contained in the CustomData of each raised event.</param>
        /// <param name="eventId">Specify the HP event ID to start the watch.If you specify HPA_CUSTOM_EVENT_TRIGGER_ALL_EVENTS, the function will start the custom event for all defined HP events.</param>
        /// <returns>An int, Success(0) on success or subcode failure on failure.</returns>
        public async static Task<int> StartBiosEventCustomTriggerAsync(string triggerId, uint eventId)
        {
            // Construct JSON request string
            string JsonRequest = JsonConvert.SerializeObject(new StartBiosEventCustomTriggerRequest(triggerId, eventId));

            // The event ID is sent as given; ListenAllEvents (0) starts the trigger for every
            // defined event, and an ID that is already started reports its result through the
            // returned int rather than by throwing.
            return await RpcClientUtil.RunCustomCapabilityCommandAsync<int>(
                    client,
                    utilHelper,
                    logger,
                    CustomTriggerServiceName,
                    JsonRequest,
                    (uint)CustomTriggerServiceCommands.StartBiosEventCustomTrigger);
        }

        /// <summary>
        /// Call the function to stop monitoring the BIOS events and stop waiting on the Custom Event trigger function to return.
        /// </summary>
        /// <param name="triggerId">Specify the trigger ID you specified with the Start BIOS Event Custom Trigger function. Once this variable is specified, only the thread waiting on the Custom Event trigger with this ID argument is terminated.If not specified, the function stops waiting on all threads.</param>
        /// <returns>An int, Success(0) on success or subcode failure on failure.</returns>
        public async static Task<int> StopBiosEventCustomTriggerAsync(string triggerId = null)
        {
            // Construct JSON request string
            string JsonRequest = JsonConvert.SerializeObject(new StopBiosEventCustomTriggerRequest(triggerId));

            // A null or empty trigger ID is sent as a null triggerId, which asks the service to
            // stop every waiting trigger rather than raising an argument error.
            return await RpcClientUtil.RunCustomCapabilityCommandAsync<int>(
                    client,
                    utilHelper,
                    logger,
                    CustomTriggerServiceName,
                    JsonRequest,
                    (uint)CustomTriggerServiceCommands.StopBiosEventCustomTrigger);
        }

        /// <summary>
        /// If the process doesn't use HP_KernEvtSubscribe, the application can call this function to query whether the Custom Event Trigger function is captured using the given trigger ID.
        /// If the ID first queried returns false, it doesn't mean all event codes for a given trigger ID is traversed, so the application should continue to call all HP event codes with this function until HP_KernEvtSubscribe returns TRUE.
        /// </summary>
        /// <param name="triggerId">Specify the trigger ID you specified with the Start BIOS Event Custom Trigger function.</param>
        /// <returns>This function will return a uint which consists of HP event ids.</returns>
        public async static Task<uint> QueryBiosEventDataAsync(string triggerId)
        {
            // Construct JSON request string
            string JsonRequest = JsonConvert.SerializeObject(new CustomTriggerIdRequest(triggerId));

            // This uses the same request shape as the raise and ID queries, so the service tells
            // these commands apart only by the command code passed below.
            return await RpcClientUtil.RunCustomCapabilityCommandAsync<uint>(
                    client,
                    utilHelper,
                    logger,
                    CustomTriggerServiceName,
                    JsonRequest,
                    (uint)CustomTriggerServiceCommands.QueryBiosEventData);
        }

        /// <summary>
        /// Returns the event identifier of the Custom Event that was triggered. The identifier is in the range of HPEVT_HP_EVENT_CUSTOM.
        /// </summary>
        /// <param name="triggerId">Specify the trigger ID you specified with the Start BIOS Event Custom Trigger function.</param>
        /// <returns>This function will return a uint which consists of HP event ids.</returns>
        public async static Task<uint> QueryBiosEventIdAsync(string triggerId)
        {
            // Construct JSON request string
            string JsonRequest = JsonConvert.SerializeObject(new CustomTriggerIdRequest(triggerId));

            // The trigger ID must be one that was started earlier; otherwise the service can
            // report the not-started error code, which is then mapped to a message through
            // utilHelper.
            return await RpcClientUtil.RunCustomCapabilityCommandAsync<uint>(
                    client,
                    utilHelper,
                    logger,
                    CustomTriggerServiceName,
                    JsonRequest,
                    (uint)CustomTriggerServiceCommands.QueryBiosEventId);
        }

        /// <summary>
        /// Returns the following JSON object string. This function is for debug purposes.
        /// {"total_count":0,"event":[]}.
        /// </summary>
        /// <param name="triggerId">Specify the trigger ID you specified with the Start BIOS Event Custom Trigger function.</param>
        /// <returns>This function will return a JObject.</returns>
        public async static Task<JObject> GetTriggerIdInformationAsync(string triggerId)
        {
            // Construct JSON request string
            string JsonRequest = JsonConvert.SerializeObject(new CustomTriggerIdRequest(triggerId));

            // The result is returned as a raw JObject, so the caller must read fields such as
            // total_count and event by name, because no typed object is built for them.
            return await RpcClientUtil.RunCustomCapabilityCommandAsync<JObject>(
                    client,
                    utilHelper,
                    logger,
                    CustomTriggerServiceName,
                    JsonRequest,
                    (uint)CustomTriggerServiceCommands.GetTriggerIdInformation);
        }

        #endregion
    }
}
