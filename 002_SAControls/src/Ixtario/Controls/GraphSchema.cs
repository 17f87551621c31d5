using System;
using System.Collections.Generic;
using System.Data;

namespace Ixtario.Controls
{
    /// <summary>
    /// Схема (карта) графического редактора: имя, графическое представление в формате GraphPanel.MapToArray,
    /// таблица связей интерактивных элементов и координаты интерактивных элементов
    /// </summary>
    [Serializable]
    public class GraphSchema
    {
        private string name;
        private byte[] arrMap;
        private DataTable tableRelayElements;
        private List<listIdEllXY> listEll;

        public GraphSchema()
            : this("", null, null, null)
        {
        }

        public GraphSchema(string name, byte[] arrMap)
            : this(name, arrMap, null, null)
        {
        }

        public GraphSchema(string name, byte[] arrMap, DataTable tableRelayElements)
            : this(name, arrMap, tableRelayElements, null)
        {
        }

        public GraphSchema(string name, byte[] arrMap, DataTable tableRelayElements, List<listIdEllXY> listEll)
        {
            this.name = name;
            this.arrMap = arrMap;
            this.tableRelayElements = tableRelayElements;
            this.listEll = listEll;
        }

        /// <summary>
        /// имя схемы
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// графическое представление (GraphPanel.MapToArray)
        /// </summary>
        public byte[] ArrMap
        {
            get { return arrMap; }
            set { arrMap = value; }
        }

        /// <summary>
        /// таблица связей графических элементов с данными и действиями
        /// </summary>
        public DataTable TableRelayElements
        {
            get { return tableRelayElements; }
            set { tableRelayElements = value; }
        }

        /// <summary>
        /// координаты интерактивных элементов
        /// </summary>
        public List<listIdEllXY> _listEll
        {
            get { return listEll; }
            set { listEll = value; }
        }
    }
}
