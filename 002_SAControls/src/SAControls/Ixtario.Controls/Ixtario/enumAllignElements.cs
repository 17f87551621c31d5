/*
 * Eight element alignment choices, implicitly numbered 0 through 7 in declared order.
 */
namespace Ixtario
{
    /// <summary>
    /// Варианты выравнивания элементов
    /// </summary>
    public enum enumAllignElements
    {
        OnLeft,
        OnCenter,
        OnRight,
        OnTop,
        OnMidle,
        OnBottom,
        OnHorizont,
        OnVertical,
    }
}
