/*
 * Exposes the report wizard to the host in two ways: as the COM-visible ILaunchPE2 entry point and
 * as an add-in. ApplicationStart keeps the host application and sets the thread culture. Execute
 * takes the active project and passes it to LaunchPE2. LaunchPE2 stores the project in PE2.m_Proj,
 * records the host's major version, clears log records and shows the wizard modally. Its finally
 * block saves settings and terminates PE2 on every outcome.
 */
using Microsoft.VisualBasic;
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic.CompilerServices;
using Teamplan;
using AddIn;

namespace ZenvoNix;

/// <summary>
/// Dual interface, so COM callers can bind either early or late.
/// </summary>
[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("7A9C1450-30EC-433F-A6A5-2E4E67168034")]
public interface ILaunchPE2
{
	string LaunchPE2(ref Project MirilioProject);
}

public partial class ReportWizard : ILaunchPE2, IGarbelioAPPAddIn
{
	private const string PE2VersionCaption = "EVA Reporter";
	private Teamplan.Application App;

	public ReportWizard()
	{
		this.App = null;
	}

	/// <summary>
	/// Returns "Project invalid" for null input, "OK" after the wizard closes, or the caught
	/// exception's message. The finally cleanup runs on all three paths.
	/// </summary>
	public string LaunchPE2(ref Project MirilioProject)
	{
		string suffix;
		try
		{
			if (MirilioProject == null)
			{
				suffix = "Project invalid";
			}
			else
			{
				PE2.m_Proj = MirilioProject;
				mod_settings.TeamplanVersion = (short)FindAPPVersion(PE2.m_Proj.Application);
				mod_settings.c_frm_Wizard = new frm_Wizard();
				PE2.ClearLogRecords();
				mod_settings.c_frm_Wizard.ShowDialog();
				suffix = "OK";
			}
		}
		catch (Exception ex)
		{
			ProjectData.SetProjectError(ex);
			suffix = ex.Message;
			ProjectData.ClearProjectError();
		}
		finally
		{
			mod_settings.SaveUserSettings();
			PE2.Terminate("Check on exit");
			mod_settings.c_frm_Wizard = null;
		}

		return suffix;
	}

	/// <summary>
	/// With both names fixed to "Default", the UI culture is set to match the current culture and
	/// the formatting culture is left unchanged.
	/// </summary>
	public void SetCulture()
	{
		string uiCulture = "Default";
		string culture = "Default";

		if (uiCulture.Equals("Default"))
		{
			Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
		}
		else
		{
			Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(uiCulture);
		}


			if (!culture.Equals("Default"))
			{

				Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture(culture);
			}
		}

		/// <summary>
		/// Takes the version text before the first dot, so "16.0.1" gives 16. A null application,
		/// unparsable text or a value that overflows a short falls back to 10.
		/// </summary>
		private int FindAPPVersion(Teamplan.Application APP)
		{
			int functionReturnValue;
			if (APP == null)
			{
			functionReturnValue = 10;
			}
		else
		{
			try
			{
				functionReturnValue = checked((short)Convert.ToInt32(APP.Version.Split('.')[0]));
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				functionReturnValue = 10;
				ProjectData.ClearProjectError();
			}
		}
			return functionReturnValue;
		}

	/// <summary>
	/// Warns and returns null when no application was stored by ApplicationStart or it has no
	/// active project.
	/// </summary>
	private Project GetProjecttoOpen()
	{
		if (App == null || App.ActiveProject == null)
		{
			Interaction.MsgBox(Langs.GT("NoProjectOpen"), MsgBoxStyle.Exclamation, PE2VersionCaption);
			return null;
		}
		return App.ActiveProject;
	}

	#region Add-in interface

	public void Load()
	{

	}

	public void ApplicationStart(object application)
	{
		this.App = (application as Teamplan.Application);
		this.SetCulture();
	}

	/// <summary>
	/// function_data is not used. The launch happens only when an active project exists.
	/// </summary>
	public void Execute(string function_data)
	{
		if (GetProjecttoOpen() != null)
		{
			Project project = App.ActiveProject;
			LaunchPE2(ref project);
		}
	}
	#endregion
}
