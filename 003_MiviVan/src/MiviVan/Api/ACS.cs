/*
 * Holds fixed settings for an access control service, plus a security token that is shared
 * process-wide as settable static state.
 */
namespace MiviVan.Api
{
    static class ACS
    {
        public const string Realm = @"https://bimcloud.example/";
        public const string ServiceNamespace = @"mivivan";
        public const string AcsHostUrl = @"accesscontrol.windows.net";

        public static string SecurityToken { get; set; }
    }
}
