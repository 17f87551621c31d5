/*
 * Immutable list item that pairs the ID of a script template with its name.
 */
using System;

namespace Ixtario.Controls
    {
    /// <summary> Шаблон действия (сценария) для BoundEditor (элемент списка) </summary>
    public class TempScript
        {
        public TempScript(int id, string name)
            {
            ID = id;
            Name = name;
            }

        public int ID { get; private set; }
        public string Name { get; private set; }

        /// <summary>
        /// List boxes and combo boxes display this text for the item.
        /// </summary>
        public override string ToString()
            {
            return Name;
            }
        }
    }
