/*
 * Finds a filter's pin by direction and position through the DirectShow pin enumerator. GetInPin
 * and GetOutPin pass a fixed direction to GetPin.
 */
using System.Runtime.InteropServices;

using AForge.Video.DirectShow.Internals;


namespace AForge.Video.DirectShow.Internals
{
    static internal class Tools
    {
        /// <summary>
        /// Counts only pins of the requested direction, so num is zero-based among them. For
        /// example, with pins In, Out, In and num 1, it returns the third pin. It returns null if
        /// EnumPins fails or too few pins match.
        /// </summary>
        public static IPin GetPin(IBaseFilter filter, PinDirection dir, int num)
        {
            // get pins enumerator
            IPin[] pin = new IPin[1];
            IEnumPins pinEnum = null;
            if (filter.EnumPins(out pinEnum) == 0)
            {
                try
                {
                    PinDirection pinDir;
                    int fetched;

                    while (pinEnum.Next(1, pin, out fetched) == 0)
                    {
                        pin[0].QueryDirection(out pinDir);
                        // found requested pin ?
                        if (pinDir == dir)
                        {
                            if (num == 0)
                            {
                                // The matching pin is returned unreleased, so the caller owns it.
                                return pin[0];
                            }
                            else
                            {
                                num--;
                            }
                        }
                        // Each pin that is not returned is released here, before the next fetch
                        // reuses the array slot.
                        Marshal.ReleaseComObject(pin[0]);
                        pin[0] = null;
                    }
                }
                finally
                {
                    Marshal.ReleaseComObject(pinEnum);
                }
            }
            return null;
        }

        public static IPin GetInPin(IBaseFilter filter, int num)
        {
            return GetPin(filter, PinDirection.Input, num);
        }

        public static IPin GetOutPin(IBaseFilter filter, int num)
        {
            return GetPin(filter, PinDirection.Output, num);
        }
    }
}
