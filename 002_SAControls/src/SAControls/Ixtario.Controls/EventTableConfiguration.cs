/*
 * Four event-table layout values, implicitly numbered 0 through 3 in order.
 */
namespace Ixtario.Controls
{
    public enum EventTableConfiguration
    {
        TableTop,
        TableLeft,
        Vertical,
        Horizontal
    }
}
