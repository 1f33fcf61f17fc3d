// Stand-in for the MiviVan cloud service: the routes that it answers from a project's uploaded IFC model.
using System.Collections.Generic;

public partial class MiviVanCloudStandIn
{
    void ReadModel(StoredProject stored)
    {
    }

    object AnswerFromModel(string route, string[] p, string body)
    {
        throw new KeyNotFoundException("No route " + route);
    }
}
