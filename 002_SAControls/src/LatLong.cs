/*
 * Holds a geographic point as latitude and longitude in degrees. It converts to and from a PointF
 * with X as longitude and Y as latitude, and formats a fixed-width Russian-language text with
 * hemisphere suffixes.
 */
using System;
using System.Drawing;

namespace Ixtario.Controls
{
	/// <summary>
	/// Geographical point. Latitude (N &lt;+ 90) and longitude (E &lt;+ 180)
	/// </summary>
	public class LatLong
	{
		///<summary>North +90 and south -90 degrees</summary>
		public double Latitude;
		///<summary>East +180 and west -180 degrees</summary>
		public double Longitude;

        public LatLong(double Latit, double Longit)
        {
            Latitude = Latit;
            Longitude = Longit;
        }

        /// <summary>
        /// Takes Y as latitude and X as longitude, the inverse of Pf.
        /// </summary>
        public LatLong(PointF pf)
        {
            Latitude = pf.Y;
            Longitude = pf.X;
        }

        public PointF Pf
        {
            // Narrows both doubles to float, so digits beyond about seven significant figures are
            // lost.
            get { return new PointF((float)Longitude, (float)Latitude); }
        }

		///<summary>Human readable lat-lon</summary>
		public override string ToString()
		{
            string lat;
            // The sign picks the hemisphere suffix and the absolute value is printed, so -5.5
            // gives " 05.500000" plus the southern suffix. Zero gets blank padding instead of a
            // suffix, keeping the width equal.
            if (Latitude < 0)
            {
                lat = string.Format("{0: 00.000000}", Math.Abs(Latitude)) + "° ю.ш.";
            }
            else if (Latitude > 0)
            {
                lat = string.Format("{0: 00.000000}", Latitude) + "° с.ш.";
            }
            else lat = string.Format("{0: 00.000000}", Latitude) + "°     ";

            string lon;
            // Longitude pads to three integer digits, so 37.6 prints as " 037.600000" plus the
            // eastern suffix.
            if (Longitude < 0)
            {
                lon = string.Format("{0: 000.000000}", Math.Abs(Longitude)) + "° з.д.";
            }
            else if (Longitude > 0)
            {
                lon = string.Format("{0: 000.000000}", Longitude) + "° в.д.";
            }
            else lon = string.Format("{0: 000.000000}", Longitude) + "°     ";
            return "Широта "+ lat + ", Долгота " + lon;
		}
	}
}
