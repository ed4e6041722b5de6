// Stand-in for the DevExpress.XtraEditors controls (not served): thin subclasses of the plain
// WinForms controls with the members the screens call. Type names are kept, since ioLayout themes
// controls by their full type name.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class FormIconOptions
    {
        public Utils.Svg.SvgImage SvgImage { get; set; }
    }

    public class XtraForm : Form
    {
        public XtraForm() { Appearance = new AppearanceObject(this); }

        public AppearanceObject Appearance { get; }

        public FormIconOptions IconOptions { get; } = new FormIconOptions();
    }

    public class SimpleButton : Button
    {
        public SimpleButton()
        {
            ImageOptions = new ImageOptions(img => Image = img);
        }

        public ImageOptions ImageOptions { get; }
    }

    public class GroupControl : GroupBox, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class LabelControl : Label { }

    public class PanelControl : Panel { }
}
