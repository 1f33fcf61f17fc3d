// Stand-in for the SiteProgress cloud's SOAP service IASPAdminService: hosts the project's own contract on 127.0.0.1.
using System;
using System.ServiceModel;

static class Program
{
    /// <summary>
    /// Serves until Enter is pressed (or stdin closes) at the address given, e.g.
    /// http://127.0.0.1:8731/ASPAdminService.svc
    /// </summary>
    static void Main(string[] args)
    {
        using (ServiceHost host = ASPAdminServiceStandIn.Host(new ASPAdminServiceStandIn(), args[0]))
        {
            Console.WriteLine("ASPAdminService stand-in on " + args[0]);
            Console.ReadLine();
        }
    }
}
