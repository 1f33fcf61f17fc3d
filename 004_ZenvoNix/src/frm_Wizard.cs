/*
 * Keeps the wizard's ASAP and ALAP baseline choices in step with the settings module and with the
 * two reporting options. When a baseline combo changes, its handler saves the selected baseline ID
 * through mod_settings and then calls FindAvaialbleReportingBaselines, which enables, disables and
 * checks the reporting options. The f_suppressEvents flag lets code refill the combos without
 * those handlers firing. Other members switch the codes tree between its enabled and disabled
 * look, and save the log list to a text file the user picks.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Diagnostics.Eventing.Reader;
using System.Drawing.Text;
using System.ComponentModel;
using System.Drawing;
using System.IO;

namespace ZenvoNix
{
	internal partial class frm_Wizard : Form
	{

		private PageNames f_CurPage;
		private bool f_OptionsDispalyed;

		/// <summary>
		/// The load and closing handlers are wired in code here, and both baseline summary lists
		/// start out empty.
		/// </summary>
		public frm_Wizard()
		{
			FormClosed += frm_Wizard_FormClosed;
			FormClosing += frm_Wizard_FormClosing;
			Load += frm_Wizard_Load;
			f_OptionsDispalyed = false;
			F_AllBaselineSummariesASAP = new List<clsBaselineSummaries>();
			F_AllBaselineSummariesALAP = new List<clsBaselineSummaries>();
			f_handledFlag = false;
			InitializeComponent();
		}

		/// <summary>
		/// While this is true, both baseline combo handlers do nothing, so refilling a combo from
		/// code neither writes settings nor changes the reporting options.
		/// </summary>
		private bool f_suppressEvents = false;
		private TreeView f_TRV;
		private TreeView f_TRVC;
		private TreeView f_TRVR;
		private bool F_SelectAll = false;

		// Variables to optimize the warning for numbers of activities.
		private long f_informUserThreshold_job;

		private long f_informUserCount_job = 0L;
		private long f_informUserThreshold_OA;
		private long f_informUserCount_OA = 0L;
		private List<clsBaselineSummaries> F_AllBaselineSummariesASAP;
		private List<clsBaselineSummaries> F_AllBaselineSummariesALAP;
		private bool f_handledFlag;

		private IContainer components;

		/// <summary>
		/// An option is disabled and unchecked when its combo shows the localized "None"; if the
		/// combo shows anything else, the option is enabled and checked when the saved setting
		/// names it. For example, with an ASAP baseline chosen and ALAP set to "None", ASAP is
		/// enabled, then ALAP is disabled and ASAP gets checked.
		/// </summary>
		private void FindAvaialbleReportingBaselines()
		{
			// If either of the baselines isn't defined then disable that reporting option. 
			if (Operators.CompareString(cbo_bslnASAP.Text, Langs.GT("None"), false) == 0)
			{
				opt_reportASAP.Enabled = false;
				opt_reportASAP.Checked = false;
				if (opt_ReportALAP.Enabled)
				{
					opt_ReportALAP.Checked = true;
				}
			}
			else
			{
				// supplied, then enable the reporting option.
				opt_reportASAP.Enabled = true;
				if (mod_settings.ReportingBaseline == mod_settings.ReportAgainst.asap)
				{
					opt_reportASAP.Checked = true;
				}
			}
			if (Operators.CompareString(cbo_bslnALAP.Text, Langs.GT("None"), false) == 0)
			{
				opt_ReportALAP.Enabled = false;
				opt_ReportALAP.Checked = false;
				if (opt_reportASAP.Enabled)
				{
					opt_reportASAP.Checked = true;
				}
			}
			else
			{
				// supplied, then enable the reporting option.
				opt_ReportALAP.Enabled = true;
				if (mod_settings.ReportingBaseline == mod_settings.ReportAgainst.alap)
				{
					opt_ReportALAP.Checked = true;
				}
			}
			if ((Operators.CompareString(cbo_bslnASAP.Text, Langs.GT("None"), false) == 0) && opt_reportASAP.Enabled)
			{
				opt_reportASAP.Checked = true;
				return;
			}
			else if ((Operators.CompareString(cbo_bslnALAP.Text, Langs.GT("None"), false) == 0) && opt_ReportALAP.Enabled)
			{
				opt_ReportALAP.Checked = true;
				return;
			}

			// Last catch: neither is defined as a saved reporting baseline, so select the first one that is enabled.
			if (mod_settings.ReportingBaseline == mod_settings.ReportAgainst.neither)
			{
				if (opt_reportASAP.Enabled)
				{
					opt_reportASAP.Checked = true;
				}
				else if (opt_ReportALAP.Enabled)
				{
					opt_ReportALAP.Checked = true;
				}
			}
		}

		private void cbo_bslnALAP_Change(object sender, EventArgs e)
		{
			if (!f_suppressEvents)
			{
				var c = (clsBaselineSummaries)cbo_bslnALAP.SelectedItem;
				// A null ALAP selection is ignored, so no setting is written and the reporting
				// options are left as they were.
				if (c is not null)
				{
					long id = c.BaselineID;
					mod_settings.setALAPBaseline(ref id);

					// Ensure the reporting dropdown retains logical consistency if one of the options is removed
					FindAvaialbleReportingBaselines();
				}
			}
		}

		private void cbo_bslnASAP_Change(object sender, EventArgs e)
		{
			if (!f_suppressEvents)
			{
				clsBaselineSummaries c = (clsBaselineSummaries)cbo_bslnASAP.SelectedItem;
				long id;
				// When nothing is selected, -9 is saved as the ASAP baseline ID.
				id = c is null ? -9L : c.BaselineID;
				mod_settings.setASAPBaseline(ref id);

				// Depending upon ALAP as float interpretation, either keep the ALAP selection or set it to none
				clsBaselineSummaries d = (clsBaselineSummaries)cbo_bslnALAP.SelectedItem;
				string selectedALAP = mod_settings.bsln_ALAP_name;
				if (d is not null)
				{
					selectedALAP = d.BaselineName;
					// With ALAP-as-float off, a "UseASAPWithFloat" entry is renamed "None" on the
					// summary object itself, and that name is reselected.
					if (!mod_settings.ALAPasFloat & Operators.CompareString(d.BaselineName, Langs.GT("UseASAPWithFloat"), false) == 0)
					{
						d.BaselineName = Langs.GT("None");
						selectedALAP = d.BaselineName;
					}
				}
				// The combo goes through a local so it can be passed by ref, and the reference
				// that comes back is stored again.
				ComboBox alapCombo = cbo_bslnALAP;
				PopulateCombowithAllBaselines(ref alapCombo, selectedALAP, ref F_AllBaselineSummariesALAP, true);
				cbo_bslnALAP = alapCombo;

				// when either of the baslines change, check that it means our options are sensible.
				FindAvaialbleReportingBaselines();
			}
		}

		private void chk_byCodelibrary_Click()
		{
			mod_settings.FilterByCodeLib = chk_byCodelibrary.Checked;
			TreeView codesTree = trvCodes;
			SetTreeviewEnabledState(mod_settings.FilterByCodeLib, ref codesTree);
			trvCodes = codesTree;
			// The navigation buttons for the current page are checked again, because the filter
			// flag has just changed.
			SetNavigationButtonEnabledStates(f_CurPage);
		}

		/// <summary>
		/// Only top-level nodes are recoloured, because the loop does not descend into child nodes.
		/// </summary>
		private void SetTreeviewEnabledState(bool state, ref TreeView trv)
		{
			trv.Enabled = state;
			foreach (TreeNode x in trv.Nodes)
				x.BackColor = (Color)Interaction.IIf(state, SystemColors.Window, SystemColors.ButtonFace);
			if (state)
			{
				trv.BackColor = SystemColors.Window;

			}
			else
			{
				trv.BackColor = SystemColors.ButtonFace;
			}
		}

		/// <summary>
		/// Returns true only after every log line is written. It returns false on cancel, and also
		/// when an exception occurs, because the exception is swallowed through ProjectData.
		/// </summary>
		private bool SaveLog()
		{
			bool SaveLogRet = default;
			StreamWriter outputFile = null;
			try
			{
				// The save dialog opens in the parent folder of the log file's path.
				CDSave.InitialDirectory = Directory.GetParent(PE2.GetLogFilePath()).FullName;
				CDSave.Title = Langs.GT("Savelogfile");
				CDSave.FileName = Langs.GT("DefaultLogFilename");
				CDSave.Filter = "Text (*.txt) | *.txt";
				CDSave.FilterIndex = 0;
				if (CDSave.ShowDialog() == DialogResult.Cancel)
				{
					SaveLogRet = false;
					return SaveLogRet;
				}

				outputFile = new StreamWriter(CDSave.FileName);
				outputFile.WriteLine(Langs.GT("DefaultLogFilename") + Conversions.ToString(DateAndTime.Now));
				outputFile.WriteLine("");
				int i;
				{
					// For an empty list the upper bound is -1, so no lines are written after the
					// header.
					var forLoopTo = checked(lst_log.Items.Count - 1);
					for (i = 0; i <= forLoopTo; i++)
						outputFile.WriteLine(lst_log.Items[i]);
				}

				SaveLogRet = true;
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
			finally
			{
				// The writer is flushed and closed whether or not writing succeeded.
				if (outputFile is not null)
				{
					outputFile.Flush();
					outputFile.Close();
				}
			}

			return SaveLogRet;
		}
	}
}
