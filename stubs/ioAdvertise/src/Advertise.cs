// Stand-in for the calnoVio.ioAdvertise ad rotator (an ad service): a plain control that shows the
// ads it is given one at a time, the next one each time it is told to move on, with the ad entry
// that the report post-processing reads.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace calnoVio.ioAdvertise
{
    public partial class Advertise : UserControl
    {
        public enum AdDirection { Down, RightToLeft, LeftToRight, AD_LEFT }

        /// <summary>One ad of the rotator: its image, the image's text version, link and description.</summary>
        public class Advertisement
        {
            public Image AdImage { get; set; }
            public Image AdImage_text { get; set; }
            public string Link { get; set; }
            public string Description { get; set; }
        }

        /// <summary>One ad page to insert into a report.</summary>
        public class report_Advertisement
        {
            public string PDFFile { get; set; }
            public string ordering { get; set; }
        }

        private readonly PictureBox picture = new PictureBox { Dock = DockStyle.Fill };
        private List<Advertisement> ads = new List<Advertisement>();
        private bool useTextImage;
        private int current = -1;

        public Advertise()
        {
            Controls.Add(picture);
        }

        public Color BordersColor { get; set; }
        public bool DetectSize { get; set; }
        public int ImageHeight { get; set; }
        public int ImageMargin { get; set; }
        public int ImageWidth { get; set; }
        public int MoveBy { get; set; }
        public AdDirection ScrollDirection { get; set; }

        public PictureBoxSizeMode ImageDisplayMode
        {
            get => picture.SizeMode;
            set => picture.SizeMode = value;
        }

        /// <summary>Takes the ads to show; textImage picks each ad's text version of its image.</summary>
        public void SetAds(bool textImage, List<Advertisement> list)
        {
            useTextImage = textImage;
            ads = list ?? new List<Advertisement>();
            current = -1;
        }

        public void StartAnimation() => ContinueMoving();

        /// <summary>Shows the next ad.</summary>
        public void ContinueMoving()
        {
            if (ads.Count == 0)
                return;
            current = (current + 1) % ads.Count;
            var ad = ads[current];
            picture.Image = useTextImage ? ad.AdImage_text ?? ad.AdImage : ad.AdImage;
        }
    }
}
