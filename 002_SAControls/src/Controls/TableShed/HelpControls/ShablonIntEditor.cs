/*
 * Immutable holder for one event template: its id, text, interval limit and control flag. The
 * constructor copies these values, which are then only read.
 */
namespace Ixtario.Controls
{
    public class ShablonIntEditor
    {
        private long idEvent;
        private string textEvent;
        private int maxCountIntervals;
        private bool controlVisible;

        /// <summary>
        /// The arguments map in order to IDEvent, TextEvent, MaxCountIntervals and ControlVisible.
        /// </summary>
        public ShablonIntEditor(long idEv, string txtEv, int mCI, 
                                            bool ctrlEv)
        {
            idEvent = idEv;
            textEvent = txtEv;
            maxCountIntervals = mCI;
            controlVisible = ctrlEv;
        }

        public long IDEvent
        {
            get
            {
                return idEvent;
            }
        }

        public string TextEvent
        {
            get
            {
                return textEvent;
            }
        }

        public int MaxCountIntervals
        {
            get
            {
                return maxCountIntervals;
            }
        }

        public bool ControlVisible
        {
            get
            {
                return controlVisible;
            }
        }
    }
}
