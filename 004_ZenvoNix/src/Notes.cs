/*
 * Supplies the description text shown in the wizard for a page key and for the selected report
 * type. GetDescriptiveText maps two known page keys to text. ShowReportDescription reads
 * mod_settings.SelectedReport and writes the matching text straight into the wizard's
 * report-description label, so mod_settings.c_frm_Wizard must be assigned before it runs.
 */
using Microsoft.VisualBasic.CompilerServices;

namespace ZenvoNix
{
    [StandardModule]
    internal sealed class Notes
    {
        public static string GetDescriptiveText(string shortname)
        {
            string result;
            // An unknown key skips both branches, so msg is still empty when the method returns
            // after the PE2.Assert call.
            string msg = "";
            string left = shortname;
            if (Operators.CompareString(left, "intropageDesc", false) == 0)
            {
                msg = Langs.GT("intropageDesc");
            }
            else if (Operators.CompareString(left, "ProgressReportDesc", false) == 0)
            {
                // The progress-report page gets a single space rather than text looked up through
                // Langs.GT.
                msg = " ";
            }
            else
            {
                PE2.Assert(false);
            }

            result = msg;
            return result;
        }

        public static void ShowReportDescription()
        {
            string str = "";
            // Reading SelectedReport passes its own PE2.Assert check first, so calling this while
            // the report type is still ByNone trips that assertion.
            switch (mod_settings.SelectedReport)
            {
                case mod_settings.ReportType.ByCostCenter:
                    str = Langs.GT("Dimension_Page_ReportType_ByCostCenter_Description");
                    break;
                case mod_settings.ReportType.ByProgressDuration:
                    str = Langs.GT("Dimension_Page_ReportType_ByProgressDuration_Description");
                    break;
                case mod_settings.ReportType.ByResource:
                    str = Langs.GT("Dimension_Page_ReportType_ByResource_Description");
                    break;
                case mod_settings.ReportType.ByOPCWeighting:
                    str = Langs.GT("Dimension_Page_ReportType_ByOPCWeighting_Description");
                    break;
                default:
                    PE2.Assert(false);
                    break;
            }

            // If no case matched, the label is set to an empty string.
            mod_settings.c_frm_Wizard.lbl_reportDesc.Text = str;
        }
    }
}
