/*
 * Runs each CustomTriggerHelper call once, in a fixed order, for the trigger and event IDs given
 * on the command line, and prints one line per call. Show wraps every call, so a thrown exception
 * prints its message and the run goes on to the next call. Int result codes are spelled out from
 * BiosEventCustomTriggerResults.ResultMessages.
 */
using Ixvevo.Bridge.Client.SDKs.CustomTriggerSDK;
using Ixvevo.Bridge.Client.SDKs.CustomTriggerSDK.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Threading.Tasks;

namespace Ixvevo.Bridge.Examples
{
    /// <summary>
    /// Runs each CustomTriggerHelper call for one trigger ID and event ID: dotnet run --project example -- TRIGGER_ID EVENT_ID
    /// </summary>
    public static class Program
    {
        public static async Task Main(string[] args)
        {
            // Expects two arguments, and args[1] must parse as a uint; otherwise Main throws
            // before any call is made.
            string triggerId = args[0];
            uint eventId = uint.Parse(args[1]);

            // Start comes first and Stop last, so the calls between them act on a started trigger,
            // and Raise comes before the queries so they can see an event.
            await Show("Start", () => CustomTriggerHelper.StartBiosEventCustomTriggerAsync(triggerId, eventId));
            await Show("Raise", () => CustomTriggerHelper.RaiseCustomEventTriggerAsync(triggerId));
            await Show("QueryBiosEventData", () => CustomTriggerHelper.QueryBiosEventDataAsync(triggerId));
            await Show("QueryBiosEventId", () => CustomTriggerHelper.QueryBiosEventIdAsync(triggerId));
            await Show("GetTriggerIdInformation", () => CustomTriggerHelper.GetTriggerIdInformationAsync(triggerId));
            await Show("Stop", () => CustomTriggerHelper.StopBiosEventCustomTriggerAsync(triggerId));
        }

        /// <summary>
        /// Prints a call's result, a nonzero Start or Stop result with its message, or the exception's message.
        /// </summary>
        private static async Task Show<T>(string name, Func<Task<T>> call)
        {
            try
            {
                T result = await call();
                object shown = result;
                // Only a boxed int matches here, so uint results such as Raise's print as plain
                // numbers, and an int missing from the table prints unchanged.
                if (result is int code && BiosEventCustomTriggerResults.ResultMessages.TryGetValue(code, out string text))
                {
                    shown = code + " (" + text + ")";
                }
                else if (result is JObject json)
                {
                    shown = json.ToString(Formatting.None);
                }
                Console.WriteLine(name + ": " + shown);
            }
            catch (Exception ex)
            {
                Console.WriteLine(name + ": " + ex.Message);
            }
        }
    }
}
