/*
 * Five edit modes numbered 0 to 4; None is the default.
 */
namespace Ixtario.Controls
{
    public enum enumEditModeGU
    {
        None,
        SetKoordinate,
        EditKoordinate,
        DelKoordinate,
        BeginDrag,
    }
}
