/*
 * Immutable pairing of a PointF coordinate with the DateTime it was detected. Both are set once in
 * the constructor and exposed read-only.
 */
using System;
using System.Drawing;

namespace Ixtario
{
    public class GeographPoint
    {
        private PointF geographCoordinat;
        private DateTime timeDetection;

        public GeographPoint(PointF Coordinat, DateTime Detection)
        {
            geographCoordinat = Coordinat;
            timeDetection = Detection;
        }

        public PointF GeographCoordinat
        {
            get { return geographCoordinat; }
        }

        public DateTime TimeDetection
        {
            get { return timeDetection; }
        }
    }
}
