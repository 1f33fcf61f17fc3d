/*
 * Exposes SiteProgress connection state, identity, project, licence, log and evidence-template
 * queries as static wrappers that mostly forward to a matching "2" method or to SecurityInfo or
 * Portal. Pointer-taking wrappers fill a buffer the caller supplies and then return that same
 * pointer, so the caller keeps ownership and can use the result inline. Boolean results are
 * marshalled as one-byte values. The class also maps project statuses to resource ids, tests
 * feature-flag bits and builds the header for a project document.
 */
using System;
using System.Net;
using System.Runtime.InteropServices;
using SiteProgress;
using SiteProgressSettings;
using SiteProgressSoap;

[StructLayout(LayoutKind.Sequential, Size = 1)]
internal partial class Module1
{
	/// <summary>
	/// The version is a fixed constant; no server is queried.
	/// </summary>
	internal static SiteProgressVersion CurrentVersion()
	{
		return SiteProgressVersion.Version_2_3;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsConnectedToSiteProgress()
	{
		// Connected compares the current connection state with CONNECTED_SITEPROGRESS, so every
		// other state reads as false.
		return Connected();
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsConnectedToSiteProgressStandAlone()
	{
		// The result is the federation flag from SecurityInfo (through IsFederated), not the
		// connection state.
		return IsFederated();
	}

	internal static SiteProgressConnectionState GetSiteProgressConnectionState()
	{
		return GetConnectionState();
	}

	internal unsafe static ATL.CString* GetUsers(ATL.CString* users)
	{
		// GetUsers2 fills the caller's buffer in place, and the returned pointer is the argument
		// itself, not a new allocation.
		GetUsers2(users);
		return users;
	}

	internal static int GetSiteProgressUserId()
	{
		return UserId();
	}

	internal static int GetSiteProgressCompanyId()
	{
		return CompanyId();
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsUserSiteProgressAdmin()
	{
		return IsAdmin();
	}

	internal unsafe static ProjectList* GetSiteProgressProjectList(ProjectList* projects, ProjectStatus status)
	{
		// This uses the same fill-and-return pattern, with the status passed through unchanged.
		GetSiteProgressProjectList2(projects, status);
		return projects;
	}

	internal unsafe static UserList* GetAssignedProjectsWithNoUser(UserList* projects, [MarshalAs(UnmanagedType.U1)] bool include_none)
	{
		GetAssignedProjectsWithNoUser2(projects, include_none);
		return projects;
	}

	internal unsafe static UserList* GetAssignedProjectsForUser(UserList* projects, int user_id)
	{
		GetAssignedProjectsForUser2(projects, user_id);
		return projects;
	}

	internal unsafe static User* GetAssignedUserForProject(User* _this, int user_id)
	{
		GetAssignedUserForProject2(_this, user_id);
		return _this;
	}

	internal unsafe static void FreeUsers(UserList* users)
	{
		// This hands the list to FreeUserList for release.
		FreeUserList(users);
	}

	internal static int GetSiteProgressServerBuild()
	{
		return GetServerBuild();
	}

	internal static int GetSiteProgressServerRevision()
	{
		return GetServerRevision();
	}

	internal unsafe static ATL.COleDateTime* LicenseGetExpiryDate(ATL.COleDateTime* date)
	{
		GetLicenceExpiryDate(date);
		return date;
	}

	internal unsafe static LicenceData* LicenseGetData(LicenceData* _this)
	{
		GetLicenceData(_this);
		return _this;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool GetASPEvidenceTemplate(ASPEvidenceTemplate* etemplate)
	{
		// The callee's bool is returned directly, and the template is filled through the pointer.
		return GetASPEvidenceTemplate2(etemplate);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool GetASPEvidenceTemplates(ASPEvidenceTemplate* etemplate)
	{
		return GetASPEvidenceTemplates2(etemplate);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool GetASPEvidenceItemsForTeamplate(ASPEvidenceItems* eitems)
	{
		return GetASPEvidenceItemsForTeamplate2(eitems);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool GetASPReportsForTemplate(ASPEvidenceItems* eitems)
	{
		return GetASPReportsForTemplate2(eitems);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool GetASPReportConfigForTemplate(ASPReportConfig* config)
	{
		return GetASPReportConfigForTemplate2(config);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool GetASPReportConfigs(ASPReportConfig* config)
	{
		return GetASPReportConfigs2(config);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsFeatureFlagEnabled(FeatureFlags flag)
	{
		int num;
		// The flag's bits are ANDed with the enabled-feature mask. For example, a mask of 6 with
		// flag 2 gives 2, so the result is true, while flag 8 gives 0, so it is false. A multi-bit
		// flag counts as enabled if any one of its bits is set.
		if ((GetEnabledFeatures() & (int)flag) == 0)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		// The round trip through a byte keeps the same true or false result.
		byte b = (byte)num;
		return (int)b != 0;
	}

	internal static void SetNewProjectStatus(int project_id, ProjectStatus new_status)
	{
		SetNewProjectStatus2(project_id, new_status);
	}

	internal static void SetProjectStatus(int project_id, ProjectStatus current_status, ProjectStatus new_status)
	{
		// Unlike SetNewProjectStatus, this passes both the current status and the new status.
		SetProjectStatus2(project_id, current_status, new_status);
	}

	internal static void SetProjectROPStatus(int project_id)
	{
		SetROPProjectStatus(project_id);
	}

	internal unsafe static LogEntryList* GetLogger(LogEntryList* _this)
	{
		GetLogger2(_this);
		return _this;
	}

	internal static HttpStatusCodeEnum HttpConvert(HttpStatusCode status_code)
	{
		// Convert.ToInt32 yields the numeric status, for example 404 for NotFound, which is then
		// cast. A code with no matching HttpStatusCodeEnum member still carries that number.
		return (HttpStatusCodeEnum)Convert.ToInt32(status_code);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool Connected()
	{
		return GetConnectionState() == SiteProgressConnectionState.CONNECTED_SITEPROGRESS;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsFederated()
	{
		return SecurityInfo.GetIsFederated();
	}

	internal static int UserId()
	{
		return SecurityInfo.GetSiteProgressUserID();
	}

	internal static int CompanyId()
	{
		return SecurityInfo.GetSiteProgressCompanyID();
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsAdmin()
	{
		return SecurityInfo.GetSiteProgressUserIsAdmin();
	}

	internal static int GetProjectStatusResourceId(ProjectStatus status)
	{
		// Any status not listed in the switch falls through and returns -1. OnHold, for example,
		// returns 42408.
		int id = -1;
		switch (status)
		{
		case ProjectStatus.None:
			id = 42438;
			break;
		case ProjectStatus.NotStarted:
			id = 42406;
			break;
		case ProjectStatus.InProgress:
			id = 42407;
			break;
		case ProjectStatus.OnHold:
			id = 42408;
			break;
		case ProjectStatus.Completed:
			id = 42409;
			break;
		case ProjectStatus.Cancelled:
			id = 42410;
			break;
		case ProjectStatus.Closed:
			id = 42411;
			break;
		}
		return id;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool PortalConnected()
	{
		// These wrappers read identity from Portal rather than from SecurityInfo.
		return Portal.Connected();
	}

	internal static int PortalUserId()
	{
		return Portal.UserID;
	}

	internal static int PortalCompanyId()
	{
		return Portal.CompanyID;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool PortalIsAdmin()
	{
		return Portal.IsAdmin;
	}

	internal static void SetProjectHeader(string project_guid, MirilioSiteProgress xml_project)
	{
		MirilioSiteProgressHeader header = new MirilioSiteProgressHeader();
		header.MirilioID = true;
		// The company id is written as a decimal string, so 1234 becomes "1234".
		header.CompanyID = Portal.CompanyID.ToString();
		header.ServerID = "http://admin-service.example/ASPAdminService.svc/ASPAdminService.svc";
		header.DivisionId = "";
		header.DeviceID = "";
		header.AllowedUse = MirilioSiteProgressHeaderAllowedUse.ALL;
		header.FileGUID = project_guid;
		header.Locale = "En-Gb";
		header.Aux1 = "TestAux1NotUsedYet";
		header.Aux2 = "TestAux1NotUsedYet";
		header.Aux3 = "TestAux1NotUsedYet";
		// The header is attached only after every field is set, and it replaces whatever header
		// xml_project had before.
		xml_project.Header = header;
	}
}
