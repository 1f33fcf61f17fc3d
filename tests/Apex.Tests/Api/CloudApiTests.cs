using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using MiviVan.Api;
using MiviVan.Api.Utilities;
using Xunit;

namespace Apex.Tests.Api
{
    /// <summary>
    /// The MiviVan.Api jobs against the cloud stand-in, one fresh service per test.
    /// </summary>
    public class CloudApiTests : IDisposable
    {
        static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;
        static readonly string IfcFile = Path.Combine(Folder, "data", "small2x3.ifc");
        readonly MiviVanCloudStandIn _service;
        readonly Query _query = new Query();
        readonly IO _io = new IO();
        readonly Edit _edit = new Edit();

        public CloudApiTests()
        {
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            // BaseUri and AccessToken are static and shared by every test, so each test sets them
            // afresh; xUnit runs the tests of one class one at a time.
            OwinAuthenticationServices.BaseUri = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port;
            port.Stop();
            // A token left by an earlier test would make IsLoggedIn true from the start.
            OwinAuthenticationServices.AccessToken = null;
            _service = new MiviVanCloudStandIn(OwinAuthenticationServices.BaseUri, Path.Combine(Folder, "accounts.json"));
        }

        public void Dispose()
        {
            _service.Dispose();
        }

        /// <summary>The sign-in browser's part: follow the provider's page to the address carrying the token.</summary>
        static void SignIn()
        {
            var request = (HttpWebRequest)WebRequest.Create(OwinAuthenticationServices.GetExternalLoginProviders().Single().Url);
            // The token rides in the redirect's Location header, which would be lost if the
            // redirect were followed.
            request.AllowAutoRedirect = false;
            using (var response = request.GetResponse())
                Assert.True(OwinAuthenticationServices.ParseUrlForAccessToken(response.Headers["Location"]));
        }

        Guid Upload(out string accountID)
        {
            SignIn();
            accountID = _query.GetUserAccounts()[0].ID;
            // 1 is success here; a missing file gives -2.
            Assert.Equal(1, _io.UploadIFC(IfcFile, accountID, null, out string projectID, out string error, null));
            return new Guid(projectID);
        }

        [Fact]
        public void SignInGivesATokenThatExpires()
        {
            _service.TokenSeconds = 1;
            Assert.False(_query.IsLoggedIn());
            SignIn();
            Assert.True(_query.IsLoggedIn());
            // With a one-second lifetime the expiry must fall within the next second.
            Assert.InRange(OwinAuthenticationServices.ExpiryDate.Value, DateTime.Now, DateTime.Now.AddSeconds(1));
            // 1.5 s outlasts the one-second token, so the session has lapsed and calls then give
            // -1.
            Thread.Sleep(1500);
            Assert.False(_query.IsLoggedIn());
            Assert.Equal(-1, _query.GetUserAccounts(out Account[] accounts));
        }

        [Fact]
        public void AccountsAndTheirProjectsAreListed()
        {
            Guid projectID = Upload(out string accountID);
            Assert.Equal(new[] { "Builder Ltd", "Builder Ltd archive" }, _query.GetUserAccounts().Select(a => a.Name));
            Assert.Equal(2, _query.GetUserAccess(new Guid(accountID)));
            Assert.Equal(projectID.ToString(), _query.GetProjects(new Guid(accountID)).Single().ID);
            // The upload went to the first account, so the archive account has no projects.
            Assert.Empty(_query.GetProjects(new Guid(_query.GetUserAccounts()[1].ID)));
            // ? and * are wildcards, so small?x3.* matches small2x3.ifc.
            Assert.Single(_query.SearchProjectsByFileName(new Guid(accountID), "small?x3.*"));
        }

        [Fact]
        public void UploadedIfcBecomesAProject()
        {
            Guid projectID = Upload(out string accountID);
            Assert.Equal(1, _query.GetProject(projectID.ToString(), out Project project));
            Assert.Equal("small2x3.ifc", project.FileName);
            Assert.Equal(-2, _io.UploadIFC(IfcFile + ".missing", accountID, null, out string missingID, out string error, null));
            Assert.Contains("small2x3.ifc.missing", error);
        }

        [Fact]
        public void UploadedIfcProductsAreListed()
        {
            string projectID = Upload(out string accountID).ToString();
            Assert.Equal(1, _query.GetAllProducts(projectID, out Product[] products));
            // Sorted because the test does not rely on the order products come back in.
            Assert.Equal(new[] { "Building A", "Ground Floor", "Site", "Slab 1", "Wall 1" }, products.Select(p => p.Name).OrderBy(n => n));
            // An unknown project ID gives -2 rather than an empty list.
            Assert.Equal(-2, _query.GetAllProducts(Guid.NewGuid().ToString(), out products));
        }

        [Fact]
        public void PropertySetsAndTasksAreReadFromTheModel()
        {
            Guid projectID = Upload(out string accountID);
            string wall = _query.GetProducts(new ProductFilter { ProjectID = projectID.ToString() }).Single(p => p.Name == "Wall 1").ID;
            PropertySet wallCommon = _query.GetPropertySets(projectID).Single(s => s.Name == "Pset_WallCommon");
            Assert.Equal(new[] { "FireRating", "IsExternal" }, wallCommon.Properties.Select(p => p.Name));
            // A property set names its products by ID.
            Assert.Equal(new[] { wall }, wallCommon.Products);
            Assert.Empty(_query.GetTasks(projectID));
        }

        [Fact]
        public void EditedObjectsAreReadBack()
        {
            string projectID = Upload(out string accountID).ToString();
            Product[] products = _query.GetProducts(new ProductFilter { ProjectID = projectID });
            IfcError[] errors = _edit.EditObjects(new IfcRootEditParameters
            {
                ProjectID = projectID,
                Application = new Application { Name = "Tests", Organization = "Tests" },
                IfcRootEdits = new[]
                {
                    new IfcRootEdit { Action = (byte)IfcEdit.Action.Update, GlobalId = products.Single(p => p.Name == "Wall 1").ID, Entity = "IfcWallStandardCase",
                        Properties = new[] { new IfcRootProperty { Name = "Name", Value = new object[] { "Renamed wall" } } } },
                    new IfcRootEdit { Action = (byte)IfcEdit.Action.Delete, GlobalId = products.Single(p => p.Name == "Slab 1").ID, Entity = "IfcSlab" },
                },
            });
            Assert.Empty(errors);
            // Renaming the wall and deleting the slab leave four products.
            Assert.Equal(new[] { "Building A", "Ground Floor", "Renamed wall", "Site" }, _query.GetProducts(new ProductFilter { ProjectID = projectID }).Select(p => p.Name).OrderBy(n => n));
            var ifc = new MemoryStream();
            _io.GetIfcFile(projectID, ifc);
            // IFC files quote strings in single quotes, so the new name shows in the downloaded
            // text.
            Assert.Contains("'Renamed wall'", System.Text.Encoding.ASCII.GetString(ifc.ToArray()));
        }

        [Fact]
        public void IfcQuickLoadAndMetaDataAreDownloaded()
        {
            string projectID = Upload(out string accountID).ToString();
            var ifc = new MemoryStream();
            _io.GetIfcFile(projectID, ifc);
            // The download is the uploaded file byte for byte.
            Assert.Equal(File.ReadAllBytes(IfcFile), ifc.ToArray());

            Assert.False(_io.HasQuickLoad(projectID));
            // Position is at the end, yet all three bytes arrive: the upload reads the stream from
            // its start.
            _io.UploadQuickLoad(projectID, new MemoryStream(new byte[] { 1, 2, 3 }) { Position = 3 });
            _io.UploadMetaData(projectID, new MemoryStream(new byte[] { 4, 5 }));
            Assert.True(_io.HasQuickLoad(projectID));
            var quickLoad = new MemoryStream();
            _io.GetQuickLoad(projectID, quickLoad);
            Assert.Equal(new byte[] { 1, 2, 3 }, quickLoad.ToArray());
            // The download rewinds the target stream.
            Assert.Equal(0, quickLoad.Position);
            var metaData = new MemoryStream();
            _io.GetMetaData(projectID, metaData);
            Assert.Equal(new byte[] { 4, 5 }, metaData.ToArray());
        }

        [Fact]
        public void ProjectIsCheckedOutOnceAndIn()
        {
            Guid projectID = Upload(out string accountID);
            Assert.Equal(projectID, _edit.CheckOutProject(projectID));
            // A second check-out gives Guid.Empty, and a second check-in gives false.
            Assert.Equal(Guid.Empty, _edit.CheckOutProject(projectID));
            Assert.True(_edit.CheckInProject(projectID));
            Assert.False(_edit.CheckInProject(projectID));
        }

        [Fact]
        public void CopyAndRevisionAreNewProjects()
        {
            Guid projectID = Upload(out string accountID);
            Guid copy = _edit.CopyProject(projectID);
            Guid revision = _edit.ReviseProject(projectID, "Roof added");
            // Original, copy and revision make three projects in the account.
            Assert.Equal(3, _query.GetProjects(new Guid(accountID)).Length);
            // A copy starts its own revision list holding only itself.
            Assert.Single(_query.GetRevisions(copy));
            Project[] revisions = _query.GetRevisions(projectID);
            Assert.Equal(new[] { projectID.ToString(), revision.ToString() }, revisions.Select(p => p.ID));
            Assert.Equal("Roof added", revisions[1].RevisionNotes);
        }
    }
}
