// Stand-in for AForge.Controls.VideoSourcePlayer (AForge.NET): the control that shows the frames of
// an AForge.Video.IVideoSource and hands each one to NewFrame. The sources here (stubs/AForge/DirectShow.cs)
// give no frames, so it only starts and stops its source and NewFrame never comes.
using System.Drawing;
using System.Windows.Forms;
using AForge.Video;

namespace AForge.Controls
{
    public class VideoSourcePlayer : Control
    {
        public delegate void NewFrameHandler(object sender, ref Bitmap image);
        public event NewFrameHandler NewFrame;

        public bool AutoSizeControl { get; set; }
        public IVideoSource VideoSource { get; set; }

        public void Start()
        {
            if (VideoSource != null) VideoSource.Start();
        }

        public void SignalToStop()
        {
            if (VideoSource != null) VideoSource.SignalToStop();
        }

        public void WaitForStop()
        {
            if (VideoSource != null) VideoSource.WaitForStop();
        }
    }
}
