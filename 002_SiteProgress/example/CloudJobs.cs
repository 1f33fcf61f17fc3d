using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net.Http;
using SiteProgress;
using SiteProgressB2C;

/// <summary>
/// The suite's cloud part: B2C sign-in, the SiteProgress REST workers, REST JSON and blob transfer.
/// </summary>
static unsafe class CloudJobs
{
    /// <summary>
    /// One fixed project is used for every project-scoped call, so all results below are about this
    /// project.
    /// </summary>
    static readonly Guid Project = new Guid("3f2504e0-4f89-11d3-9a0c-0305e82c3301");

    /// <summary>
    /// SiteProgressExample.exe cloud token [containerSasUrl]: signs in with the token (a missing or
    /// expired one goes to the B2C client sign-in), runs the REST jobs and, given a container SAS
    /// address, uploads and downloads a blob of each kind.
    /// </summary>
    public static void Run(string[] args)
    {
        // A key missing from appSettings gives null for that setting.
        var settings = new VisionBrokerLogin.B2cSettings
        {
            AppID = ConfigurationManager.AppSettings["AppID"], TenantID = ConfigurationManager.AppSettings["TenantID"],
            SignInPolicy = ConfigurationManager.AppSettings["SignInPolicy"], Redirect = ConfigurationManager.AppSettings["Redirect"],
            Scopes = ConfigurationManager.AppSettings["Scopes"], VisionApiEndpoint = ConfigurationManager.AppSettings["VisionApiEndpoint"]
        };
        try
        {
            // args[0] is "cloud", so the token is the second argument, and null when it is not
            // given.
            SecurityInfo.SignIn(settings, args.Length > 1 ? args[1] : null);
        }
        catch (LoginException e)
        {
            Console.WriteLine("Sign-in failed: " + e.Message);
            // Every later call needs the signed-in token, so the run stops here.
            return;
        }
        Console.WriteLine("Signed in: " + SecurityInfo.GetLoggedInUser() + ", company " + SecurityInfo.GetCompanyGuid()
            + ", SiteProgress company " + SecurityInfo.GetSiteProgressCompanyGuid() + ", federated " + Module1.IsConnectedToSiteProgressStandAlone());

        // This is set before the REST calls that follow.
        RestMethods.SetAcceptedLanguage("en-GB");
        Console.WriteLine("Server build " + Module1.GetSiteProgressServerBuild() + "." + Module1.GetSiteProgressServerRevision());
        Console.WriteLine("Evidence items " + Module1.IsFeatureFlagEnabled(FeatureFlags.EvidenceItems) + ", reports " + Module1.IsFeatureFlagEnabled(FeatureFlags.Reports));

        ASPEvidenceTemplate templates = default(ASPEvidenceTemplate);
        Module1.GetASPEvidenceTemplates(&templates);
        foreach (EvidenceTemplateEntryManaged entry in ((EvidenceTemplateManaged)templates.Value).Entries)
            foreach (EvidenceTemplateItemManaged item in entry.Items)
                Console.WriteLine("Template " + entry.TaskName + ": " + item.SortIndex + " " + item.ItemName);
        // The worker reads Entries[0].TaskName, so the entry naming the task must be there before
        // the call. The collection initializer adds to the Entries list that
        // EvidenceTemplateManaged creates itself.
        var foundations = new ASPEvidenceTemplate { Value = new EvidenceTemplateManaged { Entries = { new EvidenceTemplateEntryManaged { TaskName = "Foundations" } } } };
        if (Module1.GetASPEvidenceTemplate(&foundations))
            Console.WriteLine("Template of Foundations: " + ((EvidenceTemplateManaged)foundations.Value).Entries[0].Items.Count + " items");
        // SPMProjectUID names the project; on success the reply replaces Value.
        var items = new ASPEvidenceItems { Value = new EvidenceItemsManaged { SPMProjectUID = Project } };
        Module1.GetASPEvidenceItemsForTeamplate(&items);
        foreach (EvidenceItemTaskManaged task in ((EvidenceItemsManaged)items.Value).Tasks)
            foreach (SiteProgressEvidenceItemStore item in task.Items)
                Console.WriteLine("Evidence " + task.TaskName + ": " + item.ItemName + " photo " + item.PhotoBlobRef + " approved by " + item.PhotoApprovedBy);
        // Value is reset because the reports worker reads SPMProjectUID from it, and the reply
        // just stored may carry another project.
        items.Value = new EvidenceItemsManaged { SPMProjectUID = Project };
        Module1.GetASPReportsForTemplate(&items);
        // After the call Value holds a List<ReportInfoManaged>, no longer an EvidenceItemsManaged.
        foreach (ReportInfoManaged report in (List<ReportInfoManaged>)items.Value)
            Console.WriteLine("Report " + report.ParentTaskName + ": tasks " + string.Join(",", report.TaskUIDs));
        var config = new ASPReportConfig { Value = new ReportConfigManaged { SPMProjectUid = Project } };
        Module1.GetASPReportConfigForTemplate(&config);
        Console.WriteLine("Report config: " + ((ReportConfigManaged)config.Value).Title + " for " + ((ReportConfigManaged)config.Value).CompanyName);
        // This call uses only the company route, so the object left in config does not matter.
        // Afterwards Value is a list.
        Module1.GetASPReportConfigs(&config);
        Console.WriteLine("Report configs: " + ((List<ReportConfigManaged>)config.Value).Count);

        string token = SecurityInfo.GetAccessToken(), cloud = SecurityInfo.GetCloudUrl();
        RestMethods.PutDataToRestService(token, cloud, "api/notes/1", "{\"Note\":\"Scaffold up\"}", "example");
        Console.WriteLine("POST " + RestMethods.PostDataToRestService(token, cloud, "api/notes/2", "{\"Note\":\"Skip full\"}", "example"));
        Console.WriteLine("GET " + RestMethods.GetDataFromRestService(token, cloud, "api/notes/1", "example"));
        try
        {
            // This variant throws on an error reply; such an error reaches the catch below as
            // HttpRequestException.
            RestMethods.GetDataFromRestServiceContentError(token, cloud, "api/notes/3", "example");
        }
        catch (HttpRequestException e)
        {
            Console.WriteLine("GET api/notes/3 failed: " + e.Message);
        }

        // Blob transfer runs only when a third argument, the container SAS address, is given.
        if (args.Length > 2)
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "blob contents");
            foreach (RestMethods.AzureInteractionType type in Enum.GetValues(typeof(RestMethods.AzureInteractionType)))
            {
                // A new blob name for each kind keeps the kinds from writing over one another's
                // blob.
                Guid blob = Guid.NewGuid();
                RestMethods.UploadBlobToCloud(type, args[2], blob, file);
                Console.WriteLine("Blob " + type + " " + blob + ": " + RestMethods.DownloadBlobFromCloud(type, args[2], blob, file + ".down") + " bytes back");
            }
        }

        SecurityInfo.SignOut();
        // This is printed after sign-out to show what the getters give once signed out.
        Console.WriteLine("Signed out: user '" + SecurityInfo.GetLoggedInUser() + "', SiteProgress user " + Module1.GetSiteProgressUserId());
    }
}
