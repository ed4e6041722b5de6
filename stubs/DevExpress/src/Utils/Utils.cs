// Stand-in for DevExpress.Utils (not served): the appearance and image options that the screens set,
// the SvgImage type that their resources are cast to, and DefaultBoolean.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }

    public class AppearanceOptions
    {
        public bool UseForeColor { get; set; }
        public bool UseFont { get; set; }
    }

    /// <summary>Colours and font of a control; applied to the control that owns it, where there is one.</summary>
    public class AppearanceObject
    {
        private readonly Control owner;
        private Font font;
        private Color foreColor;

        public AppearanceObject(Control owner = null) { this.owner = owner; }

        public AppearanceOptions Options { get; } = new AppearanceOptions();

        public Color ForeColor
        {
            get => foreColor;
            set { foreColor = value; if (owner != null) owner.ForeColor = value; }
        }

        public Font Font
        {
            get => font ?? owner?.Font ?? Control.DefaultFont;
            set { font = value; if (owner != null) owner.Font = value; }
        }
    }

    /// <summary>The image of a button or tab page, shown by the owning control.</summary>
    public class ImageOptions
    {
        private readonly System.Action<Image> show;
        private Image image;

        public ImageOptions(System.Action<Image> show = null) { this.show = show; }

        public Image Image
        {
            get => image;
            set { image = value; show?.Invoke(value); }
        }

        public Svg.SvgImage SvgImage { get; set; }
    }
}

namespace DevExpress.Utils.Svg
{
    /// <summary>A vector image; the stand-in holds none and draws nothing.</summary>
    public class SvgImage { }
}
