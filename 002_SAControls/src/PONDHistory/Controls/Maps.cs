/*
 * Displays a pannable, zoomable tile map from one of several online providers, keeps downloaded
 * tiles in a disk cache, can add hybrid and traffic overlays, and measures distances along clicked
 * points. Setting MapType rebuilds the layer list. Every navigation step moves topLeftCorner
 * (world pixels at the current zoom) and then calls LoadVisibleBits. That method turns each
 * visible tile index into a URL per layer and starts an asynchronous download unless the tile is
 * already on disk or pending in sendUrl. Completed downloads go to disk, or into trafficByURL for
 * traffic tiles, and trigger a repaint; OnPaint draws only from those two stores. Cache paths and
 * the INI file holding the saved view both derive from PathCache.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Net;
using System.IO;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace Ixtario.Controls
{
    /// <summary>
    /// All map state lives in fields shared by the mouse handlers, the two timers and the download
    /// callbacks. World coordinates are pixels on a square of LevelSize[zoom] pixels per side.
    /// </summary>
    public class Maps : UserControl
    {
        /// <summary>
        /// Upper bound for the pending-download set sendUrl. LoadUrlFromInternet refuses new
        /// requests above it, LoadVisibleBits trims the set back to 50 entries, and the refresh
        /// timer empties it.
        /// </summary>
        private const int maxCacheLength = 200;
        /// <summary>
        /// Every provider case in MapType resets this to 256×256. A tile index times this size
        /// gives the tile's world-pixel origin.
        /// </summary>
        private Size TileSize = new Size(256, 256);
        /// <summary>
        /// Root of the on-disk tile cache: the PathCache argument with Cache appended. It is also
        /// the base for the raw-bytes dump written when a download cannot be decoded as an image.
        /// </summary>
        protected string pathCache;
        /// <summary>
        /// INI file holding the last X, Y, Zoom and MapType. It is read in PathCache and written in
        /// OnHandleDestroyed.
        /// </summary>
        private string fileINI;

        /// <summary>
        /// World-pixel position, at the current zoom, of the control's client origin. Drawing
        /// subtracts it from tile origins, and every zoom path rescales it.
        /// </summary>
        protected Point topLeftCorner;
        /// <summary>
        /// Copy of topLeftCorner taken on left mouse down. OnMouseClick compares against it to tell
        /// a click from a drag.
        /// </summary>
        protected Point oldTopLeftCorner;
        /// <summary>
        /// Last mouse location seen while dragging or starting a selection. Panning offsets the
        /// corner by the difference from it.
        /// </summary>
        protected Point oldMousePosition;

        private TypeMap mapType;
        /// <summary>
        /// Layers drawn bottom to top in list order. The base layer sits at index 0 and a hybrid
        /// overlay goes in at index 1. A traffic layer, when present, is expected to be the last
        /// entry.
        /// </summary>
        private List<MapLayer> mapLayers;
        /// <summary>
        /// URLs whose downloads are pending, used as a set so the same tile is not requested twice;
        /// the value is always 0.
        /// </summary>
        private Dictionary<string, int> sendUrl = new Dictionary<string, int>();
        /// <summary>
        /// Decoded traffic tiles kept in memory, keyed by MapPoint.ToString, so the key leaves out
        /// the URL's time stamp.
        /// </summary>
        private Dictionary<string, Image> trafficByURL = new Dictionary<string, Image>();
        /// <summary>
        /// Downloads started but not yet completed. When a completion brings it to 0 the pending
        /// set is emptied, and the refresh timer also resets it to 0.
        /// </summary>
        private int countRequests = 0;
        /// <summary>
        /// Right-button selection rectangle in client pixels. It is drawn while drawRectFrame is
        /// set, and on release the view zooms into it.
        /// </summary>
        private Rectangle rectFrame = new Rectangle();
        private bool drawRectFrame = false;

        /// <summary>
        /// Lazy tile-index sequence from GetVisibleBits. It is re-enumerated on every foreach, so
        /// ClientSize and TileSize are read at enumeration time.
        /// </summary>
        private IEnumerable<Point> VisibleBits;
        /// <summary>
        /// Side length in pixels of the whole world map per zoom level, 256 × 2^level; level 5 is
        /// 8192.
        /// </summary>
        private double[] LevelSize = new double[20];

        /// <summary>
        /// Current zoom level. It also indexes LevelSize in every projection method, so it must
        /// stay within 0..19.
        /// </summary>
        protected int zoom;
        /// <summary>
        /// Zoom bounds set per provider in MapType, 3 and 17 in every provider case. The zoom
        /// methods check against them.
        /// </summary>
        protected int maxzoom;
        protected int minzoom;

        /// <summary>
        /// Points clicked in distance-measuring mode, in click order. OnPaint draws them as a
        /// polyline with cumulative distance labels.
        /// </summary>
        private List<LatLong> measurePoints;
        /// <summary>
        /// Only OnMouseLeave assigns it in this class, setting it to null.
        /// </summary>
        protected LatLong currentMousePoint;
        /// <summary>
        /// Fires 30 s after the most recent download was started, because every LoadUrlFromInternet
        /// call restarts it.
        /// </summary>
        private Timer tmrRefresh;
        /// <summary>
        /// Ticks every 15 s while a traffic layer is shown; every fifth tick refreshes the traffic
        /// tiles.
        /// </summary>
        private Timer tmrRefreshTraffic;
        /// <summary>
        /// Counts traffic-timer ticks. At 5 (75 s) the traffic cache is cleared and the counter
        /// goes back to 0.
        /// </summary>
        private int fiveMinits = 0;
        /// <summary>
        /// User-Agent strings; each download picks one of them at random.
        /// </summary>
        private string[] strUserAgent = new string[49];

        /// <summary>
        /// While set, left clicks add measurement points; turning it off clears them.
        /// </summary>
        private bool measureDistance;

        /// <summary>
        /// When set, every measurement point gets a label instead of only the first and the last.
        /// </summary>
        private bool allLabel;
        /// <summary>
        /// Records the hybrid request; the overlay itself is only added for the two satellite map
        /// types.
        /// </summary>
        private bool gibrid;
        /// <summary>
        /// Records the traffic request; its refresh timer runs only while the traffic layer exists.
        /// </summary>
        private bool traffic;

        /// <summary>
        /// Passed to the search dialog in ShowSearchDialog and read nowhere else here.
        /// </summary>
        private bool showObtane;
        /// <summary>
        /// The open address-search dialog; a new search closes the previous one first.
        /// </summary>
        private WebRequestAdress fSearch;

        /// <summary>
        /// Backing delegate for ObtainCoordinates, swapped atomically by the custom add and remove
        /// accessors.
        /// </summary>
        private DelegatOfObtainCoordinates cg;
        /// <summary>
        /// Backing delegate for ChangeZoom. Each caller checks it for null before invoking it with
        /// this control.
        /// </summary>
        private DelegatOfChangeZoom ch;

        /// <summary>
        /// Created inactive in InitializeComponent.
        /// </summary>
        protected ToolTip toolTip1;
        /// <summary>
        /// Container for designer components, released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;




        /// <summary>
        /// Sets the painting styles, precomputes the level sizes and fills the User-Agent table. It
        /// then creates both timers stopped and starts at zoom 5 on the Google map.
        /// </summary>
        public Maps()
        {
            this.InitializeComponent();

            // Painting happens only in OnPaint, with double buffering, so redrawing every tile on
            // each drag step does not flicker. ResizeRedraw repaints the whole control on a
            // resize.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
           

            // Размеры тайлов
            double LevelSizeAll = 256;
            // Doubles from 256 at each step: level 0 is 256, level 1 is 512, and level 19 is
            // 134217728.
            for (int i = 0; i < 20; i++)
            {
                LevelSize[i] = LevelSizeAll;
                LevelSizeAll *= 2;
            }

            // Exactly 49 entries, matching the array size. LoadUrlFromInternet indexes the array
            // with random.Next(strUserAgent.Length).
            strUserAgent[0] = @"Mozilla/5.0 (Linux; U; Android 1.6; en-us; eeepc Build/Donut) AppleWebKit/528.5+ (KHTML, like Gecko) Version/3.1.2 Mobile Safari/525.20.1";
            strUserAgent[1] = @"Mozilla/5.0 (Linux; U; Android 2.1-update1; ru-ru; GT-I9000 Build/ECLAIR) AppleWebKit/530.17 (KHTML, like Gecko) Version/4.0 Mobile Safari/530.17";
            strUserAgent[2] = @"Mozilla/5.0 (Linux; U; Android 2.2; ru-ru; GT-I9000 Build/FROYO) AppleWebKit/533.1 (KHTML, like Gecko) Version/4.0 Mobile Safari/533.1";
            strUserAgent[3] = @"Mozilla/5.0 (Linux; U; Android 3.1; en-us; GT-P7510 Build/HMJ37) AppleWebKit/534.13 (KHTML, like Gecko) Version/4.0 Safari/534.13";
            strUserAgent[4] = @"amaya/9.53 libwww/5.4.0";
            strUserAgent[5] = @"Mozilla/4.0 (compatible; MSIE 6.0; America Online Browser 1.1; rev1.5; Windows NT 5.1;)";
            strUserAgent[6] = @"Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1; Avant Browser [avantbrowser.com]; iOpus-I-M; QXW03416; .NET CLR 1.1.4322)";
            strUserAgent[7] = @"Mozilla/5.0 (Macintosh; U; PPC Max OS X Mach-O; en-US; rv:1.8.0.7) Gecko/200609211 Camino/1.0.3";
            strUserAgent[8] = @"ELinks (0.4pre5; Linux 2.4.27 i686; 80x25)";
            strUserAgent[9] = @"Mozilla/5.0 (X11; U; Linux i686; en-US; rv:1.8.0.7) Gecko/20060928 (Debian|Debian-1.8.0.7-1) Epiphany/2.14";
            strUserAgent[10] = @"Mozilla/5.0 (X11; U; Linux i686; en-US; rv:1.8.0.7) Gecko/20061031 Firefox/1.5.0.7 Flock/0.7.7";
            strUserAgent[11] = @"Mozilla/5.0 (Macintosh; U; Intel Mac OS X 10_6_7; en-US) AppleWebKit/534.16 (KHTML, like Gecko) Chrome/10.0.648.205 Safari/534.16";
            strUserAgent[12] = @"Mozilla/5.0 (X11; U; Linux i686 (x86_64); en-US; rv:1.8.1.6) Gecko/20070817 IceWeasel/2.0.0.6-g2";
            strUserAgent[13] = @"Mozilla/5.0 (X11; U; Linux i686 (x86_64); en-US; rv:1.8.1.11) Gecko/20071203 IceCat/2.0.0.11-g1";
            strUserAgent[14] = @"Mozilla/5.0 (Macintosh; U; Intel Mac OS X 10_6_7; ru-ru) AppleWebKit/533.21.1 (KHTML, like Gecko) iCab/4.8 Safari/533.16";
            strUserAgent[15] = @"Mozilla/5.0 (X11; U; Linux i686 (x86_64); en-US; rv:1.8.1.6) Gecko/2007072300 Iceweasel/2.0.0.6 (Debian-2.0.0.6-0etch1+lenny1)";
            strUserAgent[16] = @"Mozilla/5.0 (compatible; MSIE 9.0; Windows NT 6.1; Trident/5.0)";
            strUserAgent[17] = @"Mozilla/4.0 (compatible; MSIE 6.0; Windows CE; IEMobile m.n) where «m.n» is just a major.minor version number. Full specifics at the IE Mobile Team Blog";
            strUserAgent[18] = @"Mozilla/4.0 (compatible; MSIE 6.0; Windows CE; Motorola VIP12xx)";
            strUserAgent[19] = @"Mozilla/5.0 (Windows; U; WinNT4.0; en-US; rv:1.8.0.5) Gecko/20060706 K-Meleon/1.0";
            strUserAgent[20] = @"Mozilla/5.0 (compatible; Konqueror/4.3; Linux) KHTML/4.3.5 (like Gecko)";
            strUserAgent[21] = @"Links (2.2; GNU/kFreeBSD 6.3-1-486 i686; 80x25)";
            strUserAgent[22] = @"Lynx/2.8.6rel.4 libwww-FM/2.14 SSL-MM/1.4.1 OpenSSL/0.9.8g";
            strUserAgent[23] = @"Mozilla/5.0 (Windows; U; Windows CE 4.21; rv:1.8b4) Gecko/20050720 Minimo/0.007";
            strUserAgent[24] = @"Mozilla/5.0 (X11; U; Linux i686; cs-CZ; rv:1.7.12) Gecko/20050929";
            strUserAgent[25] = @"Mozilla/5.0 (Windows; I; Windows NT 5.1; ru; rv:1.9.2.13) Gecko/20100101 Firefox/4.0";
            strUserAgent[26] = @"Mozilla/5.0 (Windows; U; Windows NT 5.1; en-US; rv:1.7.5) Gecko/20060127 Netscape/8.1";
            strUserAgent[27] = @"Mozilla/4.8 [en] (Windows NT 5.0; U)";
            strUserAgent[28] = @"Mozilla/4.76 [en] (PalmOS; U; WebPro/3.0.1a; Palm-Arz1)";
            strUserAgent[29] = @"Mozilla/4.7 (compatible; OffByOne; Windows 2000)";
            strUserAgent[30] = @"Mozilla/5.0 (Macintosh; U; PPC Mac OS X; en-US) AppleWebKit/125.4 (KHTML, like Gecko, Safari) OmniWeb/v563.57";
            strUserAgent[31] = @"OPWV-SDK/62 UP.Browser/6.2.2.1.208 (GUI) MMP/2.0";
            strUserAgent[32] = @"Opera/9.80 (Windows NT 6.1; U; ru) Presto/2.8.131 Version/11.10";
            strUserAgent[33] = @"Opera/9.80 (Macintosh; Intel Mac OS X 10.6.7; U; ru) Presto/2.8.131 Version/11.10";
            strUserAgent[34] = @"Opera/9.80 (S60; SymbOS; Opera Mobi/499; U; ru) Presto/2.4.18 Version/10.00";
            strUserAgent[35] = @"Opera/9.60 (J2ME/MIDP; Opera Mini/4.2.14912/812; U; ru) Presto/2.4.15";
            strUserAgent[36] = @"Mozilla/5.0 (PLAYSTATION 3; 1.00)";
            strUserAgent[37] = @"Mozilla/4.0 (PSP (PlayStation Portable); 2.00)";
            strUserAgent[38] = @"Mozilla/5.0 (Macintosh; I; Intel Mac OS X 10_6_7; ru-ru) AppleWebKit/534.31+ (KHTML, like Gecko) Version/5.0.5 Safari/533.21.1";
            strUserAgent[39] = @"Mozilla/5.0 (X11; U; Linux i686; en-US; rv:1.9.1.9) Gecko/20100318 Mandriva/2.0.4-69.1mib2010.0 SeaMonkey/2.0.4";
            strUserAgent[40] = @"Mozilla/5.0 (X11; U; Linux i686; ru-RU; rv:1.9.0.4) Gecko/2008102920 Firefox/3.0.4 (Splashtop-v1.4.-1.-1)";
            strUserAgent[41] = @"Mozilla/5.0 (Macintosh; U; PPC Mac OS X; de-de) AppleWebKit/418 (KHTML, like Gecko) Shiira/1.2.2 Safari/125";
            strUserAgent[42] = @"Mozilla/5.0 (x11; u; linux i686; en;rv:1.2.3.4) gecko/";
            strUserAgent[43] = @"w3m/0.5.1";
            strUserAgent[44] = @"Mozilla/5.0 (SymbianOS/9.1; U; en-us) AppleWebKit/413 (KHTML, like Gecko) Safari/413";
            strUserAgent[45] = @"Mozilla/5.0 (SymbianOS/9.2; U; Series60/3.1 NokiaN95_8GB/31.0.015; Profile/MIDP-2.0 Configuration/CLDC-1.1 ) AppleWebKit/413 (KHTML, like Gecko) Safari/413";
            strUserAgent[46] = @"IBM-WebExplorer-DLL/v1.1h";
            strUserAgent[47] = @"Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 6.1)";
            strUserAgent[48] = @"Opera/9.80 (Windows NT 6.1; U; ru) Presto/2.10.229 Version/11.60";

           

            // Created before MapType is assigned below, because the MapType setter locks and fills
            // this list.
            mapLayers = new List<MapLayer>();


            // Both timers start disabled. LoadUrlFromInternet enables tmrRefresh and the Traffic
            // setter enables tmrRefreshTraffic.
            tmrRefresh = new Timer();
            tmrRefresh.Interval = 30000;
            tmrRefresh.Enabled = false;
            tmrRefresh.Tick += new System.EventHandler(tmrRefresh_Tick);

            tmrRefreshTraffic = new Timer();
            tmrRefreshTraffic.Interval = 15000;
            tmrRefreshTraffic.Enabled = false;
            tmrRefreshTraffic.Tick += new System.EventHandler(tmrRefreshTraffic_Tick);

            measurePoints = new List<LatLong>();

            // Default view at zoom 5: the corner is at tile (17, 8), which is world pixel (4352,
            // 2048) on an 8192-pixel world.
            topLeftCorner = new Point(17 * TileSize.Width, 8 * TileSize.Height);
            zoom = 5;
            // Assigned through the setter so the base layer and the zoom bounds are set up.
            MapType = TypeMap.GoogleMap;
        }


      
        /// <summary>
        /// Points the control at a settings folder. It resets the view to the default; then, if the
        /// folder exists, it derives the cache root and INI path and restores any saved view.
        /// </summary>
        public string PathCache
        {
            get { return pathCache; }
            set
            {
                // сохраняем текущее значение зума
                int oldZoom = zoom;
                //зарузка настроек
                topLeftCorner = new Point(17 * TileSize.Width, 8 * TileSize.Height);
                // Reset before loading, so a missing folder or INI file leaves the default view
                // rather than whatever was shown before.
                zoom = 5;

                // A folder that does not exist leaves pathCache and fileINI unchanged, so an
                // earlier cache location stays in use.
                if (Directory.Exists(value))
                {
                    // A value that ends in a backslash gets Cache appended directly; any other
                    // value gets a backslash plus Cache.
                    pathCache = value.Substring(value.Length - 1, 1) == "\\" ? value + "Cache" : value + "\\Cache";
                    fileINI = Path.Combine(value, "GlgMap.ini");

                    // Without an INI file only the map type is set, and the view stays at the
                    // default corner and zoom.
                    if (File.Exists(fileINI))
                    {
                        IniFile iniFile = new IniFile(fileINI);
                        // The stored values go through Convert.ToInt32, so a non-numeric entry
                        // throws here.
                        topLeftCorner = new Point(Convert.ToInt32(iniFile.IniReadValue("General", "X")), Convert.ToInt32(iniFile.IniReadValue("General", "Y")));
                        zoom = Convert.ToInt32(iniFile.IniReadValue("General", "Zoom"));
                        // If the stored type equals the current one, the setter returns at once:
                        // the layer list is not rebuilt and no tile load starts for the restored
                        // corner.
                        MapType = (TypeMap)Convert.ToInt32(iniFile.IniReadValue("General", "MapType"));
                    }
                    else
                    {
                        MapType = TypeMap.GoogleMap;
                    }
                }
                else
                {
                    MapType = TypeMap.GoogleMap;
                }
                // Compares with the zoom captured on entry, so ChangeZoom fires only when the
                // restored or reset zoom differs from it.
                if ((ch != null) && (oldZoom != zoom))
                    ch(this);
            }
        }
        /// <summary>
        /// Can jump several levels at once, rescaling topLeftCorner to keep the view roughly
        /// centred. A value outside minzoom..maxzoom is still stored and ChangeZoom still fires,
        /// but the corner is not moved and no tiles are loaded.
        /// </summary>
        public int Zoom
        {
            get { return zoom; }
            set {
                int oldZoom = zoom;
                zoom = value;
                if (oldZoom != zoom)
                {
                    if (ch != null)
                        ch(this);

                    // Scale factor between the two levels; a jump of 3 levels gives 2^3 = 8.
                    int koeff = Convert.ToInt32(Math.Pow(2, Math.Abs(oldZoom - zoom)));
                    if (oldZoom < zoom)
                    {
                        if (zoom <= maxzoom)
                        {
                            // Multiplying by koeff and adding half the client size times (koeff -
                            // 1) keeps the screen centre fixed. With corner 1000, width 800 and
                            // one level in, the corner becomes 2000 + 400 = 2400. The old centre
                            // 1400 maps to 2800, which is 2400 + 400.
                            topLeftCorner = new Point(
                               topLeftCorner.X * koeff + this.ClientRectangle.Width / 2 * (koeff - 1),
                               topLeftCorner.Y * koeff + this.ClientRectangle.Height / 2 * (koeff - 1));

                            LoadVisibleBits();
                        }
                    }
                    if (oldZoom > zoom)
                    {
                        if (zoom >= minzoom)
                        {
                            // Divides by koeff and shifts by a fraction of the client size. For a
                            // one-level step the divisor is (2 * 2 / 1) = 4, the same
                            // quarter-width shift that DecreaseZoom uses.
                            topLeftCorner = new Point(
                               topLeftCorner.X / koeff - this.ClientRectangle.Width / ((oldZoom - zoom + 1) * 2 / (oldZoom - zoom)),
                               topLeftCorner.Y / koeff - this.ClientRectangle.Height / ((oldZoom - zoom + 1) * 2 / (oldZoom - zoom)));
                            LoadVisibleBits();
                        }
                    }    
                }
            }
        }
        public int MinZoom { get { return minzoom; } }
        public int MaxZoom { get { return maxzoom; } }
        /// <summary>
        /// Rebuilds the layer list for a provider and sets its zoom bounds. Assigning the current
        /// value does nothing.
        /// </summary>
        public TypeMap MapType { 
            get { return mapType; } 
            set {

                if (mapType == value)
                    return;
                
                TypeMap oldMapType = mapType;
                mapType = value;

                // Locked because the load and draw loops enumerate mapLayers under the same lock.
                lock (mapLayers)
                {
                    // The Mail types are turned away below, so the current layers are kept for
                    // them.
                    if (mapType != TypeMap.MailMap && mapType != TypeMap.MailSat)
                        mapLayers.Clear();
                    switch (mapType)
                    {
                        // The Mail types restore the previous value and return before sendUrl is
                        // cleared or tiles are loaded, so for callers they are no-ops.
                        case TypeMap.MailMap:
                            mapType = oldMapType;
                            return;
                        case TypeMap.MailSat:
                            mapType = oldMapType;
                            return;
                        // Yandex tiles use an ellipsoidal latitude projection. When coming from
                        // another provider, the corner's Y is converted from a Google pixel to a
                        // latitude and then to a Yandex pixel. X needs no change because longitude
                        // maps linearly in both projections.
                        case TypeMap.YandexMap:
                            mapLayers.Add(new MapLayer(TypeLayer.YandexMap, "http://vec03.maps.yandex.net/tiles?l=map&v=2.17.1&x=", "v=2.20.0", ""));
                            minzoom = 3;
                            maxzoom = 17;
                            TileSize = new Size(256, 256);

                            // The default(TypeMap) test skips the conversion on the first
                            // assignment, when there is no earlier view to carry over.
                            if (oldMapType != TypeMap.YandexMap && oldMapType != TypeMap.YandexSat && oldMapType != default(TypeMap))
                                topLeftCorner.Y = Convert.ToInt32(YandexLat2BmpPix(GoogleBmpPix2Lat(Convert.ToDouble(topLeftCorner.Y), zoom), zoom));
                            break;

                        case TypeMap.YandexSat:
                            mapLayers.Add(new MapLayer(TypeLayer.YandexSat, "http://sat03.maps.yandex.net/tiles?l=sat&v=1.22.0&x=", "v=1.26.0", ""));
                            minzoom = 3;
                            maxzoom = 17;
                            TileSize = new Size(256, 256);

                            if (oldMapType != TypeMap.YandexMap && oldMapType != TypeMap.YandexSat && oldMapType != default(TypeMap))
                                topLeftCorner.Y = Convert.ToInt32(YandexLat2BmpPix(GoogleBmpPix2Lat(Convert.ToDouble(topLeftCorner.Y), zoom), zoom));
                            break;
                        case TypeMap.Navitel:
                            mapLayers.Add(new MapLayer(TypeLayer.Navitel, "http://maps.navitel.su/navitms.fcgi?t=", "", ""));
                            minzoom = 3;
                            maxzoom = 17;
                            TileSize = new Size(256, 256);

                            // Leaving a Yandex type converts Y back the other way: from a Yandex
                            // pixel, through latitude, to a spherical Mercator pixel.
                            if (oldMapType == TypeMap.YandexMap || oldMapType == TypeMap.YandexSat)
                                topLeftCorner.Y = Convert.ToInt32(GoogleLat2BmpPix(YandexBmpPix2Lat(Convert.ToDouble(topLeftCorner.Y), zoom), zoom));
                            break;
                        case TypeMap.GoogleMap:
                            mapLayers.Add(new MapLayer(TypeLayer.GoogleMap, "http://mt0.google.com/vt/lyrs=m@145&hl=ru", "", ""));
                            minzoom = 3;
                            maxzoom = 17;
                            TileSize = new Size(256, 256);

                            if (oldMapType == TypeMap.YandexMap || oldMapType == TypeMap.YandexSat)
                                topLeftCorner.Y = Convert.ToInt32(GoogleLat2BmpPix(YandexBmpPix2Lat(Convert.ToDouble(topLeftCorner.Y), zoom), zoom));
                            break;
                        case TypeMap.GoogleSat:
                            // Param1 holds the version that GetURL puts in place of the v=83 found
                            // in this template.
                            mapLayers.Add(new MapLayer(TypeLayer.GoogleSat, "http://khm.google.com/kh/v=83&hl=ru", "v=99", ""));
                            minzoom = 3;
                            maxzoom = 17;
                            TileSize = new Size(256, 256);

                            if (oldMapType == TypeMap.YandexMap || oldMapType == TypeMap.YandexSat)
                                topLeftCorner.Y = Convert.ToInt32(GoogleLat2BmpPix(YandexBmpPix2Lat(Convert.ToDouble(topLeftCorner.Y), zoom), zoom));
                            break;
                        case TypeMap.OpenStreetMap:
                            mapLayers.Add(new MapLayer(TypeLayer.OpenStreetMap, "http://otile4.mqcdn.com/tiles/1.0.0/osm", "", ""));
                            minzoom = 3;
                            maxzoom = 17;
                            TileSize = new Size(256, 256);

                            if (oldMapType == TypeMap.YandexMap || oldMapType == TypeMap.YandexSat)
                                topLeftCorner.Y = Convert.ToInt32(GoogleLat2BmpPix(YandexBmpPix2Lat(Convert.ToDouble(topLeftCorner.Y), zoom), zoom));
                            break;
                        case TypeMap.OpenStreetMapnik:
                            mapLayers.Add(new MapLayer(TypeLayer.OpenStreetMapnik, "http://a.tile.openstreetmap.org", "", ""));
                            minzoom = 3;
                            maxzoom = 17;
                            TileSize = new Size(256, 256);

                            if (oldMapType == TypeMap.YandexMap || oldMapType == TypeMap.YandexSat)
                                topLeftCorner.Y = Convert.ToInt32(GoogleLat2BmpPix(YandexBmpPix2Lat(Convert.ToDouble(topLeftCorner.Y), zoom), zoom));
                            break;
                        case TypeMap.DGis:
                            mapLayers.Add(new MapLayer(TypeLayer.DGis, "http://tile3.maps.2gis.ru/tiles", "", ""));
                            minzoom = 3;
                            maxzoom = 17;
                            TileSize = new Size(256, 256);

                            if (oldMapType == TypeMap.YandexMap || oldMapType == TypeMap.YandexSat)
                                topLeftCorner.Y = Convert.ToInt32(GoogleLat2BmpPix(YandexBmpPix2Lat(Convert.ToDouble(topLeftCorner.Y), zoom), zoom));
                            break;
                    }
                    // Pending URLs from the old provider are dropped so they no longer block or
                    // count against new requests.
                    lock (sendUrl)
                        sendUrl.Clear();

                    // Loads tiles for the new layer set; this call also invalidates the control.
                    LoadVisibleBits();
                }
            } 
        }
        
        /// <summary>
        /// Turning measuring off discards the collected points; in either case the control
        /// repaints.
        /// </summary>
        public bool MeasureDistance {
            get { return measureDistance; }
            set {
                if (value == false)
                {
                    measurePoints.Clear();
                }
                measureDistance = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Only the labels drawn in OnPaint depend on this, so a repaint is enough.
        /// </summary>
        public bool AllLabel {
            get { return allLabel; }
            set {
                allLabel = value;
                this.Invalidate();
            }
        }

        public bool Gibrid {
            get { return gibrid; }
            set {
                gibrid = value;
                if (gibrid)
                {
                    // A hybrid overlay exists only over the two satellite base maps; for other
                    // types only the flag changes.
                    if (mapType == TypeMap.YandexSat || mapType == TypeMap.GoogleSat)
                    {
                        // Returns if an overlay is already in the list, so setting the flag again
                        // adds nothing.
                        for (int i = 0; i < mapLayers.Count; i++)
                        {
                            if (mapLayers[i].Type == TypeLayer.YandexHibrid || mapLayers[i].Type == TypeLayer.GoogleHibrid)
                                return;
                        }
                        // Inserted at index 1, just above the satellite base layer. A traffic
                        // layer appended earlier moves down one place and stays last, as
                        // LoadVisibleBits and the traffic drawing expect.
                        if (mapType == TypeMap.YandexSat)
                            mapLayers.Insert(1, new MapLayer(TypeLayer.YandexHibrid, "http://vec03.maps.yandex.net/tiles?l=skl&v=2.17.1&x=", "v=2.20.0", ""));
                        else if (mapType == TypeMap.GoogleSat)
                            mapLayers.Insert(1, new MapLayer(TypeLayer.GoogleHibrid, "http://mt0.google.com/vt/lyrs=h@145&hl=ru", "", ""));
                        LoadVisibleBits();
                    }   
                }
                else
                {
                    // Removal is limited to the satellite types, the same types the overlay can be
                    // added to.
                    if (mapType == TypeMap.YandexSat || mapType == TypeMap.GoogleSat)
                    {
                        for (int i = 0; i < mapLayers.Count; i++)
                        {
                            if (mapLayers[i].Type == TypeLayer.YandexHibrid || mapLayers[i].Type == TypeLayer.GoogleHibrid)
                            {
                                mapLayers.RemoveAt(i);
                                LoadVisibleBits();
                            }
                        }
                    } 
                }
            }
        }

        /// <summary>
        /// Traffic tiles always come from the Yandex traffic URL and are appended as the last
        /// layer. Enabling starts the refresh timer and disabling stops it.
        /// </summary>
        public bool Traffic {
            get { return traffic; }
            set {
                traffic = value;
                if (traffic)
                {
                    // An existing traffic layer makes enabling a no-op, which also leaves the
                    // timer as it is.
                    for (int i = 0; i < mapLayers.Count; i++)
                    {
                        if (mapLayers[i].Type == TypeLayer.Traffic)
                            return;
                    }
                    mapLayers.Add(new MapLayer(TypeLayer.Traffic, @"http://jgo.maps.yandex.net/tiles?l=trf&lang=ru-RU&x=", "", ""));
                    LoadVisibleBits();
                    tmrRefreshTraffic.Enabled = true;
                }
                else
                {
                    // Searches the list for the traffic layer, stops its timer, removes it and
                    // reloads.
                    for (int i = 0; i < mapLayers.Count; i++)
                    {
                        if (mapLayers[i].Type == TypeLayer.Traffic)
                        {
                            tmrRefreshTraffic.Enabled = false;
                            mapLayers.RemoveAt(i);
                            LoadVisibleBits();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only stored here; ShowSearchDialog hands it to the dialog.
        /// </summary>
        public bool ShowObtane {
            get { return showObtane; }
            set {
                showObtane = value;
            }
        }

        /// <summary>
        /// Centres the view on a geographic point at zoom z; pf.X is read as longitude and pf.Y as
        /// latitude. z is not checked against minzoom or maxzoom.
        /// </summary>
        public void SetCentr(PointF pf, int z)
        {
            int oldZoom = zoom;
            zoom = z;
            if ((ch != null) && (oldZoom != zoom))
                ch(this);

            Point p = PixelCoordinats(pf, zoom);
            // Subtracting half the client size puts the projected point at the centre of the
            // control.
            topLeftCorner = new Point(p.X - this.ClientRectangle.Width / 2, p.Y - this.ClientRectangle.Height / 2);
            LoadVisibleBits();
        }

        /// <summary>
        /// Zooms out one level around the screen centre by halving the corner and subtracting a
        /// quarter of the client size. With corner 2400 and width 800 this gives 1200 - 200 = 1000,
        /// and the old centre 2800 becomes 1400.
        /// </summary>
        public void DecreaseZoom()
        {
            if (zoom > minzoom)
            {
                int oldZoom = zoom;
                zoom--;
                if ((ch != null) && (oldZoom != zoom))
                    ch(this);

                topLeftCorner = new Point(
                               topLeftCorner.X / 2 - this.ClientRectangle.Width / 4,
                               topLeftCorner.Y / 2 - this.ClientRectangle.Height / 4);
                LoadVisibleBits();    
            }
        }

        /// <summary>
        /// Zooms in one level around the screen centre, the inverse of DecreaseZoom: corner 1000
        /// with width 800 becomes 2000 + 400 = 2400.
        /// </summary>
        public void IncreaseZoom() {
            if (zoom < maxzoom)
            {
                int oldZoom = zoom;
                zoom++;
                if ((ch != null) && (oldZoom != zoom))
                    ch(this);

                topLeftCorner = new Point(
                               topLeftCorner.X * 2 + this.ClientRectangle.Width / 2,
                               topLeftCorner.Y * 2 + this.ClientRectangle.Height / 2);
                LoadVisibleBits();
            }
        }

        /// <summary>
        /// Forces fresh traffic tiles now: drops the in-memory traffic cache, reloads, and restarts
        /// the traffic timer.
        /// </summary>
        public void RefreshTraffic()
        {
            tmrRefreshTraffic.Enabled = false;
            lock (trafficByURL) trafficByURL.Clear();
            LoadVisibleBits();
            tmrRefreshTraffic.Enabled = true;
        }

        /// <summary>
        /// Opens a non-modal address-search window owned by the parent form, replacing any that is
        /// open. Coordinates it reports are passed on through ObtainCoordinates.
        /// </summary>
        public void ShowSearchDialog(string adress)
        {
            if (fSearch != null)
                fSearch.Close();

            // ParentForm must not be null here, since its Top and Left are read right after this.
            fSearch = new WebRequestAdress(this, pathCache, showObtane, adress);
            fSearch.Top = this.ParentForm.Top;
            fSearch.Left = this.ParentForm.Left;
            fSearch.StartPosition = FormStartPosition.CenterParent;
            fSearch.ObtainCoordinates += new WebRequestAdress.DelegatOfObtainCoordinates(f_ObtainCoordinates);
            fSearch.Text += " " + adress;
            fSearch.Show(this.ParentForm);
            fSearch.TopMost = true;
        }

        /// <summary>
        /// Passes on the dialog's result with this control as the source.
        /// </summary>
        private void f_ObtainCoordinates(object source, System.Drawing.PointF coordinates)
        {
            if (cg != null)
                cg(this, coordinates);
        }

        /// <summary>
        /// Runs 30 s after the last download started and treats anything still pending as stalled.
        /// </summary>
        private void tmrRefresh_Tick(object sender, EventArgs e)
        {
            tmrRefresh.Enabled = false;
            lock (sendUrl)
            {
                if (sendUrl.Count > maxCacheLength) sendUrl.Clear();


                // countRequests is reset to 0, so any non-empty pending set fails the test. The
                // set is then cleared and the visible tiles requested again, which retries stalled
                // downloads.
                countRequests = 0;
                if (sendUrl.Count != countRequests)
                { 
                    sendUrl.Clear();
                    LoadVisibleBits(); 
                }
            }
            // Removes the busy cursor that LoadUrlFromInternet set.
            if (this.Cursor == Cursors.WaitCursor) this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// At 15 s per tick the traffic cache is cleared every 75 s, while the URL's tm value only
        /// changes every 300 s.
        /// </summary>
        private void tmrRefreshTraffic_Tick(object sender, EventArgs e)
        {
            fiveMinits++;
            if (fiveMinits == 5)
            {
                fiveMinits = 0;
                lock (trafficByURL) trafficByURL.Clear();
                LoadVisibleBits();
            }
        }


        /// <summary>
        /// The reload step called after every view change. It repaints with whatever is already
        /// cached and starts downloads for the visible tiles that are missing.
        /// </summary>
        private void LoadVisibleBits()
        {
            // Invalidates first, so cached tiles show at once while the downloads run.
            this.Invalidate();
            VisibleBits = GetVisibleBits(topLeftCorner);

            lock (sendUrl)
            {
                // Above 200 pending entries the set is cut to 50; with 230 entries the loop
                // removes 180.
                if (sendUrl.Count > maxCacheLength)
                {
                    int j = sendUrl.Count;
                    for (int i = 0; i < j - 50; i++)
                    {
                        sendUrl.Remove(sendUrl.ElementAt(0).Key);
                    }
                }
            }

            // Every non-traffic layer is requested for every visible tile. LoadUrlFromInternet
            // filters out tiles already on disk or pending.
            foreach (Point bit in VisibleBits)
            {
                Point tmp = bit;
                lock (mapLayers)
                    foreach (MapLayer layer in mapLayers)
                        if (layer.Type != TypeLayer.Traffic)
                        {
                            LoadUrlFromInternet(GetURL(layer, tmp.X, tmp.Y));
                        }
            }

            //Рассчет квадратов для пробок в случае если в списке слоев присутствуют пробки
            if (mapLayers.Count > 0 && mapLayers[mapLayers.Count - 1].Type == TypeLayer.Traffic)
            {
                // Traffic tiles are in the Yandex projection. Over a non-Yandex base map, the
                // corner's Y is converted to Yandex pixels and the visible range is recomputed
                // from it. DrawTraffic uses the same conversion to place the tiles.
                IEnumerable<Point> vb;
                if (mapType == TypeMap.YandexMap || mapType == TypeMap.YandexSat) vb = VisibleBits;
                else
                {
                    Point tlp = new Point(topLeftCorner.X, Convert.ToInt32(YandexLat2BmpPix(GoogleBmpPix2Lat(Convert.ToDouble(topLeftCorner.Y), zoom), zoom)));
                    vb = GetVisibleBits(tlp);
                }
                foreach (Point bit in vb)
                {
                    lock (mapLayers)
                    {
                        // The traffic layer is read as the last list entry, a position the Traffic
                        // and Gibrid setters preserve.
                        string url = GetURL(mapLayers[mapLayers.Count - 1], bit.X, bit.Y);
                        // Tiles already in memory are skipped. The key comes from SplitUrl and has
                        // no time stamp, so a tile is fetched again only after the cache is
                        // cleared.
                        if (!trafficByURL.ContainsKey(SplitUrl(url).ToString()))
                            LoadUrlFromInternet(url);
                    }
                }
            }
            //Рассчет квадратов для пробок - Закончен
        }

        //Загрузка из интернета
        private void LoadUrlFromInternet(string url)
        {
            // GetURL returns an empty string for tile indices outside the world, and those calls
            // stop here.
            if (url == "") return;

            MapPoint mapPoint = SplitUrl(url);
            // URLs that SplitUrl cannot identify are not fetched.
            if (mapPoint.LayerType == TypeLayer.Null)
                return;

            // Tiles already in the disk cache are not fetched again. Traffic tiles are never
            // stored on disk, so they skip this check.
            if (mapPoint.LayerType != TypeLayer.Traffic)
                //Если кэшированый файл имеется на диске, то не качаем его
                if (File.Exists(GetPathToImage(mapPoint) + "\\y" + mapPoint.Y + ".png"))
                    return;
            

            // Если имеем данный URL в списке слепки
            if (sendUrl.ContainsKey(url))
                return;

            // While more than maxCacheLength requests are pending, new ones are dropped until the
            // set shrinks.
            if (sendUrl.Count > maxCacheLength) return;
            // Recorded before the request starts, so another LoadVisibleBits call during the
            // download does not start it twice.
            lock (sendUrl) sendUrl.Add(url, 0);

            System.Net.WebClient webClient = new System.Net.WebClient();

            //Заполняем заголовки
            Random random = new Random(DateTime.Now.Millisecond);
            // Each request gets a randomly chosen entry from the User-Agent table.
            webClient.Headers["User-Agent"] = strUserAgent[random.Next(strUserAgent.Length)];
            webClient.Headers["Accept"] = "image/png, image/jpeg, image/gif";
            // Counted before the async call; the completion handler decrements it.
            countRequests++;

            // The handler finds out which tile finished from e.UserState, the URL passed to
            // DownloadDataAsync, rather than from a captured variable.
            webClient.DownloadDataCompleted += new System.Net.DownloadDataCompletedEventHandler(
                 (o, e) =>
                 {
                     // Completions are ignored once the hosting form is gone or being disposed.
                     if (ParentForm == null) return;
                     if (ParentForm.IsDisposed || ParentForm.Disposing)
                         return;
                     // The count can already be 0 here, because tmrRefresh_Tick may have reset it
                     // while this download was pending.
                     if (countRequests > 0)
                         countRequests--;

                     MapPoint mp = SplitUrl((string)e.UserState);

                     // On success the URL leaves the pending set. Traffic tiles are decoded into
                     // memory; other tiles are written to disk unless the file already exists.
                     if (e.Error == null) // Данные загружены, сохраняем
                     {
                         lock (sendUrl) // Удаляем url из списка слепков, загрузка закончилась
                             sendUrl.Remove((string)e.UserState);
                         if (mp.LayerType == TypeLayer.Traffic)
                             SaveTileInMemory(mp, e.Result);
                         else if (mp.LayerType != TypeLayer.Null)
                         {
                             if (!File.Exists(GetPathToImage(mp) + "\\y" + mp.Y + ".png"))
                                 SaveTileInFile(mp, e.Result);
                         }
                     }
                     else // При загрузке произошла ошибка
                     {
                         // Рамочки с сообщением Нет изображения о том, что тайл не загружен из интернета
                         // если рамка на текущем activezoom
                         if (mp.Zoom == zoom && (int)mp.LayerType / 2 == (int)mapType)
                         {
                             // Рамка которая будет отчерчиваться
                             Point p = new Point((int)mp.X, (int)mp.Y);
                             // On failure the URL stays in sendUrl and is not retried until the
                             // pending set is cleared. The placeholder is drawn only when the
                             // tile's zoom matches and its layer value, halved, equals the map
                             // type's value, and the tile is still in the visible range.
                             if (GetVisibleBits(topLeftCorner).Contains(p))
                             {
                                 // Client position of the tile is its world origin minus the
                                 // corner; tile x 18 with corner 4352 lands at 18 * 256 - 4352 =
                                 // 256.
                                 Rectangle rec = new Rectangle(
                                 (-topLeftCorner.X + p.X * TileSize.Width),
                                 (-topLeftCorner.Y + p.Y * TileSize.Height),
                                 TileSize.Width, TileSize.Height);

                                 Bitmap bmp = TextureText("  Нет изображения для тайла  ",rec.Height, rec.Width);
                                 // Drawn straight onto the screen rather than through OnPaint, so
                                 // the repaint requested at the end of this handler replaces it
                                 // with whatever is cached.
                                 this.CreateGraphics().DrawImage(bmp, rec, 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel);
                                 this.CreateGraphics().DrawRectangle(new Pen(Color.Red, 0.5F), rec);
                             }  
                         }
                     }

                     // если просмотрены все имеющиеся тайлы
                     if (countRequests == 0)
                         // опустошаем буфер запросов
                         lock (sendUrl)
                             sendUrl.Clear();
                     
                     // Repaints so the new tile appears. If countRequests reached 0 just above,
                     // the pending set has been emptied as well.
                     this.Invalidate();
                     // Each download owns its WebClient, which is disposed here once its result
                     // has been handled.
                     System.Net.WebClient w = (System.Net.WebClient)o;
                     if (o != null) w.Dispose();
                 }
            );
            // Restarting the timer makes its 30 s count run from the latest request.
            tmrRefresh.Enabled = false;
            webClient.DownloadDataAsync(new Uri(url), url);
            // The busy cursor stays until DrawMap or the refresh timer finds no pending requests.
            this.Cursor = Cursors.WaitCursor;
            tmrRefresh.Enabled = true;
        }
        

        /// <summary>
        /// Builds a w×h placeholder bitmap by tiling a 128×128 translucent square that carries the
        /// centred text. The caller owns the returned bitmap.
        /// </summary>
        private static Bitmap TextureText(string txt, int h, int w)
        {
            // Alpha 80 of 255 lets the content underneath partly show through the placeholder.
            SolidBrush br = new SolidBrush(Color.FromArgb(80,
                                       Color.WhiteSmoke.R, Color.WhiteSmoke.G, Color.WhiteSmoke.B));
            Bitmap bmp = new Bitmap(128, 128);
            Graphics g = Graphics.FromImage(bmp);
            g.FillRectangle(br, new Rectangle(0, 0, 128, 128));

            br.Color = Color.Silver;
            StringFormat frmt = new StringFormat();
            frmt.Alignment = StringAlignment.Center;
            frmt.LineAlignment = StringAlignment.Center;
            g.DrawString(txt, new Font("Arial", 9F, FontStyle.Italic), br,
                         new Rectangle(0, 0, 128, 128), frmt);
            TextureBrush tBr = new TextureBrush(bmp);
            // TileFlipXY mirrors alternate repeats of the 128-pixel texture both horizontally and
            // vertically.
            tBr.WrapMode = WrapMode.TileFlipXY;

            Bitmap bmp1 = new Bitmap(w, h);
            Graphics g1 = Graphics.FromImage(bmp1);

            g1.FillRectangle(tBr, new RectangleF(0, 0, w, h));
            g.Dispose();
            g1.Dispose();
            br.Dispose();
            tBr.Dispose();
            return bmp1;
        }

        //Получение перечня видимых точек
        private IEnumerable<Point> GetVisibleBits(Point TLPoint)
        {
            // Covers the client area plus one extra tile in each direction for partial tiles.
            // Corner (4352, 2048) on an 800×600 control gives columns 17..21 and rows 8..11.
            // Indices can fall outside the world, and GetURL rejects those.
            int minx = TLPoint.X / TileSize.Width;
            for (int posx = minx; posx <= minx + 1 + ClientSize.Width / TileSize.Width; posx++)
            {
                int miny = TLPoint.Y / TileSize.Height;
                for (int posy = miny; posy <= miny + 1 + ClientSize.Height / TileSize.Height; posy++)
                    yield return new Point(posx, posy);
            }
        }

        //Получение строки ссылки из объекта MapLayer
        private string GetURL(MapLayer layer, int x, int y)
        {
            // Stays empty when x or y lies outside 0..2^zoom - 1 or the layer type has no case
            // below; callers treat an empty URL as no tile.
            string url = "";
            if (x >=0 && x < Math.Pow(2, zoom) && y >=0 && y < Math.Pow(2, zoom) )
            {
                // The &g= suffix takes the first 0 to 7 letters of a word, by a random count, so
                // URLs for the same tile vary. SplitUrl ignores the g key.
                Random random = new Random(DateTime.Now.Millisecond);
                string str0;
                string str1;
                string str2;
                long now;
                string tm;
                switch (layer.Type)
                {
                    case TypeLayer.YandexMap:
                        url  = layer.TmpURL + Convert.ToString(x) + "&y=" + Convert.ToString(y) + "&z=" + Convert.ToString(zoom) + "&g=" + "Gagarin".Substring(0, random.Next(8));
                        break;
                    case TypeLayer.YandexSat:
                        url = layer.TmpURL + Convert.ToString(x) + "&y=" + Convert.ToString(y) + "&z=" + Convert.ToString(zoom) + "&g=" + "Gagarin".Substring(0, random.Next(8));
                        break;
                    case TypeLayer.YandexHibrid:
                        url = layer.TmpURL + Convert.ToString(x) + "&y=" + Convert.ToString(y) + "&z=" + Convert.ToString(zoom) + "&g=" + "Gagarin".Substring(0, random.Next(8));
                        break;
                    // Navitel numbers rows from the bottom and takes zero-padded fields. At zoom
                    // 5, x 17 and y 8 give row 32 - 8 - 1 = 23 and the tail 00000017,00000023,05.
                    case TypeLayer.Navitel:
                        str0 = (Convert.ToString(x));
                        str1 = Convert.ToString(Convert.ToInt32((Math.Pow(2, zoom) - y)) - 1);
                        str2 = Convert.ToString(zoom);
                        while (str0.Length < 8) str0 = "0" + str0;
                        while (str1.Length < 8) str1 = "0" + str1;
                        while (str2.Length < 2) str2 = "0" + str2;
                        url = layer.TmpURL + str0 + "," + str1 + "," + str2;
                        break;
                    case TypeLayer.GoogleMap:
                        random = new Random(DateTime.Now.Millisecond);
                        url = layer.TmpURL + "&x=" + Convert.ToString(x) + "&y=" + Convert.ToString(y) + "&z=" + Convert.ToString(zoom) + "&g=" + "Galileo".Substring(0, random.Next(8));
                        break;
                    case TypeLayer.GoogleSat:
                        random = new Random(DateTime.Now.Millisecond);
                        // Builds the base URL with the layer's Param1 in place of v=83.
                        string userAgent = layer.TmpURL.Replace("v=83", layer.Param1);
                        url = userAgent + "&x=" + Convert.ToString(x) + "&y=" + Convert.ToString(y) + "&z=" + Convert.ToString(zoom) + "&g=" + "Galileo".Substring(0, random.Next(8));
                        break;
                    case TypeLayer.GoogleHibrid:
                        random = new Random(DateTime.Now.Millisecond);
                        url = layer.TmpURL + "&x=" + Convert.ToString(x) + "&y=" + Convert.ToString(y) + "&z=" + Convert.ToString(zoom) + "&g=" + "Galileo".Substring(0, random.Next(8));
                        break;
                    // Path form /zoom/x/y.png, which SplitUrl reads back from the last three
                    // segments.
                    case TypeLayer.OpenStreetMap:
                        url = layer.TmpURL + "/" + Convert.ToString(zoom) + "/" + Convert.ToString(x) + "/" + Convert.ToString(y) + ".png";
                        break;
                    case TypeLayer.OpenStreetMapnik:
                        url = layer.TmpURL + "/" + Convert.ToString(zoom) + "/" +Convert.ToString(x) + "/" +Convert.ToString(y) +".png";
                        break;
                    case TypeLayer.DGis:
                        url = layer.TmpURL + "?&x=" + Convert.ToString(x) + "&y=" + Convert.ToString(y) + "&z=" + Convert.ToString(zoom);
                        break;
                    case TypeLayer.Traffic:
                        // Seconds since the Unix epoch, rounded down to a multiple of 300: 1000
                        // becomes 900. The tm value, and so the URL, changes once every five
                        // minutes.
                        now = (long)(DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds);
                        tm = (now / 300 * 300).ToString();
                                
                        url = layer.TmpURL + Convert.ToString(x) + "&y=" + Convert.ToString(y) + "&z=" + Convert.ToString(zoom) + "&tm=" + tm;
                        break;
                }
            }
            return url;
        }

        //Записываем картинку в память (текстуру)
        private void SaveTileInMemory(MapPoint mp, byte[] image)
        {
            
                // Decodes a traffic tile into trafficByURL under its MapPoint string. Bytes that
                // cannot be decoded are written instead to a file named after the layer type,
                // replacing whatever that file held.
                try
                {
                    lock (trafficByURL) trafficByURL[mp.ToString()] = System.Drawing.Image.FromStream(new MemoryStream(image));
                    
                }
                catch
                {
                    // Replace swaps every occurrence of Cache in the path, so a root ending in
                    // Cache gives a sibling file named after the layer, such as Traffic.txt.
                    FileStream fs = new FileStream(pathCache.Replace("Cache", mp.LayerType + ".txt"), FileMode.Create);
                    fs.Write(image, 0, image.Length);
                    fs.Flush();
                    fs.Close();
                }
        }
        //Записываем картинку в файл
        private void SaveTileInFile(MapPoint mp, byte[] image)
        {
            // Writes a downloaded tile as y<row>.png in the folder from GetPathToImage unless the
            // file exists. Undecodable bytes go to the per-layer .txt dump instead.
            string path = GetPathToImage(mp);
            string filename = path + "\\y" + mp.Y + ".png";
                if (!File.Exists(filename))
                {
                    // The bytes are decoded before saving, so a response that is not an image
                    // never lands under a tile file name.
                    try { Image.FromStream(new MemoryStream(image)).Save(filename); }
                    catch
                    {
                        FileStream fs = new FileStream(pathCache.Replace("Cache", mp.LayerType + ".txt"), FileMode.Create);
                        fs.Write(image, 0, image.Length);
                        fs.Flush();
                        fs.Close();
                    }
                }
        }

        /// <summary>
        /// Builds pathCache\&lt;layer&gt;\z&lt;zoom&gt;\&lt;x group&gt;\x&lt;X&gt;\&lt;y group&gt;
        /// and creates the folder if it is missing, so even a lookup creates folders.
        /// </summary>
        private string GetPathToImage(MapPoint mp)
        {
            
            // At zoom 10 and below both group folders are 0.
            int zPath = mp.Zoom > 10 ? mp.Zoom - 10 : 0;
            int xPath = 0;
            int yPath = 0;

            if (zPath > 0)
            {
                // Above zoom 10, tiles fall into 2^(zoom-10) groups per axis. At zoom 12 the
                // divisor is 4095 / 3 = 1365, so X 3000 goes to group 2 and X 4095 to group 3.
                xPath = (int)(mp.X / ((Math.Pow(2, mp.Zoom) - 1) / (Math.Pow(2, zPath) - 1)));
                yPath = (int)(mp.Y / ((Math.Pow(2, mp.Zoom) - 1) / (Math.Pow(2, zPath) - 1)));
            }

            string path = pathCache + "\\" + mp.LayerType + "\\"
                        + "z" + mp.Zoom + "\\" + xPath + "\\"
                        + "x" + mp.X + "\\" + yPath;
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// Recovers layer type, tile x, y and zoom from a URL built by GetURL by matching the host
        /// and parsing that provider's format. Cache paths and traffic keys both come from it. An
        /// unmatched URL, including an empty one, returns a MapPoint with default fields.
        /// </summary>
        private MapPoint SplitUrl(string url)
        {
            string u = url.Replace("http://", "");
            MapPoint mp = new MapPoint();
            // Yandex map, satellite, hybrid and traffic share this host and are told apart by the
            // l parameter.
            if (u.Contains("maps.yandex.net"))
            {
                string[] str = u.Split(Convert.ToChar("?"));
                string[] str1 = str[str.Length - 1].Split(Convert.ToChar("&"));
                foreach (string s in str1)
                {
                    string[] str2 = s.Split(Convert.ToChar("="));
                    if (str2.Length == 2)
                    {
                        if (str2[0] == "x") mp.X = Convert.ToDouble(str2[1]);
                        if (str2[0] == "y") mp.Y = Convert.ToDouble(str2[1]);
                        if (str2[0] == "z") mp.Zoom = Convert.ToInt32(str2[1]);
                        if (str2[0] == "l" && str2[1] == "map") mp.LayerType = TypeLayer.YandexMap;
                        if (str2[0] == "l" && str2[1] == "sat") mp.LayerType = TypeLayer.YandexSat;
                        if (str2[0] == "l" && str2[1] == "skl") mp.LayerType = TypeLayer.YandexHibrid;

                        // Traffic URLs also carry tm, which is not parsed, so a tile's key stays
                        // the same across refresh periods.
                        if (str2[0] == "l" && str2[1] == "trf") mp.LayerType = TypeLayer.Traffic;
                    }
                }
            }
            else if (u.Contains("maps.navitel.su"))
            {
                string[] str = u.Split(Convert.ToChar("?"));
                string[] str1 = str[str.Length - 1].Split(Convert.ToChar("="));
                string[] str2 = str1[str1.Length - 1].Split(Convert.ToChar(","));
                mp.LayerType = TypeLayer.Navitel;
                mp.X = Convert.ToDouble(str2[0]);
                mp.Y = Convert.ToDouble(str2[1]);
                mp.Zoom = Convert.ToInt32(str2[2]);
                // Undoes the bottom-up row numbering from GetURL: at zoom 5, row 23 gives 32 - 23
                // - 1 = 8.
                mp.Y = Convert.ToInt32(Math.Pow(2, mp.Zoom) - mp.Y) - 1;
            }
            else if (u.Contains("google.com"))
            {
                // Satellite is recognised by its host, map and hybrid by the lyrs value. These are
                // parsed from the last path segment, which holds the whole query.
                if (u.Contains("khm.")) mp.LayerType = TypeLayer.GoogleSat;
                string[] str = u.Split(Convert.ToChar("/"));
                string[] str1 = str[str.Length - 1].Split(Convert.ToChar("&"));
                foreach (string s in str1)
                {
                    string[] str2 = s.Split(Convert.ToChar("="));
                    if (str2.Length == 2)
                    {
                        if (str2[0] == "x") mp.X = Convert.ToDouble(str2[1]);
                        if (str2[0] == "y") mp.Y = Convert.ToDouble(str2[1]);
                        if (str2[0] == "z") mp.Zoom = Convert.ToInt32(str2[1]);
                        if (str2[0] == "lyrs" && str2[1] == "m@145") mp.LayerType = TypeLayer.GoogleMap;
                        if (str2[0] == "lyrs" && str2[1] == "h@145") mp.LayerType = TypeLayer.GoogleHibrid;

                    }
                }
            }
            else if (u.Contains("openstreetmap.org"))
            {
                u = u.Replace(".png", "");
                string[] str = u.Split(Convert.ToChar("/"));
                // The host name decides the layer type; a host matching neither name keeps the
                // default.
                if (str[0] == "b.tah.openstreetmap.org")
                    mp.LayerType = TypeLayer.OpenStreetMap;
                else if (str[0] == "a.tile.openstreetmap.org")
                    mp.LayerType = TypeLayer.OpenStreetMapnik;
                // With .png removed, the last three path segments are zoom, x and y.
                mp.X = Convert.ToDouble(str[str.Length - 2]);
                mp.Y = Convert.ToDouble(str[str.Length - 1]);
                mp.Zoom = Convert.ToInt32(str[str.Length - 3]);
            }
            else if (u.Contains("otile4.mqcdn.com"))
            {
                u = u.Replace(".png", "");
                string[] str = u.Split(Convert.ToChar("/"));
                // This host serves the layer that MapType calls OpenStreetMap.
                mp.LayerType = TypeLayer.OpenStreetMap;
                mp.X = Convert.ToDouble(str[str.Length - 2]);
                mp.Y = Convert.ToDouble(str[str.Length - 1]);
                mp.Zoom = Convert.ToInt32(str[str.Length - 3]);
            }
            else if (u.Contains("maps.2gis.ru"))
            {
                string[] str = u.Split(Convert.ToChar("?"));
                string[] str1 = str[str.Length - 1].Split(Convert.ToChar("&"));
                foreach (string s in str1)
                {
                    string[] str2 = s.Split(Convert.ToChar("="));
                    if (str2.Length == 2)
                    {
                        if (str2[0] == "x") mp.X = Convert.ToDouble(str2[1]);
                        if (str2[0] == "y") mp.Y = Convert.ToDouble(str2[1]);
                        if (str2[0] == "z") mp.Zoom = Convert.ToInt32(str2[1]);
                    }
                }
                mp.LayerType = TypeLayer.DGis;
            }
            return mp;
        }

        /// <summary>
        /// Parsed tile identity. Its ToString is the traffic cache key, so equal tiles must give
        /// equal strings.
        /// </summary>
        private class MapPoint
        {
            public double X;
            public double Y;
            public int Zoom;
            public TypeLayer LayerType;

            public override string ToString()
            {
                return "X=" + X + " Y=" + Y + " Zoom=" + Zoom + " MapType=" + LayerType;
            }
        }

        #region Drawing

        /// <summary>
        /// Draws the tiles first, then the measurement overlay: a small dot per point, lines
        /// between neighbours, and labels with the running distance.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            //Зарисовали растры карты:
            DrawMap(e.Graphics);
         
            if (measurePoints.Count > 0)
            {
                // обработаем путь:
                GraphicsPath path = new GraphicsPath();
                Point prev = new Point();
                double distance = 0;
                for (int i = 0; i < measurePoints.Count; i++ )
                {
                    // Points are stored as geographic coordinates and projected again on each
                    // paint, so they stay in place after zooming or a provider change.
                    Point p = PixelCoordinats(measurePoints[i].Pf, zoom);
                    p.X = p.X - topLeftCorner.X;
                    p.Y = p.Y - topLeftCorner.Y;
                    
                    
                    // 5×5 dot centred on the point.
                    Rectangle r = new Rectangle(p.X - 2, p.Y - 2, 5, 5);
                    path.AddEllipse(r);

                    if (i > 0)
                    {
                        
                        prev = PixelCoordinats(measurePoints[i - 1].Pf, zoom);
                        prev.X = prev.X - topLeftCorner.X;
                        prev.Y = prev.Y - topLeftCorner.Y;
                        path.AddLine(p, prev);
                    } 
                }
                path.FillMode = FillMode.Winding;
                e.Graphics.DrawPath(new Pen(Color.FromArgb(100, Color.Blue.R, Color.Blue.G, Color.Blue.B), 2), path);

                for (int i = 0; i < measurePoints.Count; i++)
                {
                    Point p = PixelCoordinats(measurePoints[i].Pf, zoom);
                    p.X = p.X - topLeftCorner.X;
                    p.Y = p.Y - topLeftCorner.Y;
                    // Label box, 60×18 pixels, placed just above the point.
                    Rectangle r = new Rectangle(p.X - 30, p.Y - 24, 60, 18);
                    // The distance accumulates for unlabelled points too, so each label shows the
                    // total from the first point.
                    if (i > 0)  distance += calc2PointDistance(measurePoints[i], measurePoints[i-1]);
                    
                    if (allLabel || i == 0 || i == measurePoints.Count - 1)
                    {
                        e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(200, Color.LightCyan.R, Color.LightCyan.G, Color.LightCyan.B)), r);

                        StringFormat frmt = new StringFormat();
                        frmt.Alignment = StringAlignment.Center;
                        frmt.LineAlignment = StringAlignment.Center;
                        string label;
                        // Below 1000 m the label shows whole metres; otherwise it shows kilometres
                        // to two decimals, so 1534.6 becomes 1.53.
                        if (distance < 1000)
                            label = Math.Round(distance) + " м";
                        else
                            label = Math.Round(distance / 1000, 2) + " км";

                        e.Graphics.DrawString(label, this.Font, new SolidBrush(Color.MidnightBlue), r, frmt);
                        e.Graphics.DrawRectangle(new Pen(Color.BlueViolet, 1), r);
                    }
                }
            } // Дальномер
        }

        //Основная процедура, вызывается из OnPaint()
        private void DrawMap(Graphics g)
        {
                // Recomputed here so painting uses the current corner and size. Layers are drawn
                // in list order, so later layers cover earlier ones.
                VisibleBits = GetVisibleBits(topLeftCorner);
                lock (mapLayers)
                    foreach (MapLayer item in mapLayers)
                    {
                        if (item.Type != TypeLayer.Traffic)
                            DrawLayerFromCache(g, item);
                        else
                            DrawTraffic(g, item);
                    }
                // Clears the busy cursor once no downloads remain.
                if ((this.Cursor == Cursors.WaitCursor) && (countRequests == 0))
                    this.Cursor = Cursors.Default;
                // The selection rectangle is drawn as a black outline with a faint blue fill.
                if (drawRectFrame && !rectFrame.IsEmpty)
                {
                    g.DrawRectangle(new Pen(Color.Black, 1), rectFrame);
                    g.FillRectangle(new SolidBrush(Color.FromArgb(30, Color.FromArgb(0, 100, 255))), rectFrame);
                }
        }

        //Прорисовка переданного слоя из кэша
        private void DrawLayerFromCache(Graphics g, MapLayer layer)
        {
            // Draws only tiles present on disk; each is read from its file on every paint and
            // disposed right after. A missing tile leaves the background showing until its
            // download completes.
            foreach (Point p in VisibleBits)
            {
                // Goes through GetURL and SplitUrl so the path matches the one used when the tile
                // was saved.
                MapPoint mapPoint = SplitUrl(GetURL(layer, p.X, p.Y));

                if ((mapPoint.LayerType != TypeLayer.Null) && (mapPoint.LayerType != TypeLayer.Traffic))
                {
                    string path = GetPathToImage(mapPoint) + "\\y" + mapPoint.Y + ".png";
                    if (File.Exists(path))
                    {
                        using (Image img = new Bitmap(path))
                        {
                            if (img != null)
                                g.DrawImage(img, -topLeftCorner.X + p.X * TileSize.Width, -topLeftCorner.Y + p.Y * TileSize.Height, TileSize.Width, TileSize.Height);
                        }
                    }
                }
            }
        }

        private void DrawTraffic(Graphics g, MapLayer layer)
        {
            Point tlp = new Point();
            IEnumerable<Point> vb;
            // Same corner conversion as in LoadVisibleBits, so the tiles drawn are the ones that
            // were fetched, placed relative to the Yandex-projected corner.
            if (mapType == TypeMap.YandexMap || mapType == TypeMap.YandexSat)
            {
                vb = VisibleBits;
                tlp = topLeftCorner;
            }
            else
            {
                tlp = new Point(topLeftCorner.X, Convert.ToInt32(YandexLat2BmpPix(GoogleBmpPix2Lat(Convert.ToDouble(topLeftCorner.Y), zoom), zoom)));
                vb = GetVisibleBits(tlp);
            }
            foreach (Point bit in vb)
            {
                // Key built the same way SaveTileInMemory builds it, so a stored tile is found
                // even though its URL's tm value has moved on.
                string key = SplitUrl(GetURL(layer, bit.X, bit.Y)).ToString();
                lock (trafficByURL)
                    if (trafficByURL.ContainsKey(key))
                    {
                        Image img = trafficByURL[key];
                        if (img != null)
                            g.DrawImage(img, -tlp.X + bit.X * TileSize.Width, -tlp.Y + bit.Y * TileSize.Height, TileSize.Width, TileSize.Height);
                    }
            }
        }

        /// <summary>
        /// Stops both timers so no tick reloads tiles for a control that is going away, then saves
        /// the view to the INI path derived in PathCache.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            tmrRefresh.Enabled = false;
            tmrRefreshTraffic.Enabled = false;
                // Сохранение координат и зума
            IniFile iniFile = new IniFile(fileINI);
            iniFile.IniWriteValue("General", "X", topLeftCorner.X.ToString());
            iniFile.IniWriteValue("General", "Y", topLeftCorner.Y.ToString());
            iniFile.IniWriteValue("General", "Zoom", zoom.ToString());
            iniFile.IniWriteValue("General", "MapType", ((int)mapType).ToString());

            base.OnHandleDestroyed(e);
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
            {
                oldMousePosition = e.Location;
                // Saved so OnMouseClick can tell whether this press turned into a drag.
                oldTopLeftCorner = new Point(topLeftCorner.X, topLeftCorner.Y);
                this.Cursor = Cursors.SizeAll;
            }
            else if (e.Button == MouseButtons.Right)
            {
                // A right press starts a zero-size selection at the cursor, which OnMouseMove then
                // grows.
                oldMousePosition = e.Location;
                rectFrame.X = Math.Min(e.X, oldMousePosition.X);
                rectFrame.Y = Math.Min(e.Y, oldMousePosition.Y);
                rectFrame.Width = Math.Abs(e.X - oldMousePosition.X);
                rectFrame.Height = Math.Abs(e.Y - oldMousePosition.Y);
                drawRectFrame = true;
            }
        }
               
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Left)
            {
                this.Cursor = Cursors.SizeAll;
                // Pans against the mouse movement: dragging 10 pixels right moves the corner 10
                // left, so the map follows the cursor.
                topLeftCorner.Offset(-e.Location.X + oldMousePosition.X, -e.Location.Y + oldMousePosition.Y);
                oldMousePosition = e.Location;
                // Tiles are requested on every move event during a drag.
                LoadVisibleBits();
            }
            else if (e.Button == MouseButtons.Right)
            {
                // Min and Abs normalise the rectangle, so dragging up or left still gives a
                // positive size.
                rectFrame.X = Math.Min(e.X, oldMousePosition.X);
                rectFrame.Y = Math.Min(e.Y, oldMousePosition.Y);
                rectFrame.Width = Math.Abs(e.X - oldMousePosition.X);
                rectFrame.Height = Math.Abs(e.Y - oldMousePosition.Y);
                this.Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            currentMousePoint = null;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Left)
            {
                // Only finishes a drag that OnMouseDown started, recognised by the SizeAll cursor.
                if (Cursor != Cursors.SizeAll) return;

                // Applies the last movement only when it exceeds 3 pixels on both axes.
                if (Math.Abs(-e.Location.X + oldMousePosition.X) > 3 && Math.Abs(-e.Location.Y + oldMousePosition.Y) > 3)
                {
                    topLeftCorner.Offset(-e.Location.X + oldMousePosition.X, -e.Location.Y + oldMousePosition.Y);
                    oldMousePosition = e.Location;
                    LoadVisibleBits();
                }
                this.Cursor = Cursors.Default;
            }
            else if (e.Button == MouseButtons.Right)
            {
                this.Cursor = Cursors.Default;
                // A selection of 6 pixels or less on either side counts as a cancelled click and
                // is just erased.
                if (rectFrame.Width > 6 && rectFrame.Height > 6)
                {
                    int oldZoom = zoom;

                    int koeff = 0;
                    // Finds the largest power of two that still fits the selection inside the
                    // control. For 100×80 in 800×600 the loop stops at koeff 3 (800 is not < 800)
                    // and steps back to 2, a 4× zoom.
                    while (rectFrame.Width * Math.Pow(2, koeff) < this.ClientRectangle.Width && rectFrame.Height * Math.Pow(2, koeff) < this.ClientRectangle.Height)
                        koeff++;
                    koeff--;
                    if (koeff < 0)
                        koeff = 0;
                    // Caps the jump at maxzoom. A koeff of 0 leaves the zoom unchanged but still
                    // recentres the view.
                    if (zoom + koeff > maxzoom)
                        koeff = maxzoom - zoom;

                    // Pans first so the selection centre becomes the screen centre, then scales
                    // about that centre the way the Zoom setter does.
                    Point rectCenter = new Point(rectFrame.X + rectFrame.Width / 2, rectFrame.Y + rectFrame.Height / 2);
                    int dx = this.ClientRectangle.Width / 2 - rectCenter.X;
                    int dy = this.ClientRectangle.Height / 2 - rectCenter.Y;

                    topLeftCorner = new Point(
                        topLeftCorner.X - dx,
                        topLeftCorner.Y - dy);

                    int koef = Convert.ToInt32(Math.Pow(2, koeff));
                    topLeftCorner = new Point(
                        topLeftCorner.X * koef + this.ClientRectangle.Width / 2 * (koef - 1),
                        topLeftCorner.Y * koef + this.ClientRectangle.Height / 2 * (koef - 1));

                    zoom += koeff;
                    if ((ch != null) && (oldZoom != zoom))
                        ch(this);
                    drawRectFrame = false;
                    LoadVisibleBits();
                }
                else
                {
                    drawRectFrame = false;
                    this.Invalidate();
                }
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            if (measureDistance)
            {
                if (e.Button == MouseButtons.Left)
                {
                    // Equal corners mean the map was not panned between the press and the click.
                    if (topLeftCorner == oldTopLeftCorner)
                    {
                        // Client point plus corner gives world pixels, which are then converted to
                        // latitude and longitude.
                        LatLong point = new LatLong(GeographicCoordinats(new Point(topLeftCorner.X + e.X, topLeftCorner.Y + e.Y), zoom));
                        //точку поместить в список точек-регистров:
                        if (measurePoints.Count > 0)
                        {
                            double tst = calc2PointDistance(measurePoints[measurePoints.Count - 1], point);
                            // NaN comes back for a point identical to the previous one, because a
                            // zero angle makes Sin(d1) 0 and the azimuth 0/0. Duplicate clicks are
                            // therefore not added.
                            if (!Double.IsNaN(tst))
                            {
                                measurePoints.Add(point);
                                this.Invalidate();
                            }
                        }
                        else
                        {
                            measurePoints.Add(point);
                            this.Invalidate();
                        }
                    }
                } // end_if для Left MousButtom clicked
            } // enf_if для дальномера            
        }

        /// <summary>
        /// A left double-click zooms in one level and a right one zooms out, keeping the point
        /// under the cursor fixed; the arithmetic matches OnMouseWheel.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (e.Button == MouseButtons.Left)//LEFT.
            {
                if (zoom < maxzoom)
                {
                    zoom++;

                    int dx = this.ClientRectangle.Width / 2 - e.X;
                    int dy = this.ClientRectangle.Height / 2 - e.Y;
                    topLeftCorner = new Point(
                        topLeftCorner.X * 2 + this.ClientRectangle.Width / 2 - dx,
                        topLeftCorner.Y * 2 + this.ClientRectangle.Height / 2 - dy);

                    LoadVisibleBits();
                }
            }
            else if (e.Button == MouseButtons.Right)//Right
            {
                if (zoom > minzoom)
                {
                    zoom--;

                    int dx = this.ClientRectangle.Width / 2 - e.X;
                    int dy = this.ClientRectangle.Height / 2 - e.Y;

                    topLeftCorner = new Point(
                        topLeftCorner.X / 2 - this.ClientRectangle.Width / 4 + dx / 2,
                        topLeftCorner.Y / 2 - this.ClientRectangle.Height / 4 + dy / 2);

                    LoadVisibleBits();
                }
            }

        }

        /// <summary>
        /// Wheel forward zooms in one level and wheel back zooms out, each around the cursor.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            int oldZoom = zoom;
            if (e.Delta > 0)
            {
                if (zoom < maxzoom)
                {
                    zoom++;
                    if ( (ch != null) && (oldZoom != zoom) )
                        ch(this);

                    int dx = this.ClientRectangle.Width / 2 - e.X;
                    int dy = this.ClientRectangle.Height / 2 - e.Y;
                    // Simplifies to 2 × corner + e.X. The world point under the cursor, corner +
                    // e.X, doubles at the next level, so subtracting e.X keeps it under the
                    // cursor. Corner 1000 and cursor 100: point 1100 becomes 2200 and the new
                    // corner is 2100.
                    topLeftCorner = new Point(
                        topLeftCorner.X * 2 + this.ClientRectangle.Width / 2 - dx,
                        topLeftCorner.Y * 2 + this.ClientRectangle.Height / 2 - dy);

                    LoadVisibleBits();
                }
            }
            if (e.Delta < 0)
            {
                if (zoom > minzoom)
                {
                    zoom--;
                    if ((ch != null) && (oldZoom != zoom))
                        ch(this);

                    int dx = this.ClientRectangle.Width / 2 - e.X;
                    int dy = this.ClientRectangle.Height / 2 - e.Y;
                    // Simplifies to (corner - e.X) / 2, up to integer rounding. Corner 2100 and
                    // cursor 100 give 1000, and point 2200 returns to 1100.
                    topLeftCorner = new Point(
                        topLeftCorner.X / 2 - this.ClientRectangle.Width / 4 + dx / 2,
                        topLeftCorner.Y / 2 - this.ClientRectangle.Height / 4 + dy / 2);

                    LoadVisibleBits();
                }
            }
        }

        /// <summary>
        /// Escape in measuring mode removes the last point, one point per key press.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (this.MeasureDistance)
            {
                if (e.KeyCode == Keys.Escape)
                {
                    if (measurePoints.Count > 0)
                    {
                        measurePoints.RemoveAt(measurePoints.Count - 1);
                        this.Invalidate();
                    }
                }


            } // end_if для дальномера

            base.OnKeyDown(e);
        }

        /// <summary>
        /// Longitude to world x: 0° lands in the middle and ±180° at the edges. At level 5, 90°
        /// maps to 4096 + 2048 = 6144.
        /// </summary>
        public double GoogleLon2BmpPix(double Lon, int Level)
        {
            return LevelSize[Level] / 2 + Lon * LevelSize[Level] / 360;
        }

        /// <summary>
        /// Inverse of GoogleLon2BmpPix.
        /// </summary>
        public double GoogleBmpPix2Lon(double x, int Level)
        {
            return (x - (LevelSize[Level] / 2)) / (LevelSize[Level] / 360);
        }

        /// <summary>
        /// Spherical Mercator latitude to world y. 0° gives the middle of the map, positive
        /// latitudes give smaller y, and at ±90° the logarithm diverges.
        /// </summary>
        public double GoogleLat2BmpPix(double Lat, int Level)
        {
            double siny = Math.Sin(Lat * Math.PI / 180.0);
            return LevelSize[Level] / 2 - 0.5 * Math.Log((1 + siny) / (1 - siny)) * LevelSize[Level] / (2 * Math.PI);
        }

        /// <summary>
        /// Ellipsoidal Mercator using the WGS 84 semi-major axis of 6378137 m and its eccentricity,
        /// used for Yandex tiles. At the same latitude its rows differ from the spherical form.
        /// </summary>
        public double YandexLat2BmpPix(double Lat, int Level)
        {
            double f = Lat * Math.PI / 180;
            double a = 6378137.0;
            double e = 0.0818191908426;
            double tg = Math.Tan(Math.PI / 4 + f / 2) / Math.Pow(Math.Tan(Math.PI / 4 + Math.Asin(e * Math.Sin(f)) / 2), e);
            return (2.0037508342789e7 - a * Math.Log(tg)) * 53.5865938 / Math.Pow(2, 23 - Level);
        }

        /// <summary>
        /// Inverse of GoogleLat2BmpPix, taking the latitude as 2·atan(exp(v)) - π/2 of the scaled
        /// ordinate.
        /// </summary>
        public double GoogleBmpPix2Lat(double y, int Level)
        {
            double Lon = (y - LevelSize[Level] / 2) / -(LevelSize[Level] / (2 * Math.PI));
            return (2 * Math.Atan(Math.Exp(Lon)) - Math.PI / 2) * 180 / Math.PI;
        }

        /// <summary>
        /// Inverse of YandexLat2BmpPix. It undoes the scaling to a projected ordinate, takes a
        /// spherical latitude from it, then adds a sine series to correct for the ellipsoid.
        /// </summary>
        public double YandexBmpPix2Lat(double y, int Level)
        {
            double a = 6378137.0;
            double c1 = 0.00335655146887969;
            double c2 = 0.00000657187271079536;
            double c3 = 0.00000001764564338702;
            double c4 = 0.00000000005328478445;
            double f,fg;
            double R = 2.0037508342789e7 - y * Math.Pow(2, 23 - Level) / 53.5865938;
            f = Math.PI / 2 - 2 * Math.Atan(1 / Math.Exp(R / a));
            fg = f + c1 * Math.Sin(2 * f) + c2 * Math.Sin(4 * f) + c3 * Math.Sin(6 * f) + c4 * Math.Sin(8 * f);
            return fg * 180 / Math.PI;
        }

        /// <summary>
        /// Longitude reached by moving Diff pixels east at the given level.
        /// </summary>
        public double GoogleLonPixDiff(double Lon, int Level, int Diff)
        {
            return GoogleBmpPix2Lon(GoogleLon2BmpPix(Lon, Level) + Diff, Level);
        }

        /// <summary>
        /// Latitude reached by moving Diff pixels down at the given level.
        /// </summary>
        public double GoogleLatPixDiff(double Lat, int Level, int Diff)
        {
            return GoogleBmpPix2Lat(GoogleLat2BmpPix(Lat, Level) + Diff, Level);
        }

        #endregion

        #region Некоторые пользовательские функции

        /// <summary>
        /// World pixel to a point with longitude in X and latitude in Y. The latitude projection
        /// follows the current map type, so results change meaning when MapType changes.
        /// </summary>
        protected PointF GeographicCoordinats(Point p, int Level)
        {
            PointF res = new PointF();
            res.X = (float)GoogleBmpPix2Lon(Convert.ToDouble(p.X), Level);
            if (mapType == TypeMap.YandexMap || mapType == TypeMap.YandexSat)
                res.Y = (float)YandexBmpPix2Lat(Convert.ToDouble(p.Y), Level);
            else
                res.Y = (float)GoogleBmpPix2Lat(Convert.ToDouble(p.Y), Level);

            return res;
        }

        /// <summary>
        /// Inverse of GeographicCoordinats, truncating the pixel values to integers.
        /// </summary>
        protected Point PixelCoordinats(PointF p, int Level)
        {
            Point res = new Point();
            res.X = (int)GoogleLon2BmpPix(Convert.ToDouble(p.X), Level);
            if (mapType == TypeMap.YandexMap || mapType == TypeMap.YandexSat)
                res.Y = (int)YandexLat2BmpPix(Convert.ToDouble(p.Y), Level);
            else
                res.Y = (int)GoogleLat2BmpPix(Convert.ToDouble(p.Y), Level);
            return res;
        }

        /// <summary>
        /// Same conversion as GeographicCoordinats, but it returns a LatLong built with latitude
        /// first.
        /// </summary>
        protected LatLong GetLatLong(Point p, int Level)
        {
            PointF pf = new PointF();
            pf.X = (float)GoogleBmpPix2Lon(Convert.ToDouble(p.X), Level);
            if (mapType == TypeMap.YandexMap || mapType == TypeMap.YandexSat)
                pf.Y = (float)YandexBmpPix2Lat(Convert.ToDouble(p.Y), Level);
            else
                pf.Y = (float)GoogleBmpPix2Lat(Convert.ToDouble(p.Y), Level);

            LatLong ll = new LatLong((double)pf.Y, (double)pf.X);

            return (ll);
        }

        /// <summary>
        /// Distance in metres between two points: the haversine central angle d1 times a radius of
        /// curvature b on the ellipsoid for the path's direction at the mean latitude.
        /// </summary>
        public double calc2PointDistance(LatLong start, LatLong end)
        {
            double lat1 = start.Latitude;
            double lon1 = start.Longitude;
            double lat2 = end.Latitude;
            double lon2 = end.Longitude;

            double long1, long2, dlong, dlat, m, n, c, d, e2, b, d1, Lat_hor;
            const double k = (Math.PI / 180);
            const double a = 6378137.0;
            double esq = 0.006739496742337;

            Lat_hor = (lat1 + lat2) / 2 * k;
            long1 = lon1 * k;
            long2 = lon2 * k;

            dlong = (long1 - long2);
            dlat = (lat1 - lat2) * k;

            e2 = 1 - esq * Math.Pow(Math.Sin(Lat_hor), 2);
            // m and n have the form of the meridian and prime-vertical radii of curvature at the
            // mean latitude.
            m = a * (1 - esq) / Math.Pow(e2, 1.5);
            n = a / Math.Sqrt(1 - esq * Math.Sin(Lat_hor) * Math.Sin(Lat_hor));

            // Haversine central angle between the two points, in radians.
            d1 = 2 * Math.Asin(Math.Sqrt(Math.Pow(Math.Sin(dlat / 2), 2) + Math.Cos(lat2 * k) *
                    Math.Cos(lat1 * k) * Math.Pow(Math.Sin(dlong / 2), 2)));

            // Azimuth c of the path. For identical points d1 is 0 and this becomes NaN, which
            // OnMouseClick checks for.
            c = Math.Asin(Math.Cos(lat2 * k) * Math.Sin(dlong) / Math.Sin(d1));

            // Euler's formula for the radius of curvature in direction c, built from m and n.
            b = (n * m) / (m * Math.Pow(Math.Sin(c), 2) + n * Math.Pow(Math.Cos(c), 2));

            d = d1 * b;

            return d;
        }


        #endregion

        /// <summary>
        /// Converts a client point, such as a mouse location, by adding the corner before
        /// projecting it.
        /// </summary>
        public LatLong GetGeographicCoordinats(Point p, int Level)
        {
            return new LatLong(GeographicCoordinats(new Point(topLeftCorner.X + p.X, topLeftCorner.Y + p.Y), Level));
        }
        public delegate void DelegatOfObtainCoordinates(object source, PointF coordinates);
        /// <summary>
        /// Raised when the search dialog reports coordinates. Add and remove swap the delegate in a
        /// compare-and-exchange loop that retries if another thread changed cg in between.
        /// </summary>
        public event DelegatOfObtainCoordinates ObtainCoordinates
        {
            add
            {
                DelegatOfObtainCoordinates dd;
                DelegatOfObtainCoordinates newdd;
                do
                {
                    dd = cg;
                    newdd = (DelegatOfObtainCoordinates)System.Delegate.Combine(dd, value);
                }
                while (!object.ReferenceEquals(dd, System.Threading.Interlocked.CompareExchange(ref cg, newdd, dd)));
            }
            remove
            {
                DelegatOfObtainCoordinates dd;
                DelegatOfObtainCoordinates newdd;
                do
                {
                    dd = cg;
                    newdd = (DelegatOfObtainCoordinates)System.Delegate.Remove(dd, value);
                }
                while (!object.ReferenceEquals(dd, System.Threading.Interlocked.CompareExchange(ref cg, newdd, dd)));
            }
        }

        public delegate void DelegatOfChangeZoom(object source);
        /// <summary>
        /// Raised after zoom changes in the paths that check ch. It uses the same
        /// compare-and-exchange pattern on ch as ObtainCoordinates uses on cg.
        /// </summary>
        public event DelegatOfChangeZoom ChangeZoom
        {
            add
            {
                DelegatOfChangeZoom dd;
                DelegatOfChangeZoom newdd;
                do
                {
                    dd = ch;
                    newdd = (DelegatOfChangeZoom)System.Delegate.Combine(dd, value);
                }
                while (!object.ReferenceEquals(dd, System.Threading.Interlocked.CompareExchange(ref ch, newdd, dd)));
            }
            remove
            {
                DelegatOfChangeZoom dd;
                DelegatOfChangeZoom newdd;
                do
                {
                    dd = ch;
                    newdd = (DelegatOfChangeZoom)System.Delegate.Remove(dd, value);
                }
                while (!object.ReferenceEquals(dd, System.Threading.Interlocked.CompareExchange(ref ch, newdd, dd)));
            }
        }

        /// <summary>
        /// Releases the designer components container, which holds the tooltip.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the inactive tooltip inside the components container that Dispose releases.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // toolTip1
            // 
            this.toolTip1.Active = false;
            this.toolTip1.ToolTipTitle = "    ";
            // 
            // Maps
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "Maps";
            this.toolTip1.SetToolTip(this, " ");
            this.ResumeLayout(false);
        }




    }//end class Maps
}//end namespace Ixtario.Controls
