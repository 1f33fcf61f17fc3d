using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;
using ASPEntModel.Pocos;
using SiteProgress;
using SiteProgressB2C;
using SiteProgressSoap;

/// <summary>
/// The workers behind the exports in Module1.cs. They fill the suite's structs with the
/// SiteProgressB2C *Managed objects built from what Portal returns.
/// </summary>
internal partial class Module1
{
	internal static SiteProgressConnectionState GetConnectionState()
	{
		if (!Portal.Connected())
		{
			return SiteProgressConnectionState.NOT_CONNECTED_SITEPROGRESS;
		}
		if (!Portal.Service.CompatibleVersion(CurrentVersion().ToString()))
		{
			return SiteProgressConnectionState.INCOMPATIBLE_VERSION_SITEPROGRESS;
		}
		return SiteProgressConnectionState.CONNECTED_SITEPROGRESS;
	}

	/// <summary>
	/// The user names, one a line.
	/// </summary>
	internal unsafe static void GetUsers2(ATL.CString* users)
	{
		users->Value = string.Join("\r\n", Portal.ListUsers().Select(u => u.Name));
	}

	internal static UserInfoManaged ToManaged(UserDTO user)
	{
		return new UserInfoManaged { Id = user.Id, CompanyId = user.CustomerSerial, Colour = user.Colour, Name = user.Name, Password = user.Password, Email = user.Email, IsAdmin = user.IsAdmin, IsPublisher = user.IsPublisher };
	}

	internal static ProjectManaged ToManaged(ProjectDTO project)
	{
		return new ProjectManaged { Id = project.Id, CreatedBy = project.CreatedBy, CreatedDate = project.CreatedDate, CustomerSerial = project.CustomerSerial, LastEdited = project.LastEdited, LockedToUser = project.LockedToUser, Name = project.Name, ProjectGuid = project.ProjectGuid, Status = (int)project.Status, SubmittedDate = project.SubmittedDate, UserID = project.UserID };
	}

	/// <summary>
	/// ProjectStatus.None lists the projects of every status.
	/// </summary>
	internal static List<ProjectManaged> ListProjects(ProjectStatus status)
	{
		return Portal.ListProjects((int)status).Select(ToManaged).ToList();
	}

	internal unsafe static void GetSiteProgressProjectList2(ProjectList* projects, ProjectStatus status)
	{
		projects->Value = ListProjects(status);
	}

	/// <summary>
	/// The projects that a user holds (UserID above 0); include_none adds those that no user holds.
	/// </summary>
	internal unsafe static void GetAssignedProjectsWithNoUser2(UserList* projects, bool include_none)
	{
		projects->Value = ListProjects(ProjectStatus.None).Where(p => include_none || p.UserID > 0).ToList();
	}

	internal unsafe static void GetAssignedProjectsForUser2(UserList* projects, int user_id)
	{
		projects->Value = ListProjects(ProjectStatus.None).Where(p => p.UserID == user_id).ToList();
	}

	/// <summary>
	/// Despite its name, user_id is the id of the project whose user is wanted; the struct is left
	/// empty when the project has no user.
	/// </summary>
	internal unsafe static void GetAssignedUserForProject2(User* _this, int user_id)
	{
		ProjectManaged project = ListProjects(ProjectStatus.None).FirstOrDefault(p => p.Id == user_id);
		UserDTO user = project == null ? null : Portal.ListUsers().FirstOrDefault(u => u.Id == project.UserID);
		if (user != null)
		{
			_this->Value = ToManaged(user);
		}
	}

	internal unsafe static void FreeUserList(UserList* users)
	{
		users->Free();
	}

	/// <summary>
	/// A date the service does not give is stored with the null status (2) of COleDateTime.
	/// </summary>
	internal unsafe static void GetLicenceExpiryDate(ATL.COleDateTime* date)
	{
		DateTime? expiry = Portal.GetExpiryDate();
		date->m_dt = expiry.HasValue ? expiry.Value.ToOADate() : 0;
		date->m_status = expiry.HasValue ? 0 : 2;
	}

	internal unsafe static void GetLicenceData(LicenceData* _this)
	{
		_this->Value = new LicenceDataManaged { SerialNumber = Portal.CompanyID, ActiveProjectCount = Portal.GetActiveProjectCount(), AvailableProjectCount = Portal.GetAvailableProjectCount(), ExpiryDate = Portal.GetExpiryDate() ?? DateTime.MinValue };
	}

	internal static void SetNewProjectStatus2(int project_id, ProjectStatus new_status)
	{
		Portal.OverrideProjectStatus(project_id, (int)new_status);
	}

	/// <summary>
	/// Changes the status only while the project still has current_status on the service.
	/// </summary>
	internal static void SetProjectStatus2(int project_id, ProjectStatus current_status, ProjectStatus new_status)
	{
		if (ListProjects(current_status).Any(p => p.Id == project_id))
		{
			Portal.OverrideProjectStatus(project_id, (int)new_status);
		}
	}

	/// <summary>
	/// After its returned progress is taken in, a project goes back to in progress.
	/// </summary>
	internal static void SetROPProjectStatus(int project_id)
	{
		Portal.OverrideProjectStatus(project_id, (int)ProjectStatus.InProgress);
	}

	/// <summary>
	/// Every entry of the server log, Verbose being the least severe level.
	/// </summary>
	internal unsafe static void GetLogger2(LogEntryList* _this)
	{
		_this->Value = Portal.RetrieveLogEntries((int)TraceEventType.Verbose).Select(e => new LogEntryManaged { DateStamp = e.DateStamp, Title = e.Title, Details = e.Details }).ToList();
	}

	/// <summary>
	/// The project exchange document as the element that Portal.UploadProject sends.
	/// </summary>
	internal static XmlElement ToXmlElement(MirilioSiteProgress xml_project)
	{
		XmlDocument doc = new XmlDocument();
		using (XmlWriter writer = doc.CreateNavigator().AppendChild())
		{
			new XmlSerializer(typeof(MirilioSiteProgress)).Serialize(writer, xml_project);
		}
		return doc.DocumentElement;
	}

	/// <summary>
	/// Reads the element that Portal.ImportSubmittedProject returns.
	/// </summary>
	internal static MirilioSiteProgress FromXmlElement(XmlElement element)
	{
		return (MirilioSiteProgress)new XmlSerializer(typeof(MirilioSiteProgress)).Deserialize(new XmlNodeReader(element));
	}

	internal unsafe static void FreeNative(sbyte* ptr)
	{
		Marshal.FreeHGlobal((IntPtr)ptr);
	}

	internal unsafe static void DeleteNativeHandle(ATL.NativeHandle* handle)
	{
		Marshal.FreeHGlobal((IntPtr)handle);
	}

	internal unsafe static void DeleteEvidenceItem(ASPEvidenceItem* item)
	{
		Marshal.FreeHGlobal((IntPtr)item);
	}

	internal unsafe static void DeleteProject(ASPProject* project)
	{
		Marshal.FreeHGlobal((IntPtr)project);
	}
}
