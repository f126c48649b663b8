/*
 * Balloon notification icon choices, with numeric values following the Windows shell NIIF
 * constants.
 */
using System;

namespace X10Dispatch
{
    [Flags]
    public enum NotifyIconBalloonIconFlags
    {
        NIIF_NONE = 0x00000000,
        NIIF_INFO = 0x00000001,
        NIIF_WARNING = 0x00000002,
        /// <summary>
        /// ERROR shares the low bits with INFO and WARNING, so compare icon values for equality.
        /// </summary>
        NIIF_ERROR = 0x00000003,
        /// <summary>
        /// Sits on its own bit, so it can be OR-ed with any icon value.
        /// </summary>
        NIIF_NOSOUND = 0x00000010
    };
}
