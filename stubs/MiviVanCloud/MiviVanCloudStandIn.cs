// Stand-in for the MiviVan cloud service and its sign-in page: accounts, projects and their files kept in memory on 127.0.0.1, serving the routes MiviVan.Api calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using MiviVan.Api;
using Newtonsoft.Json;

public partial class MiviVanCloudStandIn : IDisposable
{
    /// <summary>The signed-in user and the accounts open to them, read from a data file.</summary>
    public class Seed
    {
        public string UserID;
        public string UserName;
        public Account[] Accounts;
    }

    /// <summary>A project with its files.</summary>
    public class StoredProject
    {
        public Project Info;
        public byte[] Ifc, QuickLoad, MetaData;
        public int Progress;
        public string Error;
    }

    public readonly Seed Data;
    public readonly Dictionary<Guid, StoredProject> Projects = new Dictionary<Guid, StoredProject>();

    /// <summary>How long a token handed out by the sign-in page lasts.</summary>
    public int TokenSeconds = 3600;

    readonly Dictionary<string, DateTime> _tokens = new Dictionary<string, DateTime>();
    readonly HttpListener _listener = new HttpListener();
    readonly string _prefix;

    public MiviVanCloudStandIn(string prefix, string seedFile)
    {
        _prefix = prefix.TrimEnd('/');
        Data = JsonConvert.DeserializeObject<Seed>(File.ReadAllText(seedFile));
        _listener.Prefixes.Add(_prefix + "/");
        _listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    void Serve()
    {
        while (_listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = _listener.GetContext();
            }
            catch (HttpListenerException)
            {
                return;
            }
            var response = context.Response;
            object reply;
            byte[] body;
            using (var data = new MemoryStream())
            {
                context.Request.InputStream.CopyTo(data);
                body = data.ToArray();
            }
            try
            {
                lock (Projects)
                    reply = Answer(context.Request, body, response);
            }
            catch (Exception ex) when (ex is KeyNotFoundException || ex is FormatException || ex is IndexOutOfRangeException)
            {
                response.StatusCode = 404;
                reply = ex.Message;
            }
            catch (Exception ex)
            {
                response.StatusCode = 500;
                reply = ex.Message;
            }
            byte[] data2 = reply as byte[] ?? Encoding.UTF8.GetBytes(reply as string == null || response.StatusCode == 200 ? JsonConvert.SerializeObject(reply) : (string)reply);
            response.OutputStream.Write(data2, 0, data2.Length);
            response.Close();
        }
    }

    bool SignedIn(HttpListenerRequest request)
    {
        string header = request.Headers["Authorization"] ?? "";
        return header.StartsWith("Bearer ") && _tokens.TryGetValue(header.Substring(7), out DateTime expires) && expires > DateTime.Now;
    }

    /// <summary>
    /// Answers one request: the route is the path below the prefix, its parameters the segments
    /// after the action. A byte array goes out as it is, anything else as JSON.
    /// </summary>
    object Answer(HttpListenerRequest request, byte[] body, HttpListenerResponse response)
    {
        string[] path = request.RawUrl.Split('?')[0].Substring(new Uri(_prefix + "/").AbsolutePath.Length).Split('/').Select(Uri.UnescapeDataString).ToArray();
        string route = path.Length > 1 ? path[0] + "/" + path[1] : path[0];
        string[] p = path.Skip(2).Select(s => s == "[Null]" ? null : s).ToArray();

        switch (route)
        {
            case "api/Account":
                return SignIn(path[2], request, response);
            case "":
                return Encoding.UTF8.GetBytes("<html><body>MiviVan cloud stand-in</body></html>");
            case "Account/IsLoggedIn":
                return SignedIn(request);
        }
        if (!SignedIn(request))
        {
            response.StatusCode = 401;
            return "Sign-in required";
        }

        switch (route)
        {
            case "Account/UserName":
                return Data.UserName;
            case "Account/GetUserName":
                return p[0] == Data.UserID ? Data.UserName : null;
            case "Account/GetUserAccess":
                return Data.Accounts.Any(a => a.ID == p[0]) ? 2 : 0;
            case "Account/GetUserAccounts":
                return Data.Accounts;

            case "Query/GetAllProjects":
                return List(i => (p[0] == null || i.AccountID == p[0]) && i.ParentID == null);
            case "Query/GetProjects":
                return List(i => i.AccountID == p[0] && !i.IsFolder);
            case "Query/GetFolderProjects":
                return List(i => i.AccountID == p[0] && i.ParentID == p[1]);
            case "Query/SearchProjects":
                var pattern = new Regex("^" + Regex.Escape(p[2]).Replace("\\?", ".").Replace("_", ".").Replace("\\*", ".*").Replace("%", ".*").Replace("\\#", "[0-9]") + "$", RegexOptions.IgnoreCase);
                return List(i => i.AccountID == p[0] && pattern.IsMatch((p[1] == "Name" ? i.Name : p[1] == "File" ? i.FileName : i.Description) ?? ""));
            case "Query/GetRevisions":
                string master = Find(p[0]).Info.MasterID;
                return List(i => i.MasterID == master).OrderBy(i => i.RevisionNumber).ToArray();
            case "Query/GetProjectVersion":
                return Find(p[0]).Info.RevisionNumber;
            case "Query/GetProject":
                return Projects.TryGetValue(new Guid(p[0]), out StoredProject found) ? (Project?)found.Info : null;

            case "IO/UploadIfcFile":
                return Upload(p[0], p[1], p[2], FilePart(body, request.ContentType));
            case "IO/GetUploadProgress":
                return Find(p[0]).Progress;
            case "IO/GetUploadError":
                return Find(p[0]).Error;
            case "IO/HasQuickLoad":
                return Find(p[0]).QuickLoad != null;
            case "IO/GetIfcFile":
                return Find(p[0]).Ifc;
            case "IO/GetQuickLoad":
                return Find(p[0]).QuickLoad ?? new byte[0];
            case "IO/GetMetaData":
                return Find(p[0]).MetaData ?? new byte[0];
            case "IO/UploadQuickLoad":
                Find(p[0]).QuickLoad = body;
                return null;
            case "IO/UploadMetaData":
                Find(p[0]).MetaData = body;
                return null;

            case "Edit/UpdateProject":
                Find(p[0]).Info.Name = p[1];
                Find(p[0]).Info.Description = p[2];
                return null;
            case "Edit/DeleteProject":
                Projects.Remove(new Guid(p[0]));
                return null;
            case "Edit/MoveProject":
                Find(p[0]).Info.ParentID = p[1];
                return null;
            case "Edit/InsertFolder":
                Add(new Project { ID = p[1], AccountID = p[0], Name = p[2], Description = p[3], IsFolder = true }, null);
                return null;
            case "Edit/CopyProject":
                return Copy(Find(p[0]), bool.Parse(p[1]), p[2]);
            case "Edit/ReviseProject":
                Revise(Find(p[1]), Find(p[0]), p[2]);
                return null;
            case "Edit/UpdateRevisionNotes":
                Find(p[0]).Info.RevisionNotes = p[1];
                return null;
            case "Edit/Reset3D":
                Find(p[0]).QuickLoad = null;
                return null;
            case "Edit/CheckOutProject":
                // Only one check-out at a time; the second gets an empty answer.
                if (Find(p[0]).Info.IsLocked)
                    return null;
                Find(p[0]).Info.IsLocked = true;
                return p[0];
            case "Edit/CheckInProject":
                bool wasLocked = Find(p[0]).Info.IsLocked;
                Find(p[0]).Info.IsLocked = false;
                return wasLocked;
        }
        return AnswerFromModel(route, p, Encoding.UTF8.GetString(body));
    }

    /// <summary>
    /// The sign-in page: ExternalLogins lists the one provider, whose address redirects back to the
    /// service with a new token and its lifetime.
    /// </summary>
    object SignIn(string action, HttpListenerRequest request, HttpListenerResponse response)
    {
        if (action == "ExternalLogins")
            return new[] { new { Name = "Stand-in sign-in", Url = "/api/Account/ExternalLogin?provider=StandIn", State = "" } };
        string token = Guid.NewGuid().ToString("N");
        _tokens[token] = DateTime.Now.AddSeconds(TokenSeconds);
        response.Redirect(_prefix + "/#access_token=" + token + "&token_type=bearer&expires_in=" + TokenSeconds);
        return null;
    }

    StoredProject Find(string id)
    {
        return Projects[new Guid(id)];
    }

    Project[] List(Func<Project, bool> match)
    {
        return Projects.Values.Select(s => s.Info).Where(match).ToArray();
    }

    StoredProject Add(Project info, byte[] ifc)
    {
        info.Created = info.Modified = DateTime.UtcNow.Ticks;
        info.User = info.Person = Data.UserName;
        var stored = new StoredProject { Info = info, Ifc = ifc };
        Projects[new Guid(info.ID)] = stored;
        return stored;
    }

    string Upload(string accountID, string folderID, string fileName, byte[] ifc)
    {
        string id = Guid.NewGuid().ToString();
        var stored = Add(new Project { ID = id, MasterID = id, AccountID = accountID, ParentID = folderID, FileName = fileName,
            Name = Path.GetFileNameWithoutExtension(fileName), Size = ifc.Length }, ifc);
        ReadModel(stored);
        stored.Progress = 100;
        return id;
    }

    /// <summary>A copy is a new project; a revision also joins the original's revisions.</summary>
    string Copy(StoredProject original, bool revise, string notes)
    {
        string id = Guid.NewGuid().ToString();
        var info = original.Info;
        info.ID = info.MasterID = id;
        info.IsLocked = false;
        info.RevisionNumber = 0;
        var copy = Add(info, original.Ifc);
        copy.QuickLoad = original.QuickLoad;
        copy.MetaData = original.MetaData;
        if (revise)
            Revise(copy, original, notes);
        return id;
    }

    void Revise(StoredProject revision, StoredProject original, string notes)
    {
        revision.Info.MasterID = original.Info.MasterID;
        revision.Info.RevisionNumber = List(i => i.MasterID == original.Info.MasterID).Max(i => i.RevisionNumber) + 1;
        revision.Info.RevisionNotes = notes;
        revision.Info.RevisionCreated = DateTime.UtcNow.Ticks;
    }

    /// <summary>The file of a multipart/form-data upload: the bytes between its headers and the closing boundary.</summary>
    static byte[] FilePart(byte[] body, string contentType)
    {
        byte[] boundary = Encoding.ASCII.GetBytes("\r\n--" + contentType.Substring(contentType.IndexOf("boundary=") + 9));
        int start = IndexOf(body, Encoding.ASCII.GetBytes("\r\n\r\n"), 0) + 4;
        return body.Skip(start).Take(IndexOf(body, boundary, start) - start).ToArray();
    }

    static int IndexOf(byte[] data, byte[] part, int from)
    {
        for (int i = from, n = 0; i < data.Length; i++)
        {
            n = data[i] == part[n] ? n + 1 : data[i] == part[0] ? 1 : 0;
            if (n == part.Length)
                return i + 1 - n;
        }
        return -1;
    }

    public void Dispose()
    {
        _listener.Close();
    }

    /// <summary>
    /// MiviVanCloudStandIn.exe prefix seed.json [tokenSeconds]: serves until Enter is pressed.
    /// </summary>
    static void Main(string[] args)
    {
        using (var service = new MiviVanCloudStandIn(args[0], args[1]))
        {
            if (args.Length > 2)
                service.TokenSeconds = int.Parse(args[2]);
            Console.WriteLine("MiviVan cloud stand-in on " + args[0]);
            Console.ReadLine();
        }
    }
}
