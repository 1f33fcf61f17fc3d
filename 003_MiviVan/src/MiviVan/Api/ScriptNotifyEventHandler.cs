/*
 * Internal callback signature that passes one string token to its handler.
 */
namespace MiviVan.Api {
    internal delegate void ScriptNotifyEventHandler(string token);
}
