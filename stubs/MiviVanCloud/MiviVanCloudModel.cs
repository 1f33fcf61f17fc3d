// Stand-in for the MiviVan cloud service: the routes that it answers from a project's uploaded IFC model, read, queried and edited with the project's own IFCHandler, IfcQuery and IfcEdit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MiviVan;
using MiviVan.Api;
using Newtonsoft.Json;

public partial class MiviVanCloudStandIn
{
    readonly Dictionary<Guid, IfcNode> _models = new Dictionary<Guid, IfcNode>();

    /// <summary>Reads the uploaded file into a model and takes the project's details from it; a file that can't be read is the upload's error.</summary>
    void ReadModel(StoredProject stored)
    {
        try
        {
            IfcNode root = new IFCHandler(new Guid(stored.Info.ID)).ReadStream(new MemoryStream(stored.Ifc));
            Project read = IfcQuery.GetProjectInfo(root, stored.Info.FileName);
            stored.Info.Description = read.Description;
            stored.Info.Person = read.Person ?? stored.Info.Person;
            stored.Info.Organization = read.Organization;
            stored.Info.Application = read.Application;
            stored.Info.IfcVersion = read.IfcVersion;
            _models[new Guid(stored.Info.ID)] = root;
        }
        catch (Exception ex)
        {
            stored.Error = ex.Message;
        }
    }

    IfcNode Model(string projectID)
    {
        Guid id = new Guid(projectID);
        if (!_models.ContainsKey(id))
            ReadModel(Projects[id]);
        return _models[id];
    }

    object AnswerFromModel(string route, string[] p, string body)
    {
        switch (route)
        {
            case "Query/GetProducts":
                var filter = JsonConvert.DeserializeObject<ProductFilter>(body);
                return IfcQuery.GetProducts(Model(filter.ProjectID), MetaData.LoadFromZipStream(new MemoryStream(Projects[new Guid(filter.ProjectID)].MetaData ?? new byte[0])), filter.IncludeFilter, filter.ExcludeFilter);
            case "Query/GetProductSummary":
                return IfcQuery.GetProductSummary(Model(p[0]));
            case "Query/GetSubProducts":
                return IfcQuery.GetSubProducts(Model(p[0]), p[1]);
            case "Query/GetLocations":
                return IfcQuery.GetLocations(Model(p[0]));
            case "Query/GetTasks":
                return IfcQuery.GetTasks(Model(p[0]));
            case "Query/GetCostSchedules":
                return IfcQuery.GetCostSchedules(Model(p[0]));
            case "Query/GetCostItems":
                return IfcQuery.GetCostItems(Model(p[0]));
            case "Query/GetGroups":
                return IfcQuery.GetGroups(Model(p[0]));
            case "Query/GetClassifications":
                return IfcQuery.GetClassifications(Model(p[0]));
            case "Query/GetPropertySets":
                return IfcQuery.GetAllPropertySets(Model(p[0]), true);
            case "Query/GetIfcRootObjects":
                return IfcQuery.GetIfcObjects(Model(p[0]), JsonConvert.DeserializeObject<IfcRootQuery[]>(body));
            case "Edit/EditObjects":
                var edits = JsonConvert.DeserializeObject<IfcRootEditParameters>(body);
                IfcNode root = Model(edits.ProjectID);
                var schema = IFCHandler.GetIfcNodes<IfcFileProducts>(root).First().RootSchema;
                IfcError[] errors = new IfcEdit(schema, edits.Application).EditObjects(root, edits.IfcRootEdits, edits.Flags);
                var text = new MemoryStream();
                using (var writer = new StreamWriter(text))
                    new IFCHandler().WriteFile(writer, root, schema);
                Projects[new Guid(edits.ProjectID)].Ifc = text.ToArray();
                Projects[new Guid(edits.ProjectID)].QuickLoad = null;
                return errors;
        }
        throw new KeyNotFoundException("No route " + route);
    }
}
