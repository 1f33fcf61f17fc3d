/*
 * Wraps the service's Edit endpoints for projects, folders, revisions, check-out and IFC groups
 * and classifications. Each method passes a route and its arguments, as a string array, a body
 * object or both, to RestServiceUtilities. The access token lives in static
 * OwinAuthenticationServices state. Methods returning a Guid parse the reply text, and new Guid
 * throws FormatException if that text is not a GUID.
 */
using MiviVan.Api.Utilities;
using System;

namespace MiviVan.Api
{
    public class Edit
    {
        /// <summary>
        /// The token is stored statically, so setting it on one Edit instance changes it for every
        /// instance and every call.
        /// </summary>
        public string SecurityToken
        {
            get
            {
                return OwinAuthenticationServices.AccessToken;
            }
            set
            {
                OwinAuthenticationServices.AccessToken = value;
            }
        }

        public Edit()
        {

        }

        public void UpdateProject(Guid projectID, string name, string description)
        {
            RestServiceUtilities.Post("Edit/UpdateProject", new string[] { projectID.ToString(), name, description});
        }

        public void DeleteProject(Guid projectID)
        {
            RestServiceUtilities.Post("Edit/DeleteProject", projectID.ToString());
        }

        public void MoveProject(Guid projectID, Guid destinationID)
        {
            RestServiceUtilities.Post("Edit/MoveProject", new string[] { projectID.ToString(), destinationID.ToString() });
        }

        /// <summary>
        /// Uses the same CopyProject route as ReviseProject(Guid, string). The false flag, with the
        /// "[Null]" placeholder in place of notes, requests a plain copy.
        /// </summary>
        public Guid CopyProject(Guid projectID)
        {
            return new Guid(RestServiceUtilities.Get<string>("Edit/CopyProject", new string[] { projectID.ToString(), false.ToString(), "[Null]" }));
        }

        public void InsertFolder(Guid accountID, Guid folderID, string name, string description)
        {
            // A null or empty description is sent as the "[Null]" placeholder, the same marker
            // CopyProject sends for absent notes.
            description = string.IsNullOrEmpty(description) ? "[Null]" : description;
            RestServiceUtilities.Post("Edit/InsertFolder", new string[] { accountID.ToString(), folderID.ToString(), name, description });
        }

        /// <summary>
        /// Sends true to the CopyProject route so the copy is made as a revision carrying the
        /// notes, and returns the new project's ID. The three-argument overload posts to the
        /// separate ReviseProject route instead.
        /// </summary>
        public Guid ReviseProject(Guid projectID, string notes)
        {
            return new Guid(RestServiceUtilities.Get<string>("Edit/CopyProject", new string[] { projectID.ToString(), true.ToString(), notes}));
        }

        public void ReviseProject(Guid oldProjectID, Guid newProjectID, string notes)
        {
            RestServiceUtilities.Post("Edit/ReviseProject", new string[] { oldProjectID.ToString(), newProjectID.ToString(), notes });
        }

        public void UpdateRevisionNotes(Guid projectID, string notes)
        {
            RestServiceUtilities.Post("Edit/UpdateRevisionNotes", new string[] { projectID.ToString(), notes });
        }

        public void Reset3D(Guid projectID)
        {
            RestServiceUtilities.Post("Edit/Reset3D", new string[] { projectID.ToString() });
        }

        public Guid CheckOutProject(Guid projectID)
        {
            // The project ID is appended to the route path rather than sent as an argument array.
            var guid = RestServiceUtilities.Get<string>("Edit/CheckOutProject/" + projectID.ToString());
            // A null or empty reply yields Guid.Empty rather than a FormatException from new Guid.
            if (!string.IsNullOrEmpty(guid))
                return new Guid(guid);
            else
                return Guid.Empty;
        }

        public bool CheckInProject(Guid projectID)
        {
            return RestServiceUtilities.GetBool("Edit/CheckInProject/" + projectID.ToString());
        }

        public IfcError[] EditObjects(IfcRootEditParameters parameters)
        {
            return RestServiceUtilities.Post<IfcError[]>("Edit/EditObjects", parameters);
        }

        /// <summary>
        /// The IDs go in the argument array, the Group is sent as the posted body, and the reply is
        /// read as an IfcError array.
        /// </summary>
        public IfcError[] NewGroup(string projectID, string parentID, Group group)
        {
            return RestServiceUtilities.Post<IfcError[]>("Edit/NewGroup", new string[] { projectID, parentID }, group);
        }

        public IfcError[] DeleteGroup(string projectID, Group group)
        {
            return RestServiceUtilities.Post<IfcError[]>("Edit/DeleteGroup", new string[] { projectID }, group);
        }

        public IfcError[] EditGroup(string projectID, Group group)
        {
            return RestServiceUtilities.Post<IfcError[]>("Edit/EditGroup", new string[] { projectID }, group);
        }

        public IfcError[] UpdateClassifications(string projectID, Classification[] classificatiions)
        {
            return RestServiceUtilities.Post<IfcError[]>("Edit/UpdateClassifications", new string[] { projectID }, classificatiions);
        }

        public void UpdateStreamFormats()
        {
            RestServiceUtilities.Post("Edit/UpdateStreamFormats");
        }
    }
}
