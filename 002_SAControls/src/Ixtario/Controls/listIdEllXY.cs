/*
 * Serializable pair of an interactive element ID and its position on the schema. GraphSchema keeps
 * these in _listEll, so the coordinates are saved together with the schema.
 */
using System;

namespace Ixtario.Controls
{
    /// <summary>
    /// Идентификатор интерактивного элемента схемы и его координаты на схеме
    /// </summary>
    [Serializable]
    public class listIdEllXY
    {
        private int idEll;
        private int x;
        private int y;

        /// <summary>
        /// There is no parameterless constructor, so every instance is created with all three
        /// values.
        /// </summary>
        public listIdEllXY(int idEll, int x, int y)
        {
            this.idEll = idEll;
            this.x = x;
            this.y = y;
        }

        public int _idEll
        {
            get { return idEll; }
            set { idEll = value; }
        }

        public int _x
        {
            get { return x; }
            set { x = value; }
        }

        public int _y
        {
            get { return y; }
            set { y = value; }
        }
    }
}
