/*
 * Holds one login provider, as read from the service's JSON list.
 */
namespace MiviVan.Api.Utilities
{
    public class ExternalLoginViewModel
    {
        public string Name { get; set; }

        public string Url { get; set; }

        public string State { get; set; }
    }
}
