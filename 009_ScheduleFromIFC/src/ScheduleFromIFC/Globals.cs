/*
 * Shared app-wide values: four static ImageList slots in sizes 16 to 48, which stay null until
 * something assigns them, severity levels for log and status messages, and a struct of log
 * counters.
 */
using System.Windows.Forms;
using Teamplan;

namespace ScheduleFromIFC
{
    internal static class GlobalImageLists
    {
        public static System.Windows.Forms.ImageList Small16;
        public static System.Windows.Forms.ImageList Medium24;
        public static System.Windows.Forms.ImageList Medium32;
        public static System.Windows.Forms.ImageList Large48;
    }


    /// <summary>Like log and status messages.</summary>
    internal enum MessageType
    {
        /// <summary>
        /// eSeriousError is fixed at 0 and the later members count up by one to eDebug at 6.
        /// </summary>
        eSeriousError = 0, eError, eWarning, eSummary, eInformation, eChange, eDebug
    }

    public struct LogStats
    {
        internal int MessageCount;
        internal int ErrorCount;
        internal int WarnignCount;
        internal int ChangeCount;
    }

   
}
