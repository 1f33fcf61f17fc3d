using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using ASPEntModel.Pocos;
using SiteProgress;
using SiteProgressB2C;
using SiteProgressSoap;
using Xunit;

/// <summary>
/// The SiteProgress SOAP jobs through Portal and the Module1 exports, against the stand-in service
/// hosted at the address of the endpoint in App.config.
/// </summary>
public unsafe class PortalJobTests : IDisposable
{
    readonly ASPAdminServiceStandIn _service = new ASPAdminServiceStandIn();
    readonly ServiceHost _host;

    public PortalJobTests()
    {
        // Reads the address from the configured endpoint so the host listens exactly where the
        // client connects.
        Uri address = new ASPAdminServiceClient(Portal.EndpointConfigurationName).Endpoint.Address.Uri;
        _host = ASPAdminServiceStandIn.Host(_service, address.AbsoluteUri);
        // Every test starts signed in as the admin.
        SignIn("admin-pass");
    }

    public void Dispose()
    {
        // Abort, not Close. Unlike Close, Abort does not throw on a channel left faulted, as the
        // fault test can leave it.
        Portal.Service.Abort();
        _host.Close();
    }

    static void SignIn(string password)
    {
        Portal.Username = "admin@builder.example";
        Portal.Password = password;
        // With a wrong password ReConnect does not throw. It leaves the portal not connected and
        // the user id -1.
        Portal.ReConnect();
    }

    static List<ProjectManaged> Projects(ProjectStatus status)
    {
        ProjectList projects = default(ProjectList);
        return (List<ProjectManaged>)Module1.GetSiteProgressProjectList(&projects, status)->Value;
    }

    [Fact]
    public void Connect_signs_in_and_a_wrong_password_leaves_it_not_connected()
    {
        Assert.Equal(SiteProgressConnectionState.CONNECTED_SITEPROGRESS, Module1.GetSiteProgressConnectionState());
        Assert.Equal(1, Module1.PortalUserId());
        Assert.Equal(5001, Module1.PortalCompanyId());
        Assert.True(Module1.PortalIsAdmin());

        SignIn("wrong");
        Assert.False(Module1.PortalConnected());
        Assert.Equal(SiteProgressConnectionState.NOT_CONNECTED_SITEPROGRESS, Module1.GetSiteProgressConnectionState());
        Assert.Equal(-1, Module1.PortalUserId());
    }

    [Fact]
    public void Users_are_added_modified_deleted_and_assigned()
    {
        var user = new UserDTO { Name = "New Foreman", Email = "new@builder.example" };
        user.Id = Portal.AddUser(user);
        user.Name = "Night Foreman";
        Portal.ModifyUser(user);
        ATL.CString users = default(ATL.CString);
        // Users come back as one CRLF-separated string in service order.
        Assert.Equal("Site Admin\r\nForeman One\r\nNight Foreman", Module1.GetUsers(&users)->Value);

        Module1.SetNewProjectStatus(12, ProjectStatus.NotStarted);
        // Assigns the user directly in the service data, not through the portal.
        _service.Projects.Single(p => p.Id == 12).UserID = user.Id;
        UserList assigned = default(UserList);
        Assert.Equal(new[] { 12 }, ((List<ProjectManaged>)Module1.GetAssignedProjectsForUser(&assigned, user.Id)->Value).Select(p => p.Id));
        User owner = default(User);
        Assert.Equal("Night Foreman", ((UserInfoManaged)Module1.GetAssignedUserForProject(&owner, 12)->Value).Name);

        Portal.DeleteUser(user);
        // With false, only projects 11 and 13 are listed. Passing true widens the list to all
        // three.
        Assert.Equal(new[] { 11, 13 }, ((List<ProjectManaged>)Module1.GetAssignedProjectsWithNoUser(&assigned, false)->Value).Select(p => p.Id));
        Assert.Equal(3, ((List<ProjectManaged>)Module1.GetAssignedProjectsWithNoUser(&assigned, true)->Value).Count);
        // Freeing clears Value to null.
        Module1.FreeUsers(&assigned);
        Assert.Null(assigned.Value);
    }

    [Fact]
    public void Projects_are_listed_by_status_and_change_status()
    {
        Assert.Equal(3, Projects(ProjectStatus.None).Count);
        Assert.Equal(new[] { 11 }, Projects(ProjectStatus.InProgress).Select(p => p.Id));

        // The second argument must match the current status. Project 12 is NotStarted, so a change
        // from OnHold is ignored.
        Module1.SetProjectStatus(12, ProjectStatus.OnHold, ProjectStatus.Cancelled);
        Assert.Equal(ProjectStatusState.NotStarted, _service.Projects.Single(p => p.Id == 12).Status);
        Module1.SetProjectStatus(12, ProjectStatus.NotStarted, ProjectStatus.OnHold);
        Assert.Equal(new[] { 12 }, Projects(ProjectStatus.OnHold).Select(p => p.Id));
        // Moves project 12 into the InProgress list alongside 11.
        Module1.SetProjectROPStatus(12);
        Assert.Equal(new[] { 11, 12 }, Projects(ProjectStatus.InProgress).Select(p => p.Id));
    }

    [Fact]
    public void Publishing_sends_the_project_document_with_its_header()
    {
        var project = new MirilioSiteProgress { Details = new MirilioSiteProgressDetails { ProjectName = "Plot 2" } };
        Module1.SetProjectHeader("{0e5a2c54-52a6-4f40-9d43-0e8a3c2d5f11}", project);
        // 2 becomes the project's UserID. The customer serial 5001 comes from the signed-in
        // company.
        Portal.UploadProject(Module1.ToXmlElement(project), 2);

        ProjectDTO published = _service.Projects.Single(p => p.Name == "Plot 2");
        Assert.Equal(2, published.UserID);
        Assert.Equal(5001, published.CustomerSerial);
        // The FileGUID set in the header survives the round trip through the uploaded XML.
        Assert.Equal("{0e5a2c54-52a6-4f40-9d43-0e8a3c2d5f11}", Module1.FromXmlElement(_service.Uploaded[published.Id]).Header.FileGUID);
    }

    [Fact]
    public void Submitted_progress_is_imported_with_its_attachment()
    {
        MirilioSiteProgress progress = Module1.FromXmlElement(Portal.ImportSubmittedProject(11));
        MirilioSiteProgressTask task = progress.WBS.Single();
        Assert.Equal(MirilioSiteProgressDetailsStatus.Submitted, progress.Details.Status);
        Assert.Equal(60m, task.LatestProgress);
        Assert.Equal(_service.Attachments[ASPAdminServiceStandIn.AttachmentGuid], Portal.DownloadAttachment(task.Attachments.Single().MirilioRef));
    }

    [Fact]
    public void Licence_data_and_expiry_come_from_the_service()
    {
        ATL.COleDateTime expiry = default(ATL.COleDateTime);
        // The expiry comes back as an OLE Automation date and is converted here for comparison.
        Assert.Equal(new DateTime(2027, 6, 30), DateTime.FromOADate(Module1.LicenseGetExpiryDate(&expiry)->m_dt));
        LicenceData licence = default(LicenceData);
        var data = (LicenceDataManaged)Module1.LicenseGetData(&licence)->Value;
        Assert.Equal(new[] { 5001, 2, 8 }, new[] { data.SerialNumber, data.ActiveProjectCount, data.AvailableProjectCount });
    }

    [Fact]
    public void Server_log_lists_every_entry()
    {
        // The status change appends "Project status changed" after the two seeded entries.
        Module1.SetNewProjectStatus(12, ProjectStatus.Closed);
        LogEntryList log = default(LogEntryList);
        var entries = (List<LogEntryManaged>)Module1.GetLogger(&log)->Value;
        Assert.Equal(new[] { "Backup failed", "Backup completed", "Project status changed" }, entries.Select(e => e.Title));
    }

    [Fact]
    public void A_fault_is_retried_once_after_reconnecting_then_reaches_the_caller()
    {
        // Cleared so only this test's calls are compared.
        _service.Calls.Clear();
        var fault = Assert.Throws<FaultException<ASPCloudServices.ASPFault>>(() => Portal.AddUser(new UserDTO { Email = "foreman@builder.example" }));
        Assert.Contains("exists", fault.Message);
        // The first fault triggers one reconnect (ValidateUser) and one retry. The second fault
        // reaches the caller.
        Assert.Equal(new[] { "AddUser", "ValidateUser", "AddUser" }, _service.Calls);
    }
}
