using System.Diagnostics.Tracing;

namespace Ixvevo.Bridge.Logging
{
    /// <summary>
    /// Event source that every client class logs to.
    /// </summary>
    [EventSource(Name = "Ixvevo-Bridge-SystemInformation")]
    public sealed class SystemInformationEventSource : EventSource
    {
        /// <summary>
        /// The shared logger.
        /// </summary>
        public static readonly SystemInformationEventSource Log = new SystemInformationEventSource();

        /// <summary>
        /// Logs a failure of a method at the given level.
        /// </summary>
        /// <param name="methodName">The method that failed.</param>
        /// <param name="message">What went wrong.</param>
        /// <param name="errorCode">The error code.</param>
        /// <param name="level">The level to log at.</param>
        [NonEvent]
        public void Failure(string methodName, string message, int errorCode, EventLevel level)
        {
            if (IsEnabled(level, EventKeywords.None))
            {
                Write("Failure", new EventSourceOptions { Level = level }, new { MethodName = methodName, Message = message, ErrorCode = errorCode });
            }
        }
    }
}
