using Ixvevo.Bridge.Client.Error;
using System.Collections.Generic;

namespace Ixvevo.Bridge.Client.SDKs.CustomTriggerSDK.Enums
{
    /// <summary>
    /// Enums surfaced from the CustomTriggerService
    /// The last 8 bits of the hexadecimal value represents the service error
    /// code and is the number that should be returned for accurate message mapping.
    /// </summary> 
    public sealed class CustomTriggerServiceErrors
    {
        /// <summary>
        /// Successful
        /// </summary>
        public static int HpHsaSuccess = ErrorParser.ServiceApplicationErrorCode(0);

        /// <summary>
        /// Function not found error.
        /// </summary>
        public static int FunctionNotFoundError = ErrorParser.ServiceApplicationErrorCode(1);

        /// <summary>
        /// Internal service error.
        /// </summary>
        public static int InternalError = ErrorParser.ServiceApplicationErrorCode(2);

        /// <summary>
        /// Unable to do operation with null trigger id.
        /// </summary>
        public static int TriggerIdNullError = ErrorParser.ServiceApplicationErrorCode(3);

        /// <summary>
        /// Unable to do operation with null event id.
        /// </summary>
        public static int EventIdNullError = ErrorParser.ServiceApplicationErrorCode(4);

        /// <summary>
        /// Failed to parse JSON.
        /// </summary>
        public static int FailedToParseJsonError = ErrorParser.ServiceApplicationErrorCode(5);

        /// <summary>
        /// Error occurred while doing setup BIOS event sink.
        /// </summary>
        public static int SetupEventSinkError = ErrorParser.ServiceApplicationErrorCode(6);

        /// <summary>
        /// Specified trigger id has not started custom trigger error.
        /// </summary>
        public static int SpecifiedTriggerIdHasNotStartedCustomTriggerError = ErrorParser.ServiceApplicationErrorCode(7);

        /// <summary>
        /// Internal error, BIOS event listening stopped.
        /// </summary>
        public static int InternalErrorBiosEventListeningStopped = ErrorParser.ServiceApplicationErrorCode(8);

        /// <summary>
        /// Map error codes into description strings.
        /// </summary>
        public static Dictionary<int, string> ErrorMessages = new Dictionary<int, string>()
        {
            {FunctionNotFoundError, "Function is not supported"},
            {InternalError, "Internal service error"},
            {TriggerIdNullError, "Unable to do operation with null trigger id" },
            {EventIdNullError, "Unable to do operation with null event id" },
            {FailedToParseJsonError, "The sent JSON message was invalid or had an unexpected format" },
            {SetupEventSinkError, "Error occurred while doing setup BIOS event sink" },
            {SpecifiedTriggerIdHasNotStartedCustomTriggerError, "Specified trigger id has not started custom trigger error" },
            {InternalErrorBiosEventListeningStopped, "Internal error, BIOS event listening stopped" }
        };
    }

    /// <summary>
    /// Enums surfaced from the CustomTriggerService
    /// </summary> 
    public sealed class BiosEventCustomTriggerResults
    {
        /// <summary>
        /// Success.
        /// </summary>
        public static int Success = 0;

        /// <summary>
        /// Same trigger id has already started custom trigger.
        /// </summary>
        public static int SameTriggerIdHasAlreadyStartedCustomTrigger = 1;

        /// <summary>
        /// Specified trigger id has not started custom trigger.
        /// </summary>
        public static int SpecifiedTriggerIdHasNotStartedCustomTrigger = 2;

        /// <summary>
        /// Map result codes into description strings.
        /// </summary>
        public static Dictionary<int, string> ResultMessages = new Dictionary<int, string>()
        {
            {SameTriggerIdHasAlreadyStartedCustomTrigger, "Same trigger id has already started custom trigger"},
            {SpecifiedTriggerIdHasNotStartedCustomTrigger, "Specified trigger id has not started custom trigger"}
        };
    }
}
