/*
 * Holds the report settings picked in the UI: input files, output folder, fixed options, report
 * types and method. FixedOptions is created once and cannot be replaced from outside.
 */
using calnoVio.ReportCommon;
using System.Collections.Generic;


namespace WinFormReport
{
    public class UISettings
    {
        internal UISettings()
        {
            FixedOptions = new FixedReportOptions();
        }


        public List<string> InputFiles { get; set; }

        public string OutDir { get; set; }

        public FixedReportOptions FixedOptions { get; private set; }

        public ReportTypeEnum ReportTypes { get; set; }

        public ReportMethodEnum ReportMethod { get; set; }


        /// <summary>
        /// Resets only the option flags, report types and method; InputFiles and OutDir keep their
        /// values.
        /// </summary>
        public void ClearOptions()
        {
            FixedOptions.Options = OptionEnum.None;
            ReportTypes = ReportTypeEnum.None;
            ReportMethod = ReportMethodEnum.Default;
        }
    }
}
