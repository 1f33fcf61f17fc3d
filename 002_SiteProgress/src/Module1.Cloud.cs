using System;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json;
using SiteProgressB2C;

/// <summary>
/// The workers of the B2C-era exports: JSON from the SiteProgress REST cloud (RestMethods), read
/// with the signed-in user's token into the SiteProgressB2C *Managed objects. The object that the
/// suite's struct holds on entry names the project (SPMProjectUID) or task asked about.
/// </summary>
internal partial class Module1
{
	private const string Caller = "SiteProgress";

	private static T GetFromCloud<T>(string route)
	{
		string json = RestMethods.GetDataFromRestServiceContentError(SecurityInfo.GetAccessToken(), SecurityInfo.GetCloudUrl(), route, Caller);
		return JsonConvert.DeserializeObject<T>(json);
	}

	/// <summary>
	/// Hands the object read to store; false when the cloud can't be reached or refuses the call.
	/// </summary>
	private static bool TryGetFromCloud<T>(string route, Action<object> store)
	{
		try
		{
			store(GetFromCloud<T>(route));
			return true;
		}
		catch (HttpRequestException)
		{
			return false;
		}
		catch (AggregateException)
		{
			return false;
		}
	}

	private static string CompanyRoute()
	{
		return "api/companies/" + SecurityInfo.GetSiteProgressCompanyGuid() + "/";
	}

	private static string ProjectRoute(Guid project_uid)
	{
		return CompanyRoute() + "projects/" + project_uid + "/";
	}

	internal static int GetServerBuild()
	{
		return GetFromCloud<int>("api/server/build");
	}

	internal static int GetServerRevision()
	{
		return GetFromCloud<int>("api/server/revision");
	}

	internal static int GetEnabledFeatures()
	{
		return GetFromCloud<int>(CompanyRoute() + "features");
	}

	/// <summary>
	/// The template entry of the task named by the first entry held on entry.
	/// </summary>
	internal unsafe static bool GetASPEvidenceTemplate2(ASPEvidenceTemplate* etemplate)
	{
		string task = ((EvidenceTemplateManaged)etemplate->Value).Entries[0].TaskName;
		return TryGetFromCloud<EvidenceTemplateManaged>(CompanyRoute() + "evidencetemplates/" + Uri.EscapeDataString(task), value => etemplate->Value = value);
	}

	internal unsafe static bool GetASPEvidenceTemplates2(ASPEvidenceTemplate* etemplate)
	{
		return TryGetFromCloud<EvidenceTemplateManaged>(CompanyRoute() + "evidencetemplates", value => etemplate->Value = value);
	}

	internal unsafe static bool GetASPEvidenceItemsForTeamplate2(ASPEvidenceItems* eitems)
	{
		return TryGetFromCloud<EvidenceItemsManaged>(ProjectRoute(((EvidenceItemsManaged)eitems->Value).SPMProjectUID) + "evidenceitems", value => eitems->Value = value);
	}

	/// <summary>
	/// Leaves the project's reports (a list of ReportInfoManaged) in place of the items.
	/// </summary>
	internal unsafe static bool GetASPReportsForTemplate2(ASPEvidenceItems* eitems)
	{
		return TryGetFromCloud<List<ReportInfoManaged>>(ProjectRoute(((EvidenceItemsManaged)eitems->Value).SPMProjectUID) + "reports", value => eitems->Value = value);
	}

	internal unsafe static bool GetASPReportConfigForTemplate2(ASPReportConfig* config)
	{
		return TryGetFromCloud<ReportConfigManaged>(ProjectRoute(((ReportConfigManaged)config->Value).SPMProjectUid) + "reportconfig", value => config->Value = value);
	}

	/// <summary>
	/// Every report configuration of the company, as a list of ReportConfigManaged.
	/// </summary>
	internal unsafe static bool GetASPReportConfigs2(ASPReportConfig* config)
	{
		return TryGetFromCloud<List<ReportConfigManaged>>(CompanyRoute() + "reportconfigs", value => config->Value = value);
	}
}
