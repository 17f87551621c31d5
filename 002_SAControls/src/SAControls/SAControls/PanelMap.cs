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
        }

        public void SetMapsUC(string path)
        {
            mapsUC1.PathCache = path;
        }
        private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        private void toolStripButton_CheckStateChanged(object sender, EventArgs e)
        {
        }

        private void searchButton_Click(object sender, EventArgs e)
        {
        }

        private void ZMinus_Click(object sender, EventArgs e)
        {
            DecreaseZoom();
        }

        public void DecreaseZoom()
        {
        }

        public void IncreaseZoom()
        {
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
