using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace ioAuditorReportGenerator
{
	public partial class ioAuditorReportGenerator
	{
	}
}
namespace ioAuditorReportGenerator.Properties
{
	/// <summary>
	///   A strongly-typed resource class, for looking up localized strings, etc.
	/// </summary>
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
	[DebuggerNonUserCode]
	internal class Resources
	{
		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		internal Resources()
		{
		}

		/// <summary>
		///   Returns the cached ResourceManager instance used by this class.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (global::ioAuditorReportGenerator.Properties.Resources.resourceMan == null)
				{
					global::ioAuditorReportGenerator.Properties.Resources.resourceMan = new ResourceManager("ioAuditorReportGenerator.Properties.Resources", typeof(global::ioAuditorReportGenerator.Properties.Resources).Assembly);
				}
				return global::ioAuditorReportGenerator.Properties.Resources.resourceMan;
			}
		}

		/// <summary>
		///   Overrides the current thread's CurrentUICulture property for all
		///   resource lookups using this strongly typed resource class.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get
			{
				return global::ioAuditorReportGenerator.Properties.Resources.resourceCulture;
			}
			set
			{
				global::ioAuditorReportGenerator.Properties.Resources.resourceCulture = value;
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static Bitmap cover => (Bitmap)global::ioAuditorReportGenerator.Properties.Resources.ResourceManager.GetObject("cover", global::ioAuditorReportGenerator.Properties.Resources.resourceCulture);

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static Bitmap calnoVioLogo => (Bitmap)global::ioAuditorReportGenerator.Properties.Resources.ResourceManager.GetObject("calnoVioLogo", global::ioAuditorReportGenerator.Properties.Resources.resourceCulture);

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static Bitmap New_ioAuditor_logo => (Bitmap)global::ioAuditorReportGenerator.Properties.Resources.ResourceManager.GetObject("New_ioAuditor_logo", global::ioAuditorReportGenerator.Properties.Resources.resourceCulture);
	}
}
