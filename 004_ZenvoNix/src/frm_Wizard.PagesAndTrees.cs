/*
 * Drives a multi-page report wizard: a fixed page graph decides which page follows or precedes the
 * current one, and the choice depends on the selected report type. SetNextPage and SetPreviousPage
 * first check CanGoForwards or CanGoBack. They then call BeforeLeavingPage, which saves tree
 * selections into mod_settings and builds the PE2 filter arrays. Next, ShowPage switches the tab
 * control, restores the saved state into the page's controls and records f_CurPage. The code,
 * cost-centre and resource trees are built once from PE2.m_Proj, on first visit. The baseline
 * combos are rebuilt on every visit to the baseline page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace ZenvoNix
{
	internal partial class frm_Wizard : Form
	{
		/// <summary>
		/// Maps whichever scope radio button is checked to mod_settings.SelectedReportScope. If
		/// none is checked, it falls back to cView and asserts, so the setting is never left
		/// unassigned.
		/// </summary>
		private void scopeChanged()
		{
			bool isTrue = true;
			if (isTrue == opt_ScopeView.Checked)
			{
				mod_settings.SelectedReportScope = mod_settings.ReportScope.cView;
			}
			else if (isTrue == opt_ScopeBranch.Checked)
			{
				mod_settings.SelectedReportScope = mod_settings.ReportScope.cBranch;
			}
			else if (isTrue == opt_ScopeProject.Checked)
			{
				mod_settings.SelectedReportScope = mod_settings.ReportScope.cProject;
			}
			else if (isTrue == opt_ScopeAllprojects.Checked)
			{
				mod_settings.SelectedReportScope = mod_settings.ReportScope.cAllOpen;
			}
			else
			{
				mod_settings.SelectedReportScope = mod_settings.ReportScope.cView;
				PE2.Assert(false);
			}

			// Runs after the setting is written, so the description reflects the scope just
			// chosen.
			ShowScopeDescription();
		}

		private void optResSum_Click()
		{
			// Writes the sum/individual choice straight to settings, so it survives leaving and
			// re-entering the Resources page.
			mod_settings.resourcesAsSum = optResSum.Checked;
		}

		private void UserForm_Initialize()
		{
			// ShowPage(Intro) may jump straight to chooseReportType when the intro is hidden. The
			// button states are therefore computed from f_CurPage, which ShowPage set, rather than
			// from Intro.
			ShowPage(PageNames.Intro);
			SetNavigationButtonEnabledStates(f_CurPage);
		}

		private void UserForm_QueryClose(int Cancel, int CloseMode)
		{
			// Any close mode other than 1 shuts PE2 down.
			if (CloseMode != 1)
				PE2.Terminate("");
		}

		/// <summary>
		/// Gives the page reached by Back; it mirrors FindNextPage. For example, from baseline with
		/// a ByCostCenter report, Back leads to Costs, because that report reached baseline through
		/// Costs.
		/// </summary>
		private PageNames FindPreviousPage(PageNames pgeindx)
		{
			PageNames FindPreviousPage;

			switch (pgeindx)
			{
				case PageNames.Intro:
					{
						FindPreviousPage = PageNames.Intro;
						PE2.Assert(false);
						break;
					}

				// With the intro hidden this returns the current page. CanGoBack is false for
				// chooseReportType in that case, so the Back button is disabled and this value is
				// not used for navigation.
				case PageNames.chooseReportType:
					{
						if (!(mod_settings.HideIntroPage == true))
						{
							FindPreviousPage = PageNames.Intro;
						}
						else
						{
							FindPreviousPage = PageNames.chooseReportType;
						}

						break;
					}

				// Each report type returns to the page it came through: duration and weighting
				// reports skip straight from Codes to baseline, while cost and resource reports
				// pass through their own tree page.
				case PageNames.baseline:
					{
						switch (mod_settings.SelectedReport)
						{
							case mod_settings.ReportType.ByProgressDuration:
								{
									FindPreviousPage = PageNames.Codes;
									break;
								}

							case mod_settings.ReportType.ByCostCenter:
								{
									FindPreviousPage = PageNames.Costs;
									break;
								}

							case mod_settings.ReportType.ByResource:
								{
									FindPreviousPage = PageNames.Resources;
									break;
								}

							case mod_settings.ReportType.ByOPCWeighting:
								{
									FindPreviousPage = PageNames.Codes;
									break;
								}

							default:
								{
									PE2.Assert(false);
									FindPreviousPage = PageNames.Intro;
									break;
								}
						}

						break;
					}

				case PageNames.Codes:
					{
						FindPreviousPage = PageNames.chooseReportType;
						break;
					}

				case PageNames.Costs:
					{
						FindPreviousPage = PageNames.Codes;
						break;
					}

				case PageNames.Resources:
					{
						FindPreviousPage = PageNames.Codes;
						break;
					}

				case PageNames.Scope:
					{
						FindPreviousPage = PageNames.baseline;
						break;
					}

				case PageNames.Progress:
					{
						FindPreviousPage = PageNames.Scope;
						break;
					}

				default:
					{
						PE2.Assert(false);
						FindPreviousPage = PageNames.Intro;
						break;
					}
			}

			return FindPreviousPage;
		}

		/// <summary>
		/// Forward page graph: Intro, chooseReportType, Codes, then Costs or Resources or nothing
		/// depending on the report, then baseline, Scope and Progress. Unknown pages or report
		/// types assert and fall back to Progress.
		/// </summary>
		private PageNames FindNextPage(PageNames pgeindx)
		{
			PageNames FindNextPage;

			switch (pgeindx)
			{
				case PageNames.Intro:
					{
						FindNextPage = PageNames.chooseReportType;
						break;
					}

				case PageNames.chooseReportType:
					{
						FindNextPage = PageNames.Codes;
						break;
					}

				case PageNames.baseline:
					{
						FindNextPage = PageNames.Scope;
						break;
					}

				case PageNames.Codes:
					{
						switch (mod_settings.SelectedReport)
						{
							case mod_settings.ReportType.ByProgressDuration:
							case mod_settings.ReportType.ByOPCWeighting:
								{
									FindNextPage = PageNames.baseline;
									break;
								}

							case mod_settings.ReportType.ByCostCenter:
								{
									FindNextPage = PageNames.Costs;
									break;
								}

							case mod_settings.ReportType.ByResource:
								{
									FindNextPage = PageNames.Resources;
									break;
								}

							default:
								{
									PE2.Assert(false);
									FindNextPage = PageNames.Progress;
									break;
								}
						}

						break;
					}

				case PageNames.Costs:
					{
						FindNextPage = PageNames.baseline;
						break;
					}

				case PageNames.Resources:
					{
						FindNextPage = PageNames.baseline;
						break;
					}

				case PageNames.Scope:
					{
						FindNextPage = PageNames.Progress;
						break;
					}

				case PageNames.Progress:
					{
						// Progress is the last page; CanGoForwards returns false for it, so
						// reaching this branch is asserted against.
						FindNextPage = PageNames.Progress;
						PE2.Assert(false);
						FindNextPage = PageNames.Progress;
						break;
					}

				default:
					{
						PE2.Assert(false);
						FindNextPage = PageNames.Progress;
						break;
					}
			}

			return FindNextPage;
		}

		/// <summary>
		/// Shows one page and loads its controls from mod_settings. Every branch that succeeds sets
		/// f_CurPage, which the caption at the end and later navigation calls read. Tab indices:
		/// Intro 0, report type 1, scope 2, baseline 3, costs 4, codes 5, resources 6, progress 7.
		/// </summary>
		private void ShowPage(PageNames pgeindx)
		{
			switch (pgeindx)
			{
				case PageNames.Intro:
					{
						// When the intro is hidden, a request for Intro is redirected to the
						// report-type page, including on form start-up.
						if (!(mod_settings.HideIntroPage == true))
						{
							MPageCntrl.SelectedIndex = 0;
							f_CurPage = PageNames.Intro;
						}
						else
						{
							setDisplayedReportOption();
							MPageCntrl.SelectedIndex = 1;
							f_CurPage = PageNames.chooseReportType;
							Notes.ShowReportDescription();
						}

						break;
					}

				case PageNames.chooseReportType:
					{
						setDisplayedReportOption();
						MPageCntrl.SelectedIndex = 1;
						f_CurPage = PageNames.chooseReportType;
						Notes.ShowReportDescription();
						break;
					}

				case PageNames.Codes:
					{
						// The tree is built only on the first visit; f_TRVC is set by
						// PopulateCodetree. Later visits only restore the saved check marks.
						if (f_TRVC == null)
						{
							var argTRVtoPopulate = trvCodes;
							PopulateCodetree(ref argTRVtoPopulate);
							trvCodes = argTRVtoPopulate;
						}

						MPageCntrl.SelectedIndex = 5;
						chk_byCodelibrary.Checked = mod_settings.FilterByCodeLib;
						{
							var withBlock = trvCodes;
							mod_settings.RestoreSelectedCodes(ref withBlock);
							trvCodes = withBlock;
						}

						// The total subtracts one to leave out the "PRoot" root node. For example,
						// a root with 12 descendants, 3 of them checked, reads "3 of 12 selected".
						lbl_CodesSelectedCount.Text = Conversions.ToString(GetSelectedCount(trvCodes)) + Langs.GT("_of_") + Conversions.ToString(trvCodes.GetNodeCount(true) - 1) + Langs.GT("_selected");
						var argTRVtoEnable = trvCodes;
						// Filtering by code library governs whether the code tree is enabled, and
						// the checkbox above shows the same flag.
						SetTreeviewEnabledState(mod_settings.FilterByCodeLib, ref argTRVtoEnable);
						trvCodes = argTRVtoEnable;
						f_CurPage = PageNames.Codes;
						break;
					}

				case PageNames.Costs:
					{
						if (f_TRV == null)
						{
							var argTRVtoPopulate1 = trvCost;
							PopulateCosttree(ref argTRVtoPopulate1);
							trvCost = argTRVtoPopulate1;
						}

						MPageCntrl.SelectedIndex = 4;
						{
							var withBlock1 = trvCost;
							mod_settings.RestoreSelectedCosts(ref withBlock1);
							trvCost = withBlock1;
						}

						lbl_CostSelectedCount.Text = Conversions.ToString(GetSelectedCount(trvCost)) + Langs.GT("_of_") + Conversions.ToString(trvCost.GetNodeCount(true) - 1) + Langs.GT("_selected");
						// Filtering by code library forces summed costs: the individual option is
						// disabled and the sum option is checked, whatever CostsAsSum holds.
						OptCostIndividual.Enabled = !mod_settings.FilterByCodeLib;
						if (mod_settings.CostsAsSum || mod_settings.FilterByCodeLib)
						{
							OptCostSum.Checked = true;
						}
						else
						{
							OptCostIndividual.Checked = true;
						}

						if (mod_settings.IncludeResourceCosts)
						{
							chk_resourceCosts.Checked = true;
						}
						else
						{
							chk_resourceCosts.Checked = false;
						}

						f_CurPage = PageNames.Costs;
						break;
					}

				case PageNames.Resources:
					{
						if (f_TRVR == null)
						{
							PopulateResourcetree(trvResources);
						}

						MPageCntrl.SelectedIndex = 6;
						{
							var withBlock2 = trvResources;
							mod_settings.RestoreSelectedResources(ref withBlock2);
							trvResources = withBlock2;
						}

						lbl_ResourceSelectedCount.Text = Conversions.ToString(GetSelectedCount(trvResources)) + Langs.GT("_of_") + Conversions.ToString(trvResources.GetNodeCount(true) - 1) + Langs.GT("_selected");
						optResIndividual.Enabled = !mod_settings.FilterByCodeLib;
						// Same rule as on the Costs page. Here the forced sum is also written back
						// to resourcesAsSum, so the setting matches what is shown.
						if (mod_settings.resourcesAsSum || mod_settings.FilterByCodeLib)
						{
							optResSum.Checked = true;
							mod_settings.resourcesAsSum = true;
						}
						else
						{
							optResIndividual.Checked = true;
						}

						f_CurPage = PageNames.Resources;
						break;
					}

				case PageNames.Progress:
					{
						MPageCntrl.SelectedIndex = 7;
						f_CurPage = PageNames.Progress;
						// Each visit starts with an empty log and a prompt to run.
						lst_log.Items.Clear();
						resize_listview();
						PE2.LogMsg(Langs.GT("ClickToRun"), false);
						break;
					}

				case PageNames.baseline:
					{
						long noBaseline;
						// A stored baseline name that is not found in the open project is reset to
						// -9, the same ID given to the "None" entry that
						// PopulateCombowithAllBaselines adds to both combos.
						if (Conversions.ToBoolean(StoredBaselineisValidInCurrentProject(mod_settings.bsln_ASAP_name)) == false)
						{
							noBaseline = -9L;
							mod_settings.setASAPBaseline(ref noBaseline);
						}

						if (Conversions.ToBoolean(StoredBaselineisValidInCurrentProject(mod_settings.bsln_ALAP_name)) == false)
						{
							noBaseline = -9L;
							mod_settings.setALAPBaseline(ref noBaseline);
						}

						var argcbo1 = cbo_bslnASAP;
						PopulateCombowithAllBaselines(ref argcbo1, mod_settings.bsln_ASAP_name, ref F_AllBaselineSummariesASAP, false);
						cbo_bslnASAP = argcbo1;
						var argcbo11 = cbo_bslnALAP;
						PopulateCombowithAllBaselines(ref argcbo11, mod_settings.bsln_ALAP_name, ref F_AllBaselineSummariesALAP, true);
						cbo_bslnALAP = argcbo11;

						// A radio button for a baseline is chosen only if that baseline is the
						// reporting target and its combo does not show "None"; otherwise "no
						// baselines" is checked.
						if (true == ((mod_settings.ReportingBaseline == mod_settings.ReportAgainst.alap && Operators.CompareString(cbo_bslnALAP.Text, Langs.GT("None"), false) != 0)))
						{
							opt_ReportALAP.Checked = true;
						}
						else if ((mod_settings.ReportingBaseline == mod_settings.ReportAgainst.asap && Operators.CompareString(cbo_bslnASAP.Text, Langs.GT("None"), false) != 0) == true)
						{
							opt_reportASAP.Checked = true;
						}
						else
						{
							opt_noBaselines.Checked = true;
						}

						MPageCntrl.SelectedIndex = 3;
						f_CurPage = PageNames.baseline;
						break;
					}

				case PageNames.Scope:
					{
						MPageCntrl.SelectedIndex = 2;
						f_CurPage = PageNames.Scope;
						switch (mod_settings.SelectedReportScope)
						{
							case mod_settings.ReportScope.cNotSet:
							case mod_settings.ReportScope.cView:
								{
									opt_ScopeView.Checked = true;
									break;
								}
							case mod_settings.ReportScope.cBranch:
								{
									opt_ScopeBranch.Checked = true;
									break;
								}
							case mod_settings.ReportScope.cProject:
								{
									opt_ScopeProject.Checked = true;
									break;
								}
							case mod_settings.ReportScope.cAllOpen:
								{
									opt_ScopeAllprojects.Checked = true;
									break;
								}

							default:
								{
									PE2.Assert(false);
									break;
								}
						}

						ShowScopeDescription();
						break;
					}

				default:
					{
						PE2.Assert(false);
						break;
					}
			}

			// The caption is taken from f_CurPage rather than pgeindx, because the Intro branch
			// may have redirected to another page.
			Text = GetPageCaptions(f_CurPage);
		}

		private void SetNextPage()
		{
			PageNames pgeNext;

			if (CanGoForwards(f_CurPage))
			{
				// Saving runs before the next page is shown. Pages that share settings therefore
				// see the selections and filter lists just edited.
				BeforeLeavingPage(f_CurPage);
				pgeNext = FindNextPage(f_CurPage);
				ShowPage(pgeNext);
				SetNavigationButtonEnabledStates(pgeNext);
			}
		}

		private void SetPreviousPage()
		{
			PageNames pgeNext;

			if (CanGoBack(f_CurPage))
			{
				BeforeLeavingPage(f_CurPage);
				pgeNext = FindPreviousPage(f_CurPage);
				ShowPage(pgeNext);
				SetNavigationButtonEnabledStates(pgeNext);
			}
		}

		private void SetNavigationButtonEnabledStates(PageNames pge)
		{
			cmd_Back.Enabled = CanGoBack(pge);
			cmd_Next.Enabled = CanGoForwards(pge);
			// Finish is enabled only on the Progress page.
			if (pge == PageNames.Progress)
			{
				cmd_Finnish.Enabled = true;
			}
			else
			{
				cmd_Finnish.Enabled = false;
			}
		}

		/// <summary>
		/// Tree pages require at least one checked node before Next is allowed. The Codes page also
		/// passes when code-library filtering is off, since its tree is not used as a filter then.
		/// </summary>
		private bool CanGoForwards(PageNames pgeindx)
		{
			bool Ret = false;

			switch (pgeindx)
			{
				case PageNames.Intro:
					{
						Ret = true;
						break;
					}

				case PageNames.chooseReportType:
					{
						Ret = true;
						break;
					}

				case PageNames.Costs:
					{
						if (GetSelectedCount(trvCost) > 0)
						{
							Ret = true;
						}

						break;
					}

				case PageNames.baseline:
					{
						Ret = true;
						break;
					}

				case PageNames.Codes:
					{
						if (GetSelectedCount(trvCodes) > 0 || mod_settings.FilterByCodeLib == false)
						{
							Ret = true;
						}

						break;
					}

				case PageNames.Resources:
					{
						if (GetSelectedCount(trvResources) > 0)
						{
							Ret = true;
						}

						break;
					}

				case PageNames.Scope:
					{
						Ret = true;
						break;
					}

				case PageNames.Progress:
					{
						Ret = false;
						break;
					}

				default:
					{
						Ret = false;
						break;
					}
			}

			return Ret;
		}

		private bool CanGoBack(PageNames pgeindx)
		{
			switch (pgeindx)
			{
				case PageNames.Intro:
					{
						return false;
					}

				case PageNames.chooseReportType:
					{
						// Back from the report-type page is allowed only when the intro page can
						// be shown.
						return !(mod_settings.HideIntroPage == true);
					}

				case PageNames.Costs:
					{
						return true;
					}

				case PageNames.baseline:
					{
						return true;
					}

				case PageNames.Codes:
					{
						return true;
					}

				case PageNames.Resources:
					{
						return true;
					}

				case PageNames.Scope:
					{
						return true;
					}

				case PageNames.Progress:
					{
						return true;
					}

				default:
					{
						break;
					}
			}

			return false;
		}

		/// <summary>
		/// Only the three tree pages have state to save. Each one writes its check marks to
		/// mod_settings and rebuilds the matching PE2 filter array from the checked nodes.
		/// </summary>
		private void BeforeLeavingPage(PageNames pgeindx)
		{
			switch (pgeindx)
			{
				case PageNames.Costs:
					{
						var argTRVtoUse = trvCost;
						mod_settings.SaveSelectedCosts(ref argTRVtoUse);
						trvCost = argTRVtoUse;
						SetFilterList(trvCost, ref PE2.m_FilterList_Cost);
						break;
					}

				case PageNames.Codes:
					{
						var argTRVtoUse1 = trvCodes;
						mod_settings.SaveSelectedCodes(ref argTRVtoUse1);
						trvCodes = argTRVtoUse1;
						if (mod_settings.FilterByCodeLib)
						{
							SetFilterList(trvCodes, ref PE2.m_FilterList_Code);
						}
						else
						{
							// With filtering off, the code filter is cleared, so selections left
							// checked in a disabled tree do not restrict the report.
							ClearFilterList(ref PE2.m_FilterList_Code);
						}

						break;
					}

				case PageNames.Resources:
					{
						var argTRVtoUse2 = trvResources;
						mod_settings.SaveSelectedResources(ref argTRVtoUse2);
						trvResources = argTRVtoUse2;
						SetFilterList(trvResources, ref PE2.m_FilterList_Res);
						break;
					}

				case PageNames.Intro:
					{
						break;
					}

				case PageNames.chooseReportType:
					{
						break;
					}

				case PageNames.Scope:
					{
						break;
					}

				case PageNames.baseline:
					{
						break;
					}

				case PageNames.Progress:
					{
						break;
					}

				default:
					{
						break;
					}
			}
		}

		/// <summary>
		/// Checks the radio button for the saved report type, but only if that button is enabled.
		/// Otherwise it falls back to the duration report and updates the setting and description
		/// to match.
		/// </summary>
		private void setDisplayedReportOption()
		{
			var ReportToShow = mod_settings.SelectedReport;

			// Set while radio buttons are checked from code, so change handlers that read this
			// flag can tell the change did not come from the user.
			f_suppressEvents = true;
			bool isTrue = true;
			if (isTrue == ((ReportToShow == mod_settings.ReportType.ByResource) && opt_report_Resource.Enabled))
			{
				opt_report_Resource.Checked = true;
			}
			else if (isTrue == ((ReportToShow == mod_settings.ReportType.ByCostCenter) && opt_report_Cost.Enabled))
			{
				opt_report_Cost.Checked = true;
			}
			else if (isTrue == ((ReportToShow == mod_settings.ReportType.ByProgressDuration) && opt_report_Duration.Enabled))
			{
				opt_report_Duration.Checked = true;
			}
			else if (isTrue == ((ReportToShow == mod_settings.ReportType.ByOPCWeighting) && Opt_weighted.Enabled))
			{
				Opt_weighted.Checked = true;
			}
			else
			{
				opt_report_Duration.Checked = true;
				mod_settings.SelectedReport = mod_settings.ReportType.ByProgressDuration;
				Notes.ShowReportDescription();
			}

			f_suppressEvents = false;
		}

		/// <summary>
		/// Returns a boxed bool; callers convert it with Conversions.ToBoolean. The
		/// "UseASAPWithFloat" pseudo entry counts as valid even though no baseline in the project
		/// has that name.
		/// </summary>
		private object StoredBaselineisValidInCurrentProject(string Name)
		{
			foreach (Teamplan.BaselineSummary BLs in PE2.m_Proj.BaselineSummaries)
			{
				if (Operators.CompareString(BLs.Name, Name, false) == 0)
					return true;
			}

			if (Operators.CompareString(Name, Langs.GT("UseASAPWithFloat"), false) == 0)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Rebuilds DataColl and binds it to cbo1. DataColl starts with a "None" entry (ID -9), may
		/// hold a "UseASAPWithFloat" entry (ID -111), and then one entry per project baseline. The
		/// list is sorted and the previously chosen name is reselected.
		/// </summary>
		private void PopulateCombowithAllBaselines(ref ComboBox cbo1, string PreviousSelectedBaselineName, ref List<clsBaselineSummaries> DataColl, bool isALAP)
		{
			// The caller's suppress flag is saved and put back after each guarded step, so a
			// caller that had already suppressed events keeps that state.
			bool SuppresEvents = f_suppressEvents;

			// disable some events
			f_suppressEvents = true;
			DataColl.Clear();
			cbo1.DataSource = null;
			f_suppressEvents = SuppresEvents;
			// The two pseudo entries get a fixed 1/1/1900 creation date and an empty path, because
			// they stand for no stored baseline.
			var nullDate = Conversions.ToDate("1/1/1900");
			clsBaselineSummaries defBS = new clsBaselineSummaries();
			defBS.BaselineName = Langs.GT("None");
			defBS.BaselineID = -9;
			defBS.CreationDate = nullDate;
			defBS.Pathname = "";
			DataColl.Add(defBS);
			clsBaselineSummaries bsUseASAPWithFloat;
			// The float option is offered only in the ALAP combo, only for reports other than OPC
			// weighting, and only once an ASAP baseline with a positive ID is set.
			if (true == (isALAP && !(mod_settings.SelectedReport == mod_settings.ReportType.ByOPCWeighting) && Conversions.ToDouble(mod_settings.bsln_ASAP_ID) > 0))
			{
				bsUseASAPWithFloat = new clsBaselineSummaries();
				bsUseASAPWithFloat.BaselineName = Langs.GT("UseASAPWithFloat");
				bsUseASAPWithFloat.BaselineID = -111;
				bsUseASAPWithFloat.CreationDate = nullDate;
				bsUseASAPWithFloat.Pathname = "";
				DataColl.Add(bsUseASAPWithFloat);
			}

			foreach (Teamplan.BaselineSummary BLs in PE2.m_Proj.BaselineSummaries)
			{
				clsBaselineSummaries newBS = new clsBaselineSummaries();
				newBS.BaselineName = BLs.Name;
				// The checked cast throws OverflowException for a baseline ID outside the Int16
				// range.
				newBS.BaselineID = checked((short)BLs.BaselineId);
				newBS.CreationDate = BLs.CreationDate;
				newBS.Pathname = BLs.Pathname;
				DataColl.Add(newBS);
			}

			DataColl.Sort();
			f_suppressEvents = true;
			cbo1.DataSource = DataColl;
			cbo1.DisplayMember = "BaselineName";
			cbo1.ValueMember = "BaselineID";
			f_suppressEvents = SuppresEvents;
			// When ALAP-as-float is on, the float pseudo entry is preselected in the ALAP combo
			// instead of the stored ALAP name.
			if (mod_settings.ALAPasFloat && isALAP)
			{
				PreviousSelectedBaselineName = Langs.GT("UseASAPWithFloat");
			}

			// Each item's string form is compared to the wanted name, and the loop stops at the
			// first match. If nothing matches, the selection set by data binding is left
			// unchanged.
			var loopTo = cbo1.Items.Count - 1;
			for (int Indx = 0; Indx <= loopTo; Indx++)
			{
				if (Operators.CompareString(cbo1.Items[Indx].ToString(), PreviousSelectedBaselineName, false) == 0)
				{
					cbo1.SelectedIndex = Indx;
					UpateWithoutDefaultSelection((clsBaselineSummaries)cbo_bslnALAP.SelectedItem);
					return;
				}
			}
		}

		private void UpateWithoutDefaultSelection(clsBaselineSummaries CBS)
		{
			if (CBS != null)
			{
				long baselineId = CBS.BaselineID;
				mod_settings.setALAPBaseline(ref baselineId);
			}
		}

		/// <summary>
		/// Builds the cost-centre tree under a single "PRoot" node. Each node key is "P" followed
		/// by the cost-centre ID, and nesting follows SubCostCentres. The count label is reset to
		/// zero because no restore has run yet.
		/// </summary>
		private void PopulateCosttree(ref TreeView TRVtoPopulate)
		{
			mod_settings.c_frm_Wizard.Cursor = Cursors.WaitCursor;
			f_TRV = TRVtoPopulate;
			f_TRV.Nodes.Clear();
			f_TRV.ImageList = imgList1;
			var Root = f_TRV.Nodes.Add("PRoot", Langs.GT("AllCostCntrs"), "rootobj", "rootobj");
			ReadCostCenters(PE2.m_Proj.CostCentres, ref Root);
			f_TRV.Sort();
			Root.Expand();
			lbl_CostSelectedCount.Text = "0" + Langs.GT("_of_") + Conversions.ToString(f_TRV.GetNodeCount(true) - 1);
			mod_settings.c_frm_Wizard.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Depth-first recursion: each centre is added, then its sub-centres are added beneath it.
		/// </summary>
		private void ReadCostCenters(Teamplan.CostCentres ParentCs, ref TreeNode ParntNode)
		{
			TreeNode TR;
			foreach (Teamplan.CostCentre CC in ParentCs)
			{
				TR = ParntNode.Nodes.Add("P" + Conversions.ToString(CC.ID), CC.Name, "CostCent", "CostCent");
				if (CC.SubCostCentres.Count > 0)
				{
					ReadCostCenters(CC.SubCostCentres, ref TR);
				}
			}
		}

		/// <summary>
		/// Builds one root, then one folder node per code library, then that library's entries
		/// recursively. Layout is suspended during the bulk insert and resumed after sorting.
		/// </summary>
		private void PopulateCodetree(ref TreeView TRVtoPopulate)
		{
			Teamplan.CodeLibrary CL0;
			TreeNode TR, TREnt;
			Teamplan.CodeLibraryEntrys EnTrys;

			mod_settings.c_frm_Wizard.Cursor = Cursors.WaitCursor;
			f_TRVC = TRVtoPopulate;
			f_TRVC.SuspendLayout();
			f_TRVC.Nodes.Clear();
			f_TRVC.ImageList = imgList1;
			TR = f_TRVC.Nodes.Add("PRoot", Langs.GT("ALLCLs"), "rootobj", "rootobj");
			// ALL Codes root
			foreach (Teamplan.CodeLibrary CL0_loopVariable in PE2.m_Proj.AllCodeLibrarys)
			{
				CL0 = CL0_loopVariable;
				TREnt = TR.Nodes.Add("P" + Conversions.ToString(CL0.ID), CL0.Name, "codelibFolder", "codelibFolder");
				{
					var withBlock = CL0;
					EnTrys = withBlock.Entries;
					ReadCodeLibs(ref EnTrys, ref TREnt);
				}
			}

			TRVtoPopulate.Sort();
			TRVtoPopulate.Nodes[0].Expand();
			f_TRVC.ResumeLayout();
			lbl_CodesSelectedCount.Text = "0" + Langs.GT("_of_") + Conversions.ToString(trvCodes.GetNodeCount(true) - 1);
			mod_settings.c_frm_Wizard.Cursor = Cursors.Default;
		}

		private void ReadCodeLibs(ref Teamplan.CodeLibraryEntrys ParentCl, ref TreeNode ParentNode)
		{
			TreeNode TRent;
			foreach (Teamplan.CodeLibraryEntry CLent in ParentCl)
			{
				// Folder entries and leaf entries get different icons; both use keys of the form
				// "P" plus the entry ID.
				if (CLent.GetObjectAsFolder())
				{
					TRent = ParentNode.Nodes.Add("P" + Conversions.ToString(CLent.ID), CLent.Name, "codelibFolder", "codelibFolder");
				}
				else
				{
					TRent = ParentNode.Nodes.Add("P" + Conversions.ToString(CLent.ID), CLent.Name, "CodlibEnt", "CodlibEnt");
				}

				if (CLent.SubEntries.Count > 0)
				{
					Teamplan.CodeLibraryEntrys argParentCl = CLent.SubEntries;
					// dig for Child Entries
					ReadCodeLibs(ref argParentCl, ref TRent);
				}
			}
		}

		/// <summary>
		/// Builds the permanent-resource tree under a "PRoot" node, recursing through each
		/// resource's SubResources. Node keys are "P" plus the skill ID, not the resource ID.
		/// </summary>
		public void PopulateResourcetree(TreeView TRVtoPopulate)
		{
			mod_settings.c_frm_Wizard.Cursor = Cursors.WaitCursor;
			f_TRVR = TRVtoPopulate;
			f_TRVR.SuspendLayout();
			f_TRVR.ImageList = imgList1;
			TreeNode Root = f_TRVR.Nodes.Add("PRoot", Langs.GT("ALLPermRes"), "rootobj", "rootobj");
			// Default root
			readPermanentResources(PE2.m_Proj.PermResourceSkills, "", ref Root);
			TRVtoPopulate.Sort();
			TRVtoPopulate.Nodes[0].Expand();
			f_TRVR.ResumeLayout();
			mod_settings.c_frm_Wizard.Cursor = Cursors.Default;
		}

		private void readPermanentResources(Teamplan.PermResourceSkills PRSkills, string reference, ref TreeNode PrntNode)
		{
			int Index;

			{
				var withBlock = PRSkills;
				var loopTo = withBlock.Count - 1;
				// Enumerates the collection by index through ElementAtOrDefault on the untyped
				// sequence.
				for (Index = 0; Index <= loopTo; Index++)
					readPermanentResource((Teamplan.PermResourceSkill)((IEnumerable)withBlock).Cast<object>().ElementAtOrDefault(Index), reference, ref PrntNode);
			}
		}

		private void readPermanentResource(Teamplan.PermResourceSkill prskill, string reference, ref TreeNode PrntNode)
		{
			Teamplan.PermanentResource prs = prskill.Player;
			string PRTreeKey = "P" + Conversions.ToString(prskill.ID);
			TreeNode Node;
			if (Strings.Len(reference) == 0)
			{
				Node = PrntNode.Nodes.Add(PRTreeKey, prs.Name, "PermRes", "PermRes");
			}
			else if (prs.SubResources.Count > 0)
			{
				// subResources
				Node = PrntNode.Nodes.Add(PRTreeKey, prs.Name, "PermRes", "PermRes");
			}
			else
			{
				Node = PrntNode.Nodes.Add(PRTreeKey, prs.Name, "PermRes", "PermRes");
			}

			if (prs.SubResources.Count > 0)
			{
				// The parent's key is passed as the reference, so every nested call receives a
				// non-empty reference.
				readPermanentResources(prs.SubResources, PRTreeKey, ref Node); // Dig stright-away
			}

			Node = null;
			prs = null;
		}

		/// <summary>
		/// Copies a node's checked state to all its descendants, depth-first, walking siblings
		/// through NextNode. A leaf node is left unchanged.
		/// </summary>
		private void SetChildrensValue(TreeNode node)
		{
			if (node.Nodes.Count != 0)
			{
				TreeNode tr;
				bool u = node.Checked;
				tr = node.FirstNode;
				do
				{
					tr.Checked = u;
					if (tr.Nodes.Count > 0)
					{
						SetChildrensValue(tr);
					}

					tr = tr.NextNode;
				}
				while (tr != null);
			}
		}

		/// <summary>
		/// Counts checked nodes below the first top-level node, not counting that node itself. The
		/// count is held in a short and incremented under checked arithmetic, so more than 32,767
		/// checked nodes would throw.
		/// </summary>
		private int GetSelectedCount(TreeView trv)
		{
			int GetSelectedCount;
			short count = 0;
			TreeNode pnode = trv.Nodes[0];

			countSelectedSubTreeNodes(ref pnode, ref count);
			if (count < trv.Nodes.Count - 1)
				trv.Nodes["PRoot"].Checked = false;
			GetSelectedCount = count;
			return GetSelectedCount;
		}

		private void countSelectedSubTreeNodes(ref TreeNode Pnode, ref short count)
		{
			// Properties are read through late binding on each node. Children are counted whether
			// or not their parent is checked.
			foreach (object node in Pnode.Nodes)
			{
				if (Conversions.ToBoolean(NewLateBinding.LateGet(node, null, "Checked", new object[] { }, null, null, null)))
					count = checked((short)(count + 1));
				{
					var withBlock = NewLateBinding.LateGet(node, null, "Nodes", new object[] { }, null, null, null);
					if (Conversions.ToDouble(NewLateBinding.LateGet(withBlock, null, "Count", new object[] { }, null, null, null)) > 0.0)
					{
						TreeNode argPnode = (TreeNode)node;
						countSelectedSubTreeNodes(ref argPnode, ref count); // dig for childNodes
					}
				}
			}
		}

		/// <summary>
		/// Replaces lst with the IDs taken from the checked nodes of trv, followed by PE2.TERMINUS.
		/// For example, in a 10-node tree the array starts at length 11. If 3 nodes are checked,
		/// TERMINUS goes to index 3 and the array is trimmed to 4.
		/// </summary>
		private void SetFilterList(TreeView trv, ref long[] lst)
		{
			int CheckCount;

			lst = new long[trv.GetNodeCount(true) + 1]; // some more since trv.NodeCount might register an extra chekbox eg. 0

			CheckCount = 0;
			TreeNodeCollection TRC = trv.Nodes;
			SetFilterList_DrillDown(ref TRC, ref lst, ref CheckCount); // recursivly add checked items to list

			// With nothing checked, the list becomes just NOFILTER and TERMINUS, a length of 2. A
			// filter list is therefore never empty.
			if (CheckCount == 0)
			{
				lst[0] = PE2.NOFILTER;
				CheckCount = 1;
			}

			lst[CheckCount] = PE2.TERMINUS;
			// Trims the array to the used entries plus the terminator.
			lst = (long[])Utils.CopyArray(lst, new long[CheckCount + 1]);
		}
	}
}
