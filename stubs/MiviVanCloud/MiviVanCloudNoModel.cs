// Stand-in for the MiviVan cloud service: while the Apex assembly lacks the IFC model, an upload is stored unread and the model's routes answer 404.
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
