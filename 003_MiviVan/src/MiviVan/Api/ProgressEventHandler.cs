/*
 * COM-visible callback signature that hands its listener one float progress value.
 */
using System.Runtime.InteropServices;

namespace MiviVan.Api {
    [ComVisible(true)]
    public delegate void ProgressEventHandler(float percent);
}
