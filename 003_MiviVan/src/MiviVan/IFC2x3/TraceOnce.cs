/*
 * Trace fills an empty referenced slot with a new TraceOnce once; later calls return at once.
 */
namespace MiviVan.IFC2x3
{
    public class TraceOnce
    {
        public static void Trace(ref TraceOnce tracer, string msg)
        {
            if (tracer != null)
                return;
            tracer = new TraceOnce();
        }
    }
}
