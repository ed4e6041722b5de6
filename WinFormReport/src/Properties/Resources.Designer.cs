using System.Drawing;
using System.Globalization;
using System.Resources;

namespace WinFormReport.Properties
{
    /// <summary>
    /// The program's images and icon, read from Properties/Resources.resx (blank placeholders),
    /// and the ad images that Advertisement.xml names.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal static ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new ResourceManager("WinFormReport.Properties.Resources", typeof(Resources).Assembly));

        internal static CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        internal static byte[] Report_template => (byte[])ResourceManager.GetObject("Report_template", resourceCulture);

        internal static Icon ioReport => (Icon)ResourceManager.GetObject("ioReport", resourceCulture);

        internal static Bitmap About_Icon => (Bitmap)ResourceManager.GetObject("About_Icon", resourceCulture);

        internal static Bitmap Add_Icon => (Bitmap)ResourceManager.GetObject("Add_Icon", resourceCulture);

        internal static Bitmap Analytics => (Bitmap)ResourceManager.GetObject("Analytics", resourceCulture);

        internal static Bitmap Browse_Icon => (Bitmap)ResourceManager.GetObject("Browse_Icon", resourceCulture);

        internal static Bitmap GenerateDiscussionList_Icon => (Bitmap)ResourceManager.GetObject("GenerateDiscussionList_Icon", resourceCulture);

        internal static Bitmap GenerateReports_Icon => (Bitmap)ResourceManager.GetObject("GenerateReports_Icon", resourceCulture);

        internal static Bitmap OpenDirectory_Icon => (Bitmap)ResourceManager.GetObject("OpenDirectory_Icon", resourceCulture);

        internal static Bitmap PHAGlobal_16x16 => (Bitmap)ResourceManager.GetObject("PHAGlobal_16x16", resourceCulture);

        internal static Bitmap PSE_Icon => (Bitmap)ResourceManager.GetObject("PSE_Icon", resourceCulture);

        internal static Bitmap PSMPro_16x16 => (Bitmap)ResourceManager.GetObject("PSMPro_16x16", resourceCulture);

        internal static Bitmap Remove_Icon => (Bitmap)ResourceManager.GetObject("Remove_Icon", resourceCulture);

        internal static Bitmap ReportOptions_Icon => (Bitmap)ResourceManager.GetObject("ReportOptions_Icon", resourceCulture);

        internal static Bitmap SelectAll_Icon => (Bitmap)ResourceManager.GetObject("SelectAll_Icon", resourceCulture);

        internal static Bitmap Units_Icon => (Bitmap)ResourceManager.GetObject("Units_Icon", resourceCulture);

        internal static Bitmap ViewFiles_Icon => (Bitmap)ResourceManager.GetObject("ViewFiles_Icon", resourceCulture);

        internal static Bitmap ViewReportLogs_Icon => (Bitmap)ResourceManager.GetObject("ViewReportLogs_Icon", resourceCulture);

        internal static Bitmap ViewScenario_Icon => (Bitmap)ResourceManager.GetObject("ViewScenario_Icon", resourceCulture);

        internal static Bitmap _16x16 => (Bitmap)ResourceManager.GetObject("_16x16", resourceCulture);

        internal static Bitmap ioAuditor_16x16 => (Bitmap)ResourceManager.GetObject("ioAuditor_16x16", resourceCulture);

        internal static Bitmap ioLogic_16x16 => (Bitmap)ResourceManager.GetObject("ioLogic_16x16", resourceCulture);

        internal static Bitmap ioReport_PSO => (Bitmap)ResourceManager.GetObject("ioReport_PSO", resourceCulture);

        internal static Bitmap ioXpress_Icon => (Bitmap)ResourceManager.GetObject("ioXpress_Icon", resourceCulture);

        internal static Bitmap shell => (Bitmap)ResourceManager.GetObject("shell", resourceCulture);
    }
}
