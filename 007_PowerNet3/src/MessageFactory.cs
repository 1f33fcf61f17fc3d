/*
 * Shows short message forms, owned by the main form, in up to six fixed slots stacked upward from
 * the bottom right of the chart panel. RequestFadeMessage takes the lowest free slot, shows the
 * form and places it. When the form raises RequestRelease, its slot is freed and, if its event
 * arguments ask for it, RequestShowMessageLog is raised.
 */
using PowerNet3.User_Controls;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PowerNet3
{
    public class MessageFactory
    {
        public delegate void DisplayFormDeligate(int Slot, frm_msg newForm);

        internal event EventHandler RequestShowMessageLog;

        private const int MaxSlot = 6;
        /// <summary>
        /// A null entry marks a free slot. MessageForm_Closing uses the index stored in each form's
        /// SlotNumber to find the entry to clear.
        /// </summary>
        private frm_msg[] ActiveForms = new frm_msg[MaxSlot];
        private frm_Main ParentForm = null;

        public MessageFactory(frm_Main Parent)
        {
            ParentForm = Parent;
        }

        internal bool RequestFadeMessage(string Title, string msg, Logging.MessageType style)
        {
           // Returns false without showing anything when all six slots are taken. It also returns
           // false when Show throws, in which case the slot is released again.
           int NextSlot = NextFreeSlot();
            if (NextSlot < 0) return false;

            frm_msg n = new frm_msg();
            n.SlotNumber = NextSlot;
            n.SetMessage(Title,msg, style);
            n.RequestRelease += new EventHandler(MessageForm_Closing);
            ActiveForms[NextSlot] = n;

            try
            {
                n.Show(ParentForm);
            }
            catch (Exception)
            {
                ActiveForms[NextSlot] = null;
                return false;
            }

            n.Location = GetLocationForSlot(n, NextSlot);
            return true;
        }

        private int NextFreeSlot()
        {
            for (int n = 0; n < MaxSlot; n++)
            {
                if (ActiveForms[n] == null) return n; //Empty space
            }
            return -1; //No free slots
        }

        private void MessageForm_Closing(object sender, EventArgs e)
        {
            // The slot is freed before the arguments are checked, so it becomes reusable whatever
            // arguments arrive.
            ActiveForms[((frm_msg)sender).SlotNumber] = null;
            MessageEventArgs ExArgs = e as MessageEventArgs;
            if (ExArgs == null) return; //No semaphore
           if (ExArgs.ShowMessageLog) RequestShowMessageLog.Invoke(this, null);
        }

        /// <summary>
        /// Locates client area at bottom of chart drawing area.
        /// </summary>
        private Point GetLocationForSlot(frm_msg NewItem, int SlotNumber)
        {
            Rectangle ParentDetails = ParentForm.DesktopBounds;
            Rectangle ChartArea = ParentForm.splitContainer_LR.Panel1.ClientRectangle;

            // x puts the form's right edge 10 pixels inside the chart panel width, and y stacks
            // slots upward starting 40 pixels above the panel height. For example, with bounds at
            // (100,50), a panel of 800x600 and a form of 300x80, slot 0 lands at (590,530) and
            // slot 1 at (590,450).
            Point p = new Point(ParentDetails.Left + ChartArea.Width - NewItem.Width - 10,
                ParentDetails.Top + ChartArea.Height - 40 - NewItem.Height * (SlotNumber + 1));

            return p;
        }
    }
}
