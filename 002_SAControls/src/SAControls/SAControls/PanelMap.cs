/*
 * Wraps a MapsUC map with a toolbar and a side list view, and passes user actions and settings
 * through to the map. One click handler serves both the toolbar and the "Lists" drop-down: it sets
 * the zoom from the step buttons, refreshes traffic, or filters and shows the list. One
 * check-state handler mirrors the four toggle buttons onto map flags. The public properties read
 * and write the map directly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ixtario.Controls
{
    public partial class PanelMap : UserControl
    {
        public PanelMap()
        {
            InitializeComponent();
            // The map gets the list view only after InitializeComponent has created listView1.
            mapsUC1.ListViewGU = listView1;
        }

        public void SetMapsUC(string path)
        {
            mapsUC1.PathCache = path;
        }
        private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            ToolStripItem item = e.ClickedItem;
            // The match is case-sensitive, so ZMinus and ZPlus fall through and are handled by
            // their own Click handlers. For z19 the tooltip "19" is parsed and clamped to
            // MinZoom..MaxZoom.
            if (item.Name.StartsWith("z"))//масштаб z1 - z19
                mapsUC1.Zoom = Math.Max(mapsUC1.MinZoom, Math.Min(mapsUC1.MaxZoom, Convert.ToInt32(item.ToolTipText)));
            else if (item == refreshTraffic)
                mapsUC1.RefreshTraffic();
            else if (item.OwnerItem == Lists)//пункты "Списки": Tag 0 - убрать список, 2 - все объекты по номерам
            {
                // Menu Tags run from 0 to 7 and index the array below. For example, "Тревоги" has
                // Tag 3, which gives InAlarm; Tags 0, 1 and 2 all give All.
                int tag = Convert.ToInt32(item.Tag);
                enumFiltrGU filtr = new enumFiltrGU[] { enumFiltrGU.All, enumFiltrGU.All, enumFiltrGU.All, enumFiltrGU.InAlarm, enumFiltrGU.InBadOrder,
                    enumFiltrGU.WhenConnectionIsBroken, enumFiltrGU.InProcessing, enumFiltrGU.Moove }[tag];
                listView1.Visible = tag != 0;
                // The list is hidden before this return, so "Убрать список" (Tag 0) only hides it
                // and leaves the map as it is.
                if (tag == 0) return;
                // Tag 2 sorts by column 2, and every other list sorts by column 1.
                listView1.ListViewItemSorter = new ListViewItemComparer(tag == 2 ? 2 : 1);
                mapsUC1.ListGUToListView(filtr);
                mapsUC1.ShowObjects(filtr);
            }
        }

        /// <summary>
        /// Gibrid, Traffic, MeasureDistance and AllLabel share this handler; the sender picks which
        /// map flag gets the button's checked state.
        /// </summary>
        private void toolStripButton_CheckStateChanged(object sender, EventArgs e)
        {
            ToolStripButton b = (ToolStripButton)sender;
            if (b == Gibrid) mapsUC1.Gibrid = b.Checked;
            else if (b == Traffic) mapsUC1.Traffic = b.Checked;
            else if (b == MeasureDistance) mapsUC1.MeasureDistance = b.Checked;
            else if (b == AllLabel) mapsUC1.AllLabel = b.Checked;
        }

        private void searchButton_Click(object sender, EventArgs e)
        {
            mapsUC1.ShowSearchDialog("");
        }

        private void ZMinus_Click(object sender, EventArgs e)
        {
            DecreaseZoom();
        }

        public void DecreaseZoom()
        {
            mapsUC1.DecreaseZoom();
        }

        public void IncreaseZoom()
        {
            mapsUC1.IncreaseZoom();
        }

        private void ZPlus_Click(object sender, EventArgs e)
        {
            IncreaseZoom();
        }

        public void AddGU(GuardUnit GU)
        {
            mapsUC1.ListGU.Add(GU);        
        }

        public void UpdatePict(GuardUnit gu)
        {
            mapsUC1.ListGU.Add(gu);//уже известный карте объект MapsUC обновляет (UpdatePict)
        }

        public GuardUnit CurrentGU{
            get { return mapsUC1.SelectedGU; }
        }
        
        public bool NewInterfase
        {
            get { return mapsUC1.NewInterfase; }
            set { mapsUC1.NewInterfase = value; }
        }

        public bool TextShow
        {
            get { return mapsUC1.TextShow; }
            set { mapsUC1.TextShow = value; }
        }

        public Font FontGU
        {
            get { return mapsUC1.FontGU; }
            set { mapsUC1.FontGU = value; }
        }

        public enumViewPict ViewPict
        {
            get { return mapsUC1.ViewPict; }
            set { mapsUC1.ViewPict = value; }
        }

        public TypeMap MapType
        {
            get { return mapsUC1.MapType; }
            set { mapsUC1.MapType = value; }
        }

        public int CountGU
        {
            get { return mapsUC1.ListGU.Count; }
        }
    }
}
