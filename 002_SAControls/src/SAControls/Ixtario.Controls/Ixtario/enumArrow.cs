/*
 * Values run 0 to 3, so Both equals Start | End numerically.
 */
namespace Ixtario
{
    public enum enumArrow
    {
        None,
        Start,
        End,
        Both,
    }
}
