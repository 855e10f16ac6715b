using System;

namespace ActivePrint.Transports
{
    /// <summary>
    /// Enum of return values for printing.
    /// </summary>
    enum TransportResult
    {
        /// <summary>
        /// The file was successfully sent to the ActivePrint System Server
        /// </summary>
        Success,
        /// <summary>
        /// The file was not successfully sent to the ActivePrint System Server
        /// </summary>
        Failure
    }
}
