// A short example that does a calling program's part for MiviVan.Api: it signs in, then lists, uploads, downloads, checks out and in, copies, revises and edits through Query, IO and Edit.
using System;
using System.IO;
using System.Linq;
using System.Net;
using MiviVan.Api;
using MiviVan.Api.Utilities;

static class Program
{
    /// <summary>
    /// ApiExample.exe baseUri file.ifc [quickLoadFile]: runs the jobs against the cloud service at
    /// baseUri and prints what comes back. The quick-load file is what the viewer would upload.
    /// </summary>
    [STAThread]
    static void Main(string[] args)
    {
        OwinAuthenticationServices.BaseUri = args[0];
        var query = new Query();
        var io = new IO();
        var edit = new Edit();

        Console.WriteLine("Logged in before sign-in: " + query.IsLoggedIn());
        SignIn();
        Console.WriteLine("Signed in as " + query.GetLoggedInUser() + ", token expires " + OwinAuthenticationServices.ExpiryDate
            + ", login form needed: " + !query.LoginForm());

        Account[] accounts;
        Console.WriteLine("Accounts (" + query.GetUserAccounts(out accounts) + "): " + string.Join(", ", accounts.Select(a => a.Name)));
        Guid accountID = new Guid(accounts[0].ID);
        Console.WriteLine("Access to " + accounts[0].Name + ": " + query.GetUserAccess(accountID));

        string projectID, error;
        int result = io.UploadIFC(args[1], accountID.ToString(), null, out projectID, out error,
            percent => Console.WriteLine("Upload " + percent + "%"));
        Console.WriteLine("Upload (" + result + "): project " + projectID + " " + error);
        if (result != 1)
            return;
        result = io.UploadIFC(args[1] + ".missing", accountID.ToString(), null, out _, out error, null);
        Console.WriteLine("Upload of a missing file (" + result + "): " + error);
        Console.WriteLine("Projects of " + accounts[0].Name + ": " + string.Join(", ", query.GetProjects(accountID).Select(p => p.Name + " (" + p.FileName + ")")));
        Console.WriteLine("Projects named s*: " + query.SearchProjectsByName(accountID, "s*").Length);

        using (var ifc = new MemoryStream())
        {
            io.GetIfcFile(projectID, ifc);
            Console.WriteLine("Downloaded IFC: " + ifc.Length + " bytes, same as the file: " + ifc.ToArray().SequenceEqual(File.ReadAllBytes(args[1])));
        }
        if (args.Length > 2)
            using (var quickLoad = File.OpenRead(args[2]))
                io.UploadQuickLoad(projectID, quickLoad);
        Console.WriteLine("Has quick load: " + io.HasQuickLoad(projectID));
        using (var quickLoad = new MemoryStream())
        {
            io.GetQuickLoad(projectID, quickLoad);
            Console.WriteLine("Downloaded quick load: " + quickLoad.Length + " bytes");
        }
        using (var metaData = new MemoryStream())
        {
            io.GetMetaData(projectID, metaData);
            Console.WriteLine("Downloaded metadata: " + metaData.Length + " bytes");
        }

        Product[] products;
        Console.WriteLine("Products (" + query.GetAllProducts(projectID, out products) + "): " + string.Join(", ", products.Select(p => p.IfcEntity + " " + p.Name)));
        Product wall = products.First(p => p.IfcEntity.StartsWith("IfcWall"));
        IfcError[] errors = edit.EditObjects(new IfcRootEditParameters
        {
            ProjectID = projectID,
            Application = new Application { Name = "ApiExample", Organization = "Example" },
            IfcRootEdits = new[] { new IfcRootEdit { Action = (byte)IfcEdit.Action.Update, GlobalId = wall.ID, Entity = wall.IfcEntity,
                Properties = new[] { new IfcRootProperty { Name = "Name", Value = new object[] { wall.Name + " (edited)" } } } } },
        });
        Console.WriteLine("Edit of " + wall.Name + " (" + errors.Length + " errors), read back: "
            + string.Join(", ", query.GetProducts(new ProductFilter { ProjectID = projectID }).Where(p => p.ID == wall.ID).Select(p => p.Name)));

        Guid id = new Guid(projectID);
        Console.WriteLine("Check out: " + edit.CheckOutProject(id) + ", again: " + edit.CheckOutProject(id));
        Console.WriteLine("Check in: " + edit.CheckInProject(id) + ", again: " + edit.CheckInProject(id));

        Guid copy = edit.CopyProject(id);
        Guid revision = edit.ReviseProject(id, "Roof added");
        Console.WriteLine("Copy " + copy + ", revision " + revision);
        foreach (Project p in query.GetRevisions(id))
            Console.WriteLine("Revision " + p.RevisionNumber + " " + p.ID + " " + p.RevisionNotes);

        Project project;
        Console.WriteLine("Project that is not there (" + query.GetProject(Guid.NewGuid().ToString(), out project) + ")");

        // A short-lived token (the stand-in's third argument) is waited out to show what follows.
        TimeSpan left = OwinAuthenticationServices.ExpiryDate.Value - DateTime.Now;
        if (left < TimeSpan.FromSeconds(30))
        {
            System.Threading.Thread.Sleep(left + TimeSpan.FromSeconds(1));
            Console.WriteLine("After the token's expiry: logged in " + query.IsLoggedIn() + ", accounts (" + query.GetUserAccounts(out accounts) + ")");
        }
    }

    /// <summary>
    /// The sign-in browser's part (the WebBrowser control does not navigate under Mono): opens the
    /// first provider's page and hands the address it redirects to over to the API.
    /// </summary>
    static void SignIn()
    {
        var request = (HttpWebRequest)WebRequest.Create(OwinAuthenticationServices.GetExternalLoginProviders().First().Url);
        request.AllowAutoRedirect = false;
        using (var response = request.GetResponse())
            OwinAuthenticationServices.ParseUrlForAccessToken(response.Headers["Location"]);
    }
}
