using System;

namespace ActivePrint.POOM
{
    /// <summary>
    /// Enum of standard POOM item types
    /// </summary>
    enum StandardPOOMItemTypes
    {
        /// <summary>
        /// The POOM item type is an appointment
        /// </summary>
        Appointments,
        /// <summary>
        /// The POOM item type is a contact
        /// </summary>
        Contacts,
        /// <summary>
        /// The POOM item type is a task
        /// </summary>
        Tasks
    }
}
