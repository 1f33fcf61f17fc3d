// Stand-in for the SiteProgress cloud's SOAP service IASPAdminService: in-memory users, projects, log, submitted documents and attachments.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using SiteProgress;
using ASPCloudServices;
using ASPEntModel.Pocos;

[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
public class ASPAdminServiceStandIn : IASPAdminService
{
    public const int LicencedProjects = 10;
    public static readonly DateTime ExpiryDate = new DateTime(2027, 6, 30);
    public static readonly string[] CompatibleVersions = { "Version_2_3" };
    public const string AttachmentGuid = "{6f1c2b7e-0d3a-4c55-9a61-3e2f7d9b8c10}";

    public readonly List<UserDTO> Users = new List<UserDTO>
    {
        new UserDTO { Id = 1, Name = "Site Admin", Email = "admin@builder.example", Password = "admin-pass", IsAdmin = true, IsPublisher = true, CustomerSerial = 5001, Colour = 255 },
        new UserDTO { Id = 2, Name = "Foreman One", Email = "foreman@builder.example", Password = "foreman-pass", CustomerSerial = 5001, Colour = 65280 },
    };

    public readonly List<ProjectDTO> Projects = new List<ProjectDTO>
    {
        new ProjectDTO { Id = 11, Name = "Plot 1 houses", ProjectGuid = "{a3d5c7e9-1111-4a2b-8c3d-000000000011}", Status = ProjectStatusState.InProgress, UserID = 2, CustomerSerial = 5001, CreatedBy = "Site Admin" },
        new ProjectDTO { Id = 12, Name = "Car park", ProjectGuid = "{a3d5c7e9-1111-4a2b-8c3d-000000000012}", Status = ProjectStatusState.NotStarted, CustomerSerial = 5001, CreatedBy = "Site Admin" },
        new ProjectDTO { Id = 13, Name = "Old depot", ProjectGuid = "{a3d5c7e9-1111-4a2b-8c3d-000000000013}", Status = ProjectStatusState.Closed, UserID = 1, CustomerSerial = 5001, CreatedBy = "Site Admin" },
    };

    public readonly List<ExternalLogEntry> Log = new List<ExternalLogEntry>
    {
        new ExternalLogEntry { DateStamp = new DateTime(2026, 11, 2, 9, 30, 0), Title = "Backup failed", Details = "Storage account unavailable", Type = TraceEventType.Error },
        new ExternalLogEntry { DateStamp = new DateTime(2026, 11, 2, 9, 45, 0), Title = "Backup completed", Details = "Second attempt", Type = TraceEventType.Information },
    };

    /// <summary>Progress documents sent back from site devices, by project id.</summary>
    public readonly Dictionary<int, XmlElement> Submitted = new Dictionary<int, XmlElement>();

    /// <summary>Uploaded (published) project documents, by project id.</summary>
    public readonly Dictionary<int, XmlElement> Uploaded = new Dictionary<int, XmlElement>();

    /// <summary>Photo attachments by file guid: a 1x1 blank PNG.</summary>
    public readonly Dictionary<string, byte[]> Attachments = new Dictionary<string, byte[]>
    {
        { AttachmentGuid, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg==") }
    };

    /// <summary>Operation names in the order they were called.</summary>
    public readonly List<string> Calls = new List<string>();

    /// <summary>
    /// Project 11 has progress submitted from site: 60 % on Foundations, with one photo.
    /// </summary>
    public ASPAdminServiceStandIn()
    {
        var progress = new MirilioSiteProgress
        {
            Header = new MirilioSiteProgressHeader { FileGUID = Projects[0].ProjectGuid, CompanyID = "5001" },
            Details = new MirilioSiteProgressDetails { ProjectName = Projects[0].Name, Status = MirilioSiteProgressDetailsStatus.Submitted },
            WBS = new[] { new MirilioSiteProgressTask { TaskID = 1, TaskName = "Foundations", LatestProgress = 60, Edited = true,
                Attachments = new[] { new MirilioSiteProgressTaskAttachment { MirilioRef = AttachmentGuid } } } }
        };
        var doc = new XmlDocument();
        using (XmlWriter writer = doc.CreateNavigator().AppendChild())
            new XmlSerializer(typeof(MirilioSiteProgress)).Serialize(writer, progress);
        Submitted[11] = doc.DocumentElement;
    }

    /// <summary>
    /// Hosts the service at address. Callers sign in with HTTP Basic, checked by the operations
    /// themselves (see Caller), because Mono's service host does not check Basic sign-ins.
    /// </summary>
    public static ServiceHost Host(ASPAdminServiceStandIn service, string address)
    {
        var host = new ServiceHost(service, new Uri(address));
        host.AddServiceEndpoint(typeof(IASPAdminService), new BasicHttpBinding { HostNameComparisonMode = HostNameComparisonMode.Exact }, "");
        host.Open();
        return host;
    }

    static FaultException<ASPFault> Fault(string message)
    {
        return new FaultException<ASPFault>(new ASPFault { Message = message }, message);
    }

    /// <summary>
    /// The user of the request's Basic sign-in. A request without one gets null and the 401
    /// challenge that makes the client send it again with the sign-in; a wrong user or password is
    /// a fault.
    /// </summary>
    UserDTO Caller()
    {
        var request = (HttpRequestMessageProperty)OperationContext.Current.IncomingMessageProperties[HttpRequestMessageProperty.Name];
        string authorization = request.Headers[HttpRequestHeader.Authorization];
        if (authorization == null || !authorization.StartsWith("Basic "))
        {
            var response = new HttpResponseMessageProperty { StatusCode = HttpStatusCode.Unauthorized };
            response.Headers[HttpResponseHeader.WwwAuthenticate] = "Basic realm=\"SiteProgress\"";
            OperationContext.Current.OutgoingMessageProperties[HttpResponseMessageProperty.Name] = response;
            return null;
        }
        string[] credentials = Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6))).Split(new[] { ':' }, 2);
        return Users.FirstOrDefault(u => u.Email == credentials[0] && u.Password == credentials[1]) ?? throw Fault("Unknown user or wrong password");
    }

    void Record(string operation, string details)
    {
        Log.Add(new ExternalLogEntry { DateStamp = DateTime.Now, Title = operation, Details = details, Type = TraceEventType.Information });
    }

    UserDTO FindUser(int id)
    {
        return Users.FirstOrDefault(u => u.Id == id) ?? throw Fault("No user " + id);
    }

    public UserDTO ValidateUser()
    {
        UserDTO caller = Caller();
        if (caller != null)
            Calls.Add("ValidateUser");
        return caller;
    }

    public UserDTO[] ListUsers()
    {
        UserDTO caller = Caller();
        if (caller == null)
            return null;
        Calls.Add("ListUsers");
        return Users.Where(u => u.CustomerSerial == caller.CustomerSerial).ToArray();
    }

    public UserDTO GetUser(int company_id, int user_id)
    {
        Calls.Add("GetUser");
        return Users.FirstOrDefault(u => u.Id == user_id && u.CustomerSerial == company_id);
    }

    public int AddUser(UserDTO user)
    {
        UserDTO caller = Caller();
        if (caller == null)
            return 0;
        Calls.Add("AddUser");
        if (Users.Any(u => string.Equals(u.Email, user.Email, StringComparison.OrdinalIgnoreCase)))
            throw Fault("A user with e-mail " + user.Email + " exists");
        user.Id = Users.Max(u => u.Id) + 1;
        user.CustomerSerial = caller.CustomerSerial;
        Users.Add(user);
        Record("User added", user.Email);
        return user.Id;
    }

    public void ModifyUser(UserDTO user)
    {
        Calls.Add("ModifyUser");
        UserDTO existing = FindUser(user.Id);
        user.CustomerSerial = existing.CustomerSerial;
        Users[Users.IndexOf(existing)] = user;
        Record("User changed", user.Email);
    }

    /// <summary>The user's projects are left with no user.</summary>
    public void DeleteUser(UserDTO user)
    {
        Calls.Add("DeleteUser");
        Users.Remove(FindUser(user.Id));
        foreach (ProjectDTO project in Projects.Where(p => p.UserID == user.Id))
            project.UserID = 0;
        Record("User deleted", user.Email);
    }

    /// <summary>
    /// Publishing creates the project named by the document's header file guid, or replaces its
    /// document when it exists; the project goes to the given user.
    /// </summary>
    public UploadProjectResponse UploadProject(UploadProjectRequest request)
    {
        var reply = new UploadProjectResponse(new UploadProjectResponseBody());
        UserDTO caller = Caller();
        if (caller == null)
            return reply;
        Calls.Add("UploadProject");
        XmlElement doc = request.Body.XMLDocFile;
        string guid = doc.SelectSingleNode("Header/FileGUID")?.InnerText ?? throw Fault("The document has no Header/FileGUID");
        ProjectDTO project = Projects.FirstOrDefault(p => p.ProjectGuid == guid);
        if (project == null)
        {
            project = new ProjectDTO { Id = Projects.Max(p => p.Id) + 1, ProjectGuid = guid, Status = ProjectStatusState.NotStarted, CreatedDate = DateTime.Now, CreatedBy = caller.Name };
            Projects.Add(project);
        }
        project.Name = doc.SelectSingleNode("Details/ProjectName")?.InnerText;
        project.CustomerSerial = int.Parse(doc.SelectSingleNode("Header/CompanyID")?.InnerText ?? "0");
        project.UserID = request.Body.user_id;
        project.LastEdited = DateTime.Now;
        Uploaded[project.Id] = doc;
        Record("Project published", project.Name);
        return reply;
    }

    public ImportSubmittedProjectResponse ImportSubmittedProject(ImportSubmittedProjectRequest request)
    {
        Calls.Add("ImportSubmittedProject");
        XmlElement doc;
        if (!Submitted.TryGetValue(request.Body.project_id, out doc))
            throw Fault("Project " + request.Body.project_id + " has no submitted progress");
        return new ImportSubmittedProjectResponse(new ImportSubmittedProjectResponseBody(doc));
    }

    public byte[] DownloadAttachment(string FileGuid)
    {
        Calls.Add("DownloadAttachment");
        byte[] data;
        return Attachments.TryGetValue(FileGuid, out data) ? data : throw Fault("No attachment " + FileGuid);
    }

    public void OverrideProjectStatus(int project_id, int NewStatus)
    {
        Calls.Add("OverrideProjectStatus");
        ProjectDTO project = Projects.FirstOrDefault(p => p.Id == project_id) ?? throw Fault("No project " + project_id);
        project.Status = (ProjectStatusState)NewStatus;
        Record("Project status changed", project.Name + ": " + project.Status);
    }

    /// <summary>Status 0 (None) lists every project.</summary>
    public ProjectDTO[] ListProjects(int status)
    {
        Calls.Add("ListProjects");
        return Projects.Where(p => status == 0 || (int)p.Status == status).ToArray();
    }

    /// <summary>Entries at least as severe as the level (lower TraceEventType numbers are more severe).</summary>
    public ExternalLogEntry[] RetrieveLogEntries(int MinimumErrorLevel)
    {
        Calls.Add("RetrieveLogEntries");
        return Log.Where(e => (int)e.Type <= MinimumErrorLevel).ToArray();
    }

    public string EchoMessage(string Message)
    {
        Calls.Add("EchoMessage");
        return Message;
    }

    /// <summary>Projects not yet completed, cancelled or closed.</summary>
    public int GetActiveProjectCount()
    {
        Calls.Add("GetActiveProjectCount");
        return Projects.Count(p => p.Status < ProjectStatusState.Completed);
    }

    public int GetAvailableProjectCount()
    {
        Calls.Add("GetAvailableProjectCount");
        return LicencedProjects - GetActiveProjectCount();
    }

    public bool CompatibleVersion(string version)
    {
        Calls.Add("CompatibleVersion");
        return CompatibleVersions.Contains(version);
    }

    public DateTime? GetExpiryDate()
    {
        Calls.Add("GetExpiryDate");
        return ExpiryDate;
    }

    public Task<UserDTO[]> ListUsersAsync() { return Task.FromResult(ListUsers()); }
    public Task<UserDTO> GetUserAsync(int company_id, int user_id) { return Task.FromResult(GetUser(company_id, user_id)); }
    public Task<int> AddUserAsync(UserDTO user) { return Task.FromResult(AddUser(user)); }
    public Task ModifyUserAsync(UserDTO user) { ModifyUser(user); return Task.CompletedTask; }
    public Task DeleteUserAsync(UserDTO user) { DeleteUser(user); return Task.CompletedTask; }
    public Task<UploadProjectResponse> UploadProjectAsync(UploadProjectRequest request) { return Task.FromResult(UploadProject(request)); }
    public Task<ImportSubmittedProjectResponse> ImportSubmittedProjectAsync(ImportSubmittedProjectRequest request) { return Task.FromResult(ImportSubmittedProject(request)); }
    public Task<byte[]> DownloadAttachmentAsync(string FileGuid) { return Task.FromResult(DownloadAttachment(FileGuid)); }
    public Task OverrideProjectStatusAsync(int project_id, int NewStatus) { OverrideProjectStatus(project_id, NewStatus); return Task.CompletedTask; }
    public Task<ProjectDTO[]> ListProjectsAsync(int status) { return Task.FromResult(ListProjects(status)); }
    public Task<ExternalLogEntry[]> RetrieveLogEntriesAsync(int MinimumErrorLevel) { return Task.FromResult(RetrieveLogEntries(MinimumErrorLevel)); }
    public Task<string> EchoMessageAsync(string Message) { return Task.FromResult(EchoMessage(Message)); }
    public Task<UserDTO> ValidateUserAsync() { return Task.FromResult(ValidateUser()); }
    public Task<int> GetActiveProjectCountAsync() { return Task.FromResult(GetActiveProjectCount()); }
    public Task<int> GetAvailableProjectCountAsync() { return Task.FromResult(GetAvailableProjectCount()); }
    public Task<bool> CompatibleVersionAsync(string version) { return Task.FromResult(CompatibleVersion(version)); }
    public Task<DateTime?> GetExpiryDateAsync() { return Task.FromResult(GetExpiryDate()); }
}
