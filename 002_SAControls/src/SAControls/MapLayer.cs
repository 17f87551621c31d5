/*
 * Read-only record of one map layer: a TypeLayer kind, a URL string and two extra string
 * parameters. All are fixed by the constructor and exposed through getters without checks or
 * transformation.
 */
using System;

namespace Ixtario.Controls
{
    public class MapLayer
    {
        private TypeLayer type;
        private string tmpURL;
        private string param1;
        private string param2;

        /// <summary>
        /// Stores the arguments as given; null strings are not rejected here.
        /// </summary>
        public MapLayer(TypeLayer typ, string url, string par1, string par2)
        {
            type = typ;
            tmpURL = url;
            param1 = par1;
            param2 = par2;
        }

        public TypeLayer Type
        {
            get { return type; }
        }

        public string TmpURL
        {
            get { return tmpURL; }
        }

        public string Param1
        {
            get { return param1; }
        }

        public string Param2
        {
            get { return param2; }
        }
    }
}
