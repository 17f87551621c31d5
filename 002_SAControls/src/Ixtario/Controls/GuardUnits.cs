using System.Collections.Generic;

namespace Ixtario.Controls
{
    /// <summary>
    /// Список охраняемых объектов элемента управления (MapsUC, PanelPict):
    /// список не меняется непосредственно, изменения передаются владельцу событиями
    /// </summary>
    public class GuardUnits
    {
        public delegate void DelegatOfAddUnit(GuardUnit gu);
        public delegate void DelegatOfRemoveUnit(GuardUnit gu);
        public delegate void DelegatOfClearUnits();

        public event DelegatOfAddUnit AddUnit;
        public event DelegatOfRemoveUnit RemoveUnit;
        public event DelegatOfClearUnits ClearUnits;

        private List<GuardUnit> list;

        public GuardUnits(List<GuardUnit> lGU)
        {
            list = lGU;
        }

        /// <summary>
        /// Количество объектов
        /// </summary>
        public int Count
        {
            get { return list.Count; }
        }

        /// <summary>
        /// Объект по его ID (null, если его нет)
        /// </summary>
        public GuardUnit this[int idObj]
        {
            // Linear search by IDObj; returns the first match, or null when no unit has that ID.
            get { return list.Find(delegate(GuardUnit gu) { return gu.IDObj == idObj; }); }
        }

        /// <summary>
        /// The list is never touched here. With no handler attached the call does nothing, and the
        /// owner decides whether and how the unit is stored.
        /// </summary>
        public void Add(GuardUnit gu)
        {
            if (AddUnit != null) AddUnit(gu);
        }

        public void Remove(GuardUnit gu)
        {
            if (RemoveUnit != null) RemoveUnit(gu);
        }

        public void Clear()
        {
            if (ClearUnits != null) ClearUnits();
        }
    }
}
