/*
 * Bit flags 0x01 through 0x10, with alias names reusing the same bits.
 */
using System;

namespace Ixtario.Controls
{
    [Flags]
    public enum enumMoveOnAlarm
    {
        /// <summary>
        /// None is a real bit, not zero, so it combines like any flag.
        /// </summary>
        None = 0x01,
        InProcessing = 0x02,
        InAlarm = 0x04,
        InBadOrder = 0x08,
        WhenConnectionIsBroken = 0x10,
        // имена GuardUnit
        Normal = None,
        Processing = InProcessing,
        Expression = InAlarm,
        Device = InBadOrder,
        Connect = WhenConnectionIsBroken

    }
}
