namespace Ixvevo.Bridge.Client.SDKs.CustomTriggerSDK.Enums
{
    /// <summary>
    /// Enums surfaced from the CustomTriggerService. To be used with RunCapabilityCommand.
    /// </summary> 
    internal enum CustomTriggerServiceCommands : int
    {
        /// <summary>
        /// Each value is a separate bit, so no two commands share a code; the service selects the
        /// command by this number.
        /// </summary>
        RaiseCustomEventTrigger = 2,
        StartBiosEventCustomTrigger = 4,
        StopBiosEventCustomTrigger = 8,
        QueryBiosEventData = 16,
        QueryBiosEventId = 32,
        GetTriggerIdInformation = 64
    }
}
