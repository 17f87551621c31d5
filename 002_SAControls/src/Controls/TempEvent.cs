using System;
using System.Drawing;

namespace Ixtario.Controls
    {
    /// <summary> Шаблон сообщения для BoundEditor (элемент списка) </summary>
    public class TempEvent
        {
        public TempEvent(int id, string name, Color c)
            {
            ID = id;
            Name = name;
            ColorEvent = c;
            }

        public int ID { get; private set; }
        public string Name { get; private set; }
        /// <summary> Цвет участка шкалы с этим сообщением </summary>
        public Color ColorEvent { get; private set; }

        public override string ToString()
            {
            return Name;
            }
        }
    }
