using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using SiteProgress;
using SiteProgressB2C;
using Xunit;

/// <summary>
/// The B2C-era SiteProgress exports against the cloud REST stand-in holding stubs/CloudRest/seed.json,
/// signed in with a token from the sign-in stand-in.
/// </summary>
public unsafe class CloudWorkerTests : IDisposable
{
    static readonly Guid Project = new Guid("3f2504e0-4f89-11d3-9a0c-0305e82c3301");
    readonly CloudRestStandIn _cloud;

    public CloudWorkerTests()
    {
        // Port 0 makes the OS pick a free port. The listener is stopped so the REST server can
        // bind that port.
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        string url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
        free.Stop();
        _cloud = new CloudRestStandIn(url);
        string root = AppContext.BaseDirectory;
        // Walks up from the output folder until stubs/CloudRest is found. If it never is,
        // GetDirectoryName ends at null and Path.Combine throws.
        while (!Directory.Exists(Path.Combine(root, "stubs", "CloudRest")))
            root = Path.GetDirectoryName(root);
        _cloud.Load(Path.Combine(root, "stubs", "CloudRest", "seed.json"));
        var settings = new VisionBrokerLogin.B2cSettings { AppID = "00000000-0000-0000-0000-00000000a11d", TenantID = "builder", SignInPolicy = "B2C_1_signin", Redirect = "login.builder.example", VisionApiEndpoint = url };
        // The token is valid for one hour. Its company guid claim is the one used in the features
        // path below.
        SecurityInfo.SignIn(settings, B2cSignInStandIn.IssueToken(DateTime.UtcNow.AddHours(1), "extension_SiteProgressCompanyGuid=7c9e6679-7425-40de-944b-e07fc1f90ae7"));
    }

    public void Dispose()
    {
        _cloud.Dispose();
    }

    [Fact]
    public void Evidence_templates_items_reports_and_report_configurations_come_from_the_cloud()
    {
        ASPEvidenceTemplate templates = default(ASPEvidenceTemplate);
        Assert.True(Module1.GetASPEvidenceTemplates(&templates));
        Assert.Equal(new[] { "Foundations", "Roof" }, ((EvidenceTemplateManaged)templates.Value).Entries.Select(e => e.TaskName));
        // The request names the task. The call replaces Value with that task's items.
        var template = new ASPEvidenceTemplate { Value = new EvidenceTemplateManaged { Entries = { new EvidenceTemplateEntryManaged { TaskName = "Foundations" } } } };
        Assert.True(Module1.GetASPEvidenceTemplate(&template));
        Assert.Equal(new[] { "Rebar before pour", "Pour certificate" }, ((EvidenceTemplateManaged)template.Value).Entries.Single().Items.Select(i => i.ItemName));

        var items = new ASPEvidenceItems { Value = new EvidenceItemsManaged { SPMProjectUID = Project } };
        Assert.True(Module1.GetASPEvidenceItemsForTeamplate(&items));
        Assert.Equal("Site Admin", ((EvidenceItemsManaged)items.Value).Tasks.Single().Items.Single().PhotoApprovedBy);
        // Value is reset because the previous call replaced it with its result.
        items.Value = new EvidenceItemsManaged { SPMProjectUID = Project };
        Assert.True(Module1.GetASPReportsForTemplate(&items));
        Assert.Equal(new[] { 1, 2 }, ((List<ReportInfoManaged>)items.Value).Single().TaskUIDs);

        var config = new ASPReportConfig { Value = new ReportConfigManaged { SPMProjectUid = Project } };
        Assert.True(Module1.GetASPReportConfigForTemplate(&config));
        Assert.Equal("Plot 1 progress", ((ReportConfigManaged)config.Value).Title);
        // The same struct is reused. On success Value becomes a list of configurations.
        Assert.True(Module1.GetASPReportConfigs(&config));
        Assert.Single((List<ReportConfigManaged>)config.Value);

        // A project the cloud does not know leaves the struct as it was and reports false.
        var unknown = new ReportConfigManaged { SPMProjectUid = Guid.NewGuid() };
        config.Value = unknown;
        Assert.False(Module1.GetASPReportConfigForTemplate(&config));
        Assert.Same(unknown, config.Value);
    }

    [Fact]
    public void A_feature_flag_is_on_when_any_of_its_bits_is_in_the_company_mask()
    {
        // The company mask holds the EvidenceItems bit but not Reports. Any one matching bit is
        // enough, so the combined flag is on.
        Assert.True(Module1.IsFeatureFlagEnabled(FeatureFlags.EvidenceItems));
        Assert.False(Module1.IsFeatureFlagEnabled(FeatureFlags.Reports));
        Assert.True(Module1.IsFeatureFlagEnabled(FeatureFlags.Reports | FeatureFlags.EvidenceItems));

        // Writing mask 2 turns Reports on and EvidenceItems off, as the asserts below show.
        RestMethods.PutDataToRestService(SecurityInfo.GetAccessToken(), SecurityInfo.GetCloudUrl(), "api/companies/7c9e6679-7425-40de-944b-e07fc1f90ae7/features", "2", "test");
        Assert.False(Module1.IsFeatureFlagEnabled(FeatureFlags.EvidenceItems));
        Assert.True(Module1.IsFeatureFlagEnabled(FeatureFlags.Reports));
    }
}
