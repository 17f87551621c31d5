// Stand-in for the AForge.NET video library (AForge.Video, AForge.Video.DirectShow): a webcam is a
// DirectShow device, which this machine has not. The device list of FilterInfoCollection (the
// project's copy) stays empty here, so FrmFE reports that no webcam is found; a VideoCaptureDevice
// gives no frames.
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace AForge.Video
{
    /// <summary> Источник видеокадров </summary>
    public interface IVideoSource
    {
        void Start();
        void SignalToStop();
        void WaitForStop();
    }
}

namespace AForge.Video.DirectShow
{
    /// <summary> Категории фильтров DirectShow </summary>
    public static class FilterCategory
    {
        public static readonly Guid VideoInputDevice = new Guid(0x860BB310, 0x5D01, 0x11D0, 0xBD, 0x3B, 0x00, 0xA0, 0xC9, 0x11, 0xCE, 0x86);
    }

    /// <summary> Устройство DirectShow: имя и строка моникера </summary>
    public class FilterInfo : IComparable
    {
        public string Name { get; private set; }
        public string MonikerString { get; private set; }

        internal FilterInfo(IMoniker moniker)
        {
            string s;
            moniker.GetDisplayName(null, null, out s);
            MonikerString = s;
            Name = s;
        }

        public int CompareTo(object value)
        {
            FilterInfo f = value as FilterInfo;
            return f == null ? 1 : string.Compare(Name, f.Name);
        }
    }

    /// <summary> Видеопоток устройства по строке моникера (здесь устройств нет: кадров не бывает) </summary>
    public class VideoCaptureDevice : IVideoSource
    {
        public VideoCaptureDevice(string deviceMoniker)
        {
            Source = deviceMoniker;
        }

        public string Source { get; private set; }
        public Size DesiredFrameSize { get; set; }

        public void Start() { }
        public void SignalToStop() { }
        public void WaitForStop() { }
    }
}

namespace AForge.Video.DirectShow.Internals
{
    internal static class Clsid
    {
        public static readonly Guid SystemDeviceEnum = new Guid(0x62BE5D10, 0x60EB, 0x11D0, 0xBD, 0x3B, 0x00, 0xA0, 0xC9, 0x11, 0xCE, 0x86);
    }

    [ComImport, Guid("29840822-5B84-11D0-BD3B-00A0C911CE86"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface ICreateDevEnum
    {
        [PreserveSig]
        int CreateClassEnumerator([In] ref Guid type, [Out] out IEnumMoniker enumMoniker, [In] int flags);
    }
}
