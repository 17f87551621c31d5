using System;

namespace Ixtario.Controls
    {
    /// <summary> Порог шкалы BoundEditor: значение, сообщения при переходе вниз и вверх, действия </summary>
    public class Bound
        {
        /// <summary> Значение порога </summary>
        public decimal Value { get; set; }
        /// <summary> ID сообщения при переходе порога вниз (0 - нет) </summary>
        public int SendMessageDown { get; set; }
        /// <summary> ID сообщения при переходе порога вверх (0 - нет) </summary>
        public int SendMessageUp { get; set; }
        /// <summary> ID действия при переходе порога вниз (0 - нет) </summary>
        public int ActionDown { get; set; }
        /// <summary> ID действия при переходе порога вверх (0 - нет) </summary>
        public int ActionUp { get; set; }
        }
    }
