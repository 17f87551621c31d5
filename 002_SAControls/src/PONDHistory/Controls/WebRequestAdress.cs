/*
 * Small tool window that sends the typed address to the Nominatim geocoder and lists the places it
 * returns. Selecting a place passes its coordinates to the given map. When the obtain button is
 * shown, it raises ObtainCoordinates with the selected place. Search fills the list. ShowPlace and
 * Obtain act only on entries that are Place objects, so the status and error lines added to the
 * same list are ignored when selected.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Windows.Forms;
using System.Xml;

namespace Ixtario.Controls
{
    /// <summary>
    /// Поиск адреса через веб-геокодер: найденное место показывается на карте,
    /// его координаты (X - долгота, Y - широта) передаются событием ObtainCoordinates
    /// </summary>
    public class WebRequestAdress : Form
    {
        public delegate void DelegatOfObtainCoordinates(object source, PointF coordinates);
        public event DelegatOfObtainCoordinates ObtainCoordinates;

        /// <summary> Адрес геокодера (OpenStreetMap Nominatim) </summary>
        public static string GeocoderURL = "http://nominatim.openstreetmap.org/search?format=xml&q=";

        /// <summary>
        /// The map is supplied by the caller; this form only moves it and never creates or disposes
        /// it.
        /// </summary>
        private Maps map;
        private TextBox tbAdress = new TextBox();
        private Button btnSearch = new Button();
        private ListBox lbPlaces = new ListBox();
        private Button btnObtain = new Button();

        /// <summary>
        /// One geocoder result; ToString supplies the text shown in the list box.
        /// </summary>
        private class Place
        {
            public string Name;
            public PointF Coordinates;
            public override string ToString() { return Name; }
        }

        /// <summary>
        /// showObtane shows or hides the obtain button, and adress pre-fills the search box.
        /// </summary>
        public WebRequestAdress(Maps map, string pathCache, bool showObtane, string adress)
        {
            this.map = map;
            Text = "Поиск адреса";
            ClientSize = new Size(420, 260);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;

            // When the window is resized, the anchors keep the box stretching with the width, the
            // list filling the form, and the buttons pinned to the right and bottom edges.
            tbAdress.SetBounds(8, 8, 318, 22);
            tbAdress.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            tbAdress.Text = adress;
            btnSearch.SetBounds(332, 7, 80, 24);
            btnSearch.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnSearch.Text = "Найти";
            btnSearch.Click += delegate { Search(); };
            lbPlaces.SetBounds(8, 38, 404, 180);
            lbPlaces.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lbPlaces.SelectedIndexChanged += delegate { ShowPlace(); };
            btnObtain.SetBounds(252, 226, 160, 26);
            btnObtain.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnObtain.Text = "Получить координаты";
            btnObtain.Visible = showObtane;
            btnObtain.Click += delegate { Obtain(); };
            Controls.AddRange(new Control[] { tbAdress, btnSearch, lbPlaces, btnObtain });
            // Pressing Enter in the form triggers the search button.
            AcceptButton = btnSearch;
        }

        private void Search()
        {
            // Earlier results are cleared first, so the list shows only the outcome of this
            // search.
            lbPlaces.Items.Clear();
            Cursor = Cursors.WaitCursor;
            try
            {
                // The text is percent-escaped so that spaces and Cyrillic letters survive in the
                // query string. A User-Agent header identifies the client, and Russian-language
                // names are requested.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(GeocoderURL + Uri.EscapeDataString(tbAdress.Text));
                request.UserAgent = "SAControls";
                request.Headers.Add("Accept-Language", "ru");
                XmlDocument doc = new XmlDocument();
                using (WebResponse response = request.GetResponse())
                    doc.Load(response.GetResponseStream());
                // Each place element of the XML reply becomes one entry, with lon as X and lat as
                // Y.
                foreach (XmlElement e in doc.GetElementsByTagName("place"))
                {
                    Place p = new Place();
                    p.Name = e.GetAttribute("display_name");
                    // Invariant culture is used because the reply writes a dot as the decimal
                    // separator. A missing or malformed attribute throws and ends in the catch
                    // block.
                    p.Coordinates = new PointF(float.Parse(e.GetAttribute("lon"), CultureInfo.InvariantCulture),
                                               float.Parse(e.GetAttribute("lat"), CultureInfo.InvariantCulture));
                    lbPlaces.Items.Add(p);
                }
                // When there are no results, a text line is shown instead; it is not a Place, so
                // selecting it does nothing.
                if (lbPlaces.Items.Count == 0) lbPlaces.Items.Add("Адрес не найден");
            }
            catch (Exception ex)
            {
                // Any network or parsing failure is shown in the list instead of propagating.
                // Places parsed before the failure stay in the list.
                lbPlaces.Items.Add("Ошибка запроса: " + ex.Message);
            }
            // Reached on both paths, because the catch block swallows every exception.
            Cursor = Cursors.Default;
        }

        private void ShowPlace()
        {
            Place p = lbPlaces.SelectedItem as Place;
            // Zoom is raised to at least 15 but never lowered. For example, a map at zoom 10 goes
            // to 15, and one at 17 stays at 17.
            if (p != null) map.SetCentr(p.Coordinates, Math.Max(map.Zoom, 15));
        }

        private void Obtain()
        {
            Place p = lbPlaces.SelectedItem as Place;
            // Nothing is raised when no place is selected or when there is no subscriber.
            if (p != null && ObtainCoordinates != null) ObtainCoordinates(this, p.Coordinates);
        }
    }
}
