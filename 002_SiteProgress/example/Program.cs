// A short example that does the scheduling suite's part for 002_SiteProgress: it calls the Module1 exports and prints what comes back.
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using ASPEntModel.Pocos;
using SiteProgress;
using SiteProgressB2C;
using SiteProgressSoap;

static unsafe class Program
{
    /// <summary>
    /// SiteProgressExample.exe user password: signs in to the SOAP service named in the .config
    /// and runs the suite's SiteProgress jobs against it. SiteProgressExample.exe cloud ...: see CloudJobs.
    /// </summary>
    static void Main(string[] args)
    {
        // At least one argument is required; with none, args[0] throws.
        if (args[0] == "cloud")
        {
            CloudJobs.Run(args);
            return;
        }
        Portal.Username = args[0];
        Portal.Password = args[1];
        // ReConnect reads Username and Password, so they are set first.
        Portal.ReConnect();
        Console.WriteLine("Connection state: " + Module1.GetSiteProgressConnectionState());
        // ReConnect catches communication failures itself, so the connection is checked here
        // instead of catching.
        if (!Module1.PortalConnected())
            return;
        Console.WriteLine("Signed in as user " + Module1.PortalUserId() + " of company " + Module1.PortalCompanyId() + (Module1.PortalIsAdmin() ? " (admin)" : ""));

        ATL.CString users = default(ATL.CString);
        Console.WriteLine("Users:\r\n" + Module1.GetUsers(&users)->Value);
        var added = new UserDTO { Name = "New Foreman", Email = "new.foreman@builder.example", Password = "new-pass" };
        // The returned id is kept in added, so ModifyUser and DeleteUser act on this user.
        added.Id = Portal.AddUser(added);
        added.Name = "Night Foreman";
        Portal.ModifyUser(added);
        Console.WriteLine("Added and renamed user " + added.Id + ":\r\n" + Module1.GetUsers(&users)->Value);
        try
        {
            Portal.AddUser(added);
        }
        catch (FaultException e)
        {
            // A second add of the same user is expected to come back as a SOAP fault.
            Console.WriteLine("Adding the same user again (tried twice): " + e.Message);
        }
        Portal.DeleteUser(added);

        UserList assigned = default(UserList);
        // User 2 and projects 11 and 12 are fixed ids that the service is expected to hold.
        Print("Projects of user 2", Module1.GetAssignedProjectsForUser(&assigned, 2)->Value);
        Print("Projects with and without a user", Module1.GetAssignedProjectsWithNoUser(&assigned, true)->Value);
        // Both lists are printed before the struct's contents are freed.
        Module1.FreeUsers(&assigned);
        User user = default(User);
        // The worker leaves the struct empty when project 11 has no user, and then the cast and
        // Name fail here.
        Console.WriteLine("User of project 11: " + ((UserInfoManaged)Module1.GetAssignedUserForProject(&user, 11)->Value).Name);

        ProjectList projects = default(ProjectList);
        Print("In progress", Module1.GetSiteProgressProjectList(&projects, ProjectStatus.InProgress)->Value);
        Module1.SetNewProjectStatus(12, ProjectStatus.InProgress);
        // This changes the status only while the project is InProgress, which the line before has
        // just ensured.
        Module1.SetProjectStatus(12, ProjectStatus.InProgress, ProjectStatus.OnHold);
        Print("On hold", Module1.GetSiteProgressProjectList(&projects, ProjectStatus.OnHold)->Value);
        Module1.SetProjectROPStatus(12);

        var project = new MirilioSiteProgress
        {
            Details = new MirilioSiteProgressDetails { ProjectName = "Plot 2 houses", ExportDate = DateTime.Now },
            WBS = new[] { new MirilioSiteProgressTask { TaskID = 1, TaskName = "Groundworks", PlannedStart = DateTime.Today, PlannedEnd = DateTime.Today.AddDays(10) } }
        };
        // The "B" format gives the braced form of the GUID.
        Module1.SetProjectHeader(Guid.NewGuid().ToString("B"), project);
        Portal.UploadProject(Module1.ToXmlElement(project), Portal.UserID);
        // None lists projects of every status, so the upload just made shows here.
        Print("After publishing", Module1.GetSiteProgressProjectList(&projects, ProjectStatus.None)->Value);

        MirilioSiteProgress progress = Module1.FromXmlElement(Portal.ImportSubmittedProject(11));
        foreach (MirilioSiteProgressTask task in progress.WBS)
        {
            Console.WriteLine("Submitted: " + task.TaskName + " " + task.LatestProgress + " %");
            foreach (MirilioSiteProgressTaskAttachment attachment in task.Attachments)
            {
                byte[] photo = Portal.DownloadAttachment(attachment.MirilioRef);
                // Every attachment goes to the same temp file, so only the last one stays on disk.
                File.WriteAllBytes(Path.Combine(Path.GetTempPath(), "attachment.png"), photo);
                Console.WriteLine("  attachment " + attachment.MirilioRef + ": " + photo.Length + " bytes");
            }
        }

        ATL.COleDateTime expiry = default(ATL.COleDateTime);
        // With no expiry date the worker stores m_dt 0, and that prints as the OLE Automation base
        // date.
        Console.WriteLine("Licence expires " + DateTime.FromOADate(Module1.LicenseGetExpiryDate(&expiry)->m_dt).ToShortDateString());
        LicenceData licence = default(LicenceData);
        var data = (LicenceDataManaged)Module1.LicenseGetData(&licence)->Value;
        Console.WriteLine("Licence " + data.SerialNumber + ": " + data.ActiveProjectCount + " active, " + data.AvailableProjectCount + " available");

        LogEntryList log = default(LogEntryList);
        foreach (LogEntryManaged entry in (List<LogEntryManaged>)Module1.GetLogger(&log)->Value)
            Console.WriteLine("Log " + entry.DateStamp + " " + entry.Title + ": " + entry.Details);
    }

    static void Print(string title, object projects)
    {
        Console.WriteLine(title + ":");
        // The projects must be a List<ProjectManaged>; the UserList workers store the same kind.
        // Status is kept as an int and cast back to show its name.
        foreach (ProjectManaged p in (List<ProjectManaged>)projects)
            Console.WriteLine("  " + p.Id + " " + p.Name + " status " + (ProjectStatus)p.Status + " user " + p.UserID);
    }
}
