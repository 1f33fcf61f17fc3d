using System.ServiceModel;
using ASPEntModel.Pocos;

namespace SiteProgressSoap
{
    partial class Portal
    {
        /// <summary>
        /// The client endpoint (address and binding) in the host program's configuration file.
        /// </summary>
        public const string EndpointConfigurationName = "IASPAdminService";

        /// <summary>
        /// Replaces the shared client with a new one built from configuration and signs in with
        /// Username and Password. When the service can't be reached or refuses the user, the new
        /// client is left aborted, so Connected returns false and the session fields are reset.
        /// </summary>
        public static void ReConnect()
        {
            if (Service != null)
            {
                Service.Abort();
            }
            Service = new ASPAdminServiceClient(EndpointConfigurationName);
            Service.ClientCredentials.UserName.UserName = Username;
            Service.ClientCredentials.UserName.Password = Password;
            try
            {
                Service.Open();
                UserDTO user = Service.ValidateUser();
                UserID = user.Id;
                CompanyID = user.CustomerSerial;
                IsAdmin = user.IsAdmin;
            }
            catch (CommunicationException)
            {
                Service.Abort();
                UserID = -1;
                CompanyID = 0;
                IsAdmin = false;
            }
        }
    }
}
