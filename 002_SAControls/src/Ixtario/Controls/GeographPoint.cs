using System;
using System.Drawing;

namespace Ixtario.Controls
{
    /// <summary>
    /// Класс для сохранения изменений перемещения
    /// </summary>
    public class GeographPoint
    {
        private PointF geographCoordinat;
        private DateTime timeDetection;



        /// <summary>
        /// Both values are set only here and exposed read-only, so a recorded position and its
        /// detection time cannot change after creation.
        /// </summary>
        public GeographPoint(PointF Coordinat, DateTime Detection)
        {
            this.geographCoordinat = Coordinat;
            this.timeDetection = Detection;

        }

        /// <summary>
        /// Свойство доступа для преданной Ширключ Долготой
        /// </summary>
        public PointF GeographCoordinat { get { return this.geographCoordinat; } }
        /// <summary>
        /// Свойство доступа для времени предачии Ширноты Долготы
        /// </summary>
        public DateTime TimeDetection { get { return this.timeDetection; } }


    }
}
