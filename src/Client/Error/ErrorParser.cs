namespace Ixvevo.Bridge.Client.Error
{
    /// <summary>
    /// Builds the error codes that the client reports for a service's own error numbers.
    /// </summary>
    public static class ErrorParser
    {
        /// <summary>
        /// Upper bits that mark a code as a service application error.
        /// </summary>
        private const int ServiceApplicationErrorMask = unchecked((int)0xA0040000);

        /// <summary>
        /// Returns the code of a service application error: its last 8 bits are the service's error number.
        /// </summary>
        /// <param name="serviceErrorNumber">The service's own error number.</param>
        /// <returns>The error code.</returns>
        public static int ServiceApplicationErrorCode(int serviceErrorNumber)
        {
            return ServiceApplicationErrorMask | (serviceErrorNumber & 0xFF);
        }
    }
}
