/*
 * Keeps an in-memory message log for the whole add-in and mirrors each entry to up to two WinForms
 * controls, registered through SetOutputControl and SetLogViewControl. Every logging call stores a
 * msgItem, updates the per-type counters and pushes the item to whichever controls are set. One
 * overload also raises an on-screen fade message through the interface manager.
 * MsgNoRepeatScreenMsg shows that screen message only once per ID until ResetRepeatList is called.
 * The counters, the alert flag and the set of distinct error numbers are read by callers after an
 * operation and are reset together by ResetCounters or ClearLog.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Diagnostics;

namespace PowerNet3
{
    static class Logging
    {
        //Controls to display log output
        static ComboBox LogOutput = null;
        /// <summary>
        /// Either control may stay null; SendToLogDisplayControl skips whichever one is missing,
        /// and messages are still kept in LogItems.
        /// </summary>
        static ListView ListViewOutput = null;

        //A list of messages
        static List<msgItem> LogItems = new List<msgItem>();

        //Collecting of [possible] errors for use in end of uperation displays
        static int MessageCount = 0;
        /// <summary>
        /// Set by any WARNING, ERROR or EXCEPTION message and cleared only by ResetCounters, so
        /// ErrorsOccurred reports whether any alert arrived since the last reset.
        /// </summary>
        static bool AnyAlert = false;
        static int ErrorCount = 0;
        static int WarningCount = 0;
        static int ExceptionCount = 0;
        /// <summary>
        /// Used as a set: key and value are both the error number, added once by
        /// TrackDistinctErrors and queried by HasSpecificError.
        /// </summary>
        static Dictionary<int, int> UniqueErrors = new Dictionary<int, int>();
        /// <summary>
        /// IDs whose screen message MsgNoRepeatScreenMsg has already shown; cleared only by
        /// ResetRepeatList, not by ClearLog or ResetCounters.
        /// </summary>
        static List<string> NoRepeatList = new List<string>();

        //with this we can run a range of pre-built outputs
        internal enum MessageType { STATUS, INFO, ERROR, WARNING, EXCEPTION, DEBUG, TOTAL }

        //standard variables wrapped for a List<>
        internal class msgItem
        {
            /// <summary>
            /// ErrRef defaults to 0, but the Msg overload without an error number and
            /// MsgNoRepeatScreenMsg both pass -1 explicitly.
            /// </summary>
            public msgItem(MessageType mtype, string msg, string detail, string procedure, int ErrRef = 0)
            {
                MType = mtype;
                Msg = msg;
                ProcedureName = procedure;
                LocalErrorNumber = ErrRef;
                Detail = detail;
            }
            internal MessageType MType;
            internal string Msg;
            internal string ProcedureName;
            internal int LocalErrorNumber;
            internal string Detail;
        }

        /// <summary>
        /// Signature matches SendToUserLogViewControl so that method can re-invoke itself on the
        /// list view's UI thread.
        /// </summary>
        delegate void AddToLog(msgItem aMsg);

        internal static void SetOutputControl(ComboBox MyCombo)
        {
            LogOutput = MyCombo;
        }

        internal static void SetLogViewControl(ListView MyLSV)
        {
            ListViewOutput = MyLSV;
        }

        //Send a message to the log
        internal static void Msg(MessageType MType, string msg, string Description, string ProcedureName)
        {
            // -1 marks a message with no local error number; this overload never adds to
            // UniqueErrors.
            msgItem aMsg = new msgItem(MType, msg, Description, ProcedureName, -1);
            LogItems.Add(aMsg);
            IncrementTypeCount(MType);
            // With no interface manager, for example before launch or after the managers are
            // cleared, the fade message is skipped but the entry is still stored and counted.
            if (Managers.InterfaceManager != null)
                Managers.InterfaceManager.DisplayFadeMessage(msg, Description, MType);
            SendToLogDisplayControl(aMsg);
        }

        /// <summary>
        /// Unlike the other overload, this one stores an empty detail, shows no fade message and
        /// records LocalErrorNumber so HasSpecificError can find it later.
        /// </summary>
        internal static void Msg(MessageType MType, string msg, string ProcedureName, int LocalErrorNumber)
        {
            msgItem aMsg = new msgItem(MType, msg, string.Empty, ProcedureName, LocalErrorNumber);
            LogItems.Add(aMsg);
            IncrementTypeCount(MType);
            TrackDistinctErrors(LocalErrorNumber);
            SendToLogDisplayControl(aMsg);
        }

        internal static void ResetRepeatList()
        {
            NoRepeatList.Clear();
        }
        internal static void MsgNoRepeatScreenMsg(MessageType MType, string msg, string Description, string ProcedureName, string MessageID, bool RepeatInLog)
        {
            /* Used in a situation where a message may be repeated many times,
             * removing the repetition will improve usability.
             *
             * first entry yields a screen and a log message
             * second = repeat:
             * a) yields another log message if RepeatInLog to true
             * b) No messages whatsoever if RepeatInLog is False
             */

            if (!NoRepeatList.Contains(MessageID))
            {
                // The ID is recorded before anything is shown, so every later call with the same
                // ID skips the screen message.
                NoRepeatList.Add(MessageID);
                if (Managers.InterfaceManager != null)
                    Managers.InterfaceManager.DisplayFadeMessage(msg, Description, MType);
            }
            else
            {
                if (RepeatInLog == false)
                    return;
            }
            // Reached on the first call for an ID and on repeats with RepeatInLog true, so repeats
            // still raise the type counters.
            msgItem aMsg = new msgItem(MType, msg, Description, ProcedureName, -1);
            IncrementTypeCount(MType);
            LogItems.Add(aMsg);
            SendToLogDisplayControl(aMsg);
        }

        /// <summary>
        /// Valid indexes run from 0 to Count-1. With three messages, index 3 or -1 returns null
        /// instead of throwing.
        /// </summary>
        internal static msgItem GetMessageAtIndex(int indx)
        {
            //return a message from the log
            if (indx < 0 || indx > LogItems.Count - 1)
                return null;
            else
                return LogItems[indx];
        }

        /// <summary>
        /// Pushes every stored message to the controls again, appending to whatever rows they
        /// already hold. This lets a control registered after messages were logged receive the
        /// earlier ones.
        /// </summary>
        internal static void SendLogToDispaly()
        {
            foreach (msgItem aMsg in LogItems)
                SendToLogDisplayControl(aMsg);
        }

        /// <summary>
        /// Each call goes through the first Msg overload, so counters, the alert flag and fade
        /// messages change exactly as they would for real messages.
        /// </summary>
        internal static void WriteTestMessagesToLog()
        {
            //6 test messages of varying peremters
            Msg(MessageType.INFO, "We have begun", "WriteTestMessagesToLog", "WriteTestMessagesToLog");
            Msg(MessageType.WARNING, "You don't know what you are doing", "WriteTEstMessagesToLog", "WriteTestMessagesToLog");
            Msg(MessageType.WARNING, "You still don't know what you are doing", "WriteTEstMessagesToLog", "WriteTestMessagesToLog");
            Msg(MessageType.INFO, "Nobody cares", "WriteTEstMessagesToLog", "WriteTestMessagesToLog");
            Msg(MessageType.EXCEPTION, "unreadable long error under circumstances i don't care about asdn a lsdfkh sldfj ksda flsdfh sadfjl;sadhf sadj fhasdfh klasd fask fglasfst=end of long message", "WriteTEstMessagesToLog", "WriteTestMessagesToLog");
            Msg(MessageType.ERROR, "Bitch", "WriteTEstMessagesToLog", "WriteTestMessagesToLog");
        }

        static void SendToLogDisplayControl(msgItem aMsg)
        {
            if (LogOutput != null)
                SendToDebugLogControl(aMsg);

            if (ListViewOutput != null)
                SendToUserLogViewControl(aMsg);
        }

        static void SendToUserLogViewControl(msgItem aMsg)
        {
            if (ListViewOutput == null)
                return;
            // When called off the UI thread, Invoke runs this same method on the thread that owns
            // the list view and blocks until the row is added.
            if (ListViewOutput.InvokeRequired)
            {
                AddToLog a = new AddToLog(SendToUserLogViewControl);
                ListViewOutput.Invoke(a, aMsg);
            }
            else
            {
                // A tilde inside the text is shown as " - ", so "Load~Failed" displays as "Load -
                // Failed". The detail column gets the same treatment.
                string mg = aMsg.Msg.Replace("~", " - ");
                // The message text fills the first column, using the image index from
                // getIconIndexForMessageType; detail and procedure follow as sub-items in that
                // order.
                ListViewItem w = ListViewOutput.Items.Add(mg, getIconIndexForMessageType(aMsg.MType));
                string dd = aMsg.Detail.Replace("~", " - ");
                w.SubItems.Add(dd);
                w.SubItems.Add(aMsg.ProcedureName);
            }
        }

        internal static string GetMessageTypeAsText(MessageType Mtype)
        {
            // Any value outside the enum falls through to "Unknown".
            switch (Mtype)
            {
                case MessageType.INFO:
                    return "Information";

                case MessageType.STATUS:
                    return "Status";

                case MessageType.DEBUG:
                    return "Debug";

                case MessageType.WARNING:
                    return "Warning";

                case MessageType.ERROR:
                    return "Error";

                case MessageType.EXCEPTION:
                    return "Exception";

                case MessageType.TOTAL:
                    return "Total";

                default:
                    return "Unknown";
            }
        }
        internal static int getIconIndexForMessageType(MessageType Mtype)
        {
            // Folds the types into three image indexes: 0 for STATUS, INFO and DEBUG, 1 for
            // WARNING, and 2 for ERROR and EXCEPTION.
            switch (Mtype)
            {
                case MessageType.STATUS:
                case MessageType.INFO:
                case MessageType.DEBUG:
                    return 0;

                case MessageType.WARNING:
                    return 1;

                case MessageType.ERROR:
                case MessageType.EXCEPTION:
                    return 2;

                case MessageType.TOTAL:
                    break;

                default:
                    break;
            }
            // TOTAL and any unlisted value end up here, pausing an attached debugger and then
            // using image 0.
            Debugger.Break();
            return 0;
        }

        static void SendToDebugLogControl(msgItem aMsg)
        {
            if (LogOutput == null)
                return;
            // Unlike the list view, the combo box is not marshalled. A call from another thread
            // returns without adding the entry, although the message stays in LogItems.
            if (LogOutput.InvokeRequired)
            {
                return;
            }
            else
            {
                string g = aMsg.Msg.Replace("~", " - ");
                LogOutput.Items.Add(g + "           : In Procedure " + aMsg.ProcedureName);
                // Selecting the newest item keeps the latest message visible in the combo box.
                LogOutput.SelectedIndex = LogOutput.Items.Count - 1;
            }
        }

        static void IncrementTypeCount(MessageType MType)
        {
            // STATUS, INFO and DEBUG only raise MessageCount; the three alert types also set
            // AnyAlert.
            switch (MType)
            {
                case MessageType.EXCEPTION:
                    ExceptionCount++;
                    AnyAlert = true;
                    break;

                case MessageType.ERROR:
                    ErrorCount++;
                    AnyAlert = true;
                    break;

                case MessageType.WARNING:
                    WarningCount++;
                    AnyAlert = true;
                    break;

                case MessageType.TOTAL:
                    // TOTAL is meant only for GetTypeCount queries; logging with it throws here,
                    // before MessageCount is incremented.
                    throw new Exception("Total message type assigned to a message. This is a programmer error");
            }
            MessageCount++;
        }

        static void TrackDistinctErrors(int Errnumber)
        {
            // it is possible that a vsualisation controller has expired.
            // this needs to be tracked whilst being sure that no more than one error is genuinely reported
            // this catches that.
            if (UniqueErrors.ContainsKey(Errnumber) == false)
            {
                UniqueErrors.Add(Errnumber, Errnumber);
            }
        }

        internal static bool ErrorsOccurred()
        {
            return AnyAlert;
        }

        internal static int GetTypeCount(MessageType MType)
        {
            // Returns -1 for STATUS, INFO and DEBUG because they have no counter of their own.
            // After one INFO and two WARNING messages, WARNING gives 2 and TOTAL gives 3.
            switch (MType)
            {
                case MessageType.EXCEPTION:
                    return ExceptionCount;

                case MessageType.ERROR:
                    return ErrorCount;

                case MessageType.WARNING:
                    return WarningCount;

                case MessageType.TOTAL:
                    return MessageCount;

            }
            return -1;
        }

        /* Distinct Error numbers are there for the case that something is declared invalid
         * thus it will behave in the same manner each time and only generate one message.
         *
         * If the object is readded then the interface cannot allow duplication.
         * Keeping a list of distinct errors will allow this ^^^^ to happen in the 'wanted' manner
         *
         * it is not a good way to use errors, but works until errors are better understood
         */

        internal static bool HasSpecificError(int LocalErrorNumber)
        {
            return UniqueErrors.ContainsKey(LocalErrorNumber);
        }

        /// <summary>
        /// Clears stored messages and counters, but leaves NoRepeatList and any rows already shown
        /// in the display controls.
        /// </summary>
        internal static void ClearLog()
        {
            LogItems.Clear();
            ResetCounters();
        }

        /// <summary>
        /// Leaves LogItems intact, so counting can restart while the message history stays
        /// viewable.
        /// </summary>
        internal static void ResetCounters()
        {
            ExceptionCount = 0;
            ErrorCount = 0;
            WarningCount = 0;
            MessageCount = 0;
            UniqueErrors.Clear();
            AnyAlert = false;
        }
    }



}
