/*
 * JSON property names shared by the request classes' JsonProperty attributes.
 */
namespace Ixvevo.Bridge.Client.SDKs.CustomTriggerSDK
{
    internal class Constants
    {
        public const string triggerIdJsonName = "triggerId";
        public const string eventIdJsonName = "eventId";
        public const string clientIdJsonName = "clientId";
    }
}
