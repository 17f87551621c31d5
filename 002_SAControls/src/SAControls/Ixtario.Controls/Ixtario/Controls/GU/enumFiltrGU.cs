/*
 * Filter values numbered 0 to 7; All is the default.
 */
namespace Ixtario.Controls
{
    public enum enumFiltrGU
    {
        All,
        InStartProcessing,
        InProcessing,
        InAlarm,
        InBadOrder,
        WhenConnectionIsBroken,
        Static,
        Moove
    }
}
