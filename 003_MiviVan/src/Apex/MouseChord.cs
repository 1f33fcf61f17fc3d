/*
 * Tracks one mouse chord: a run of button presses and releases that stays open while any button is
 * held. AddEvent turns Windows mouse messages into events and appends a symbol per event to the
 * summary, so summary characters and events stay aligned one to one. The chord counts as completed
 * at the first event after which no button is down. Duration, Distance and WithinClickLimits judge
 * whether the chord was a click or a drag against system click and drag sizes. SetContext must
 * supply the window and device before cursor positions or picks are used. CurrentChord holds one
 * chord per thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Apex
{
    public partial class MouseChord
    {
        #region Events

        public class Event
        {
            public MouseButtons button;
            /// <summary>
            /// Button state after this event is applied; the value None marks where the chord
            /// completes.
            /// </summary>
            public MouseButtons buttonsDownAfter;
            public Boolean      down;
            public Int64        tick;
            public Point        PickPos;

            /// <summary>
            /// One character per event for the summary, with no up/down distinction. So a left
            /// click or drag reads "ll", as in the constants below.
            /// </summary>
            public char Symbol
            {
                get
                {
                    switch (button)
                    {
                      case MouseButtons.Left:     return 'l';
                      case MouseButtons.Middle:   return 'm';
                      case MouseButtons.Right:    return 'r';
                      case MouseButtons.XButton1: return '1';
                      case MouseButtons.XButton2: return '2';
                      default:                    return '?';
                    }
                }
            }
        }

        public const String LeftClickOrDrag   = "ll";
        public const String MiddleClickOrDrag = "mm";
        public const String RightClickOrDrag  = "rr";
        public const String X1ClickOrDrag     = "11";
        public const String X2ClickOrDrag     = "22";

        List<Event>   events;
        /// <summary>
        /// Cache for CompletedAt: null means not yet computed, and -1 means not completed. Every
        /// change to events resets it to null.
        /// </summary>
        Int32?        completedAt;
        StringBuilder summary;
        DDC           ddc;
        IDC           dc;
        Plan.View     view;
        CameraWinBits winBits;

        public MouseButtons ButtonsDown { get; private set; }

        /// <summary>
        /// Returns only the part up to and including the completing event. Example: left down, left
        /// up, right down gives "ll"; while still open it is the whole string.
        /// </summary>
        public string Summary
        {
            get
            {
                var completedAt = this.CompletedAt;
                if (completedAt < 0)
                    return summary.ToString();
                else
                    return summary.ToString(0, completedAt + 1);
                
            }
        }
        public bool Complete
        {
            get
            {
                // An empty chord counts as complete.
                if (events.Count == 0)
                    return true;
                return CompletedAt >= 0;

            }
        }

        public Int32 CompletedAt
        {
            get
            {
                if (completedAt != null)
                    return (Int32)completedAt;

                int count = events.Count;

                for (int i= 0;i< count; i++)
                {
                    Event e = events[i];
                    if (e.buttonsDownAfter == MouseButtons.None)
                    {
                        completedAt = i;
                        return i;
                    }
                }
                completedAt = -1;
                return -1;
            }
        }


        public Boolean DragDistanceReached()
        {
            // Diagonal of the system drag rectangle; for example a 4×4 size gives about 5.66
            // pixels.
            var tolerance = new Vector2(SystemInformation.DragSize.Width, SystemInformation.DragSize.Height).Length;
            return Distance >= tolerance;
        }

        /// <summary>
        /// The distance limit is a quarter of the double-click rectangle's diagonal per click; a
        /// 4×4 size gives about 1.41 pixels per click. The time limit is half of DoubleClickTime
        /// per click, using integer division, so 500 ms gives 250 ms per click. A clickCount of 0
        /// skips the time check. A chord over time still counts as within limits while the window
        /// needs painting.
        /// </summary>
        public Boolean WithinClickLimits(Plan.View planView,int clickCount=1)
        {
            // distance
            var diagonal = new Vector2(SystemInformation.DoubleClickSize.Width, SystemInformation.DoubleClickSize.Height).Length / 2;
            if (Distance >= diagonal / 2 * Math.Max(1, clickCount))
                return false;

            // time
            if (clickCount != 0 && Duration * 1000 > SystemInformation.DoubleClickTime/2*clickCount)
            {
                if (winBits.NeedsPainting)
                    return true;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Seconds from the first event to the completing event. If the chord is still open, it
        /// measures to now, so the value keeps growing while buttons are held.
        /// </summary>
        public Double Duration
        {
            get
            {
                if (events.Count < 1)
                    return 0;

                int cap = CompletedAt;

                Int64 currentTick = cap >= 0 ? events[cap].tick : Stopwatch.GetTimestamp();
                return (Double)(currentTick - events[0].tick) / Stopwatch.Frequency;
            }
        }

        /// <summary>
        /// How far in pixels the cursor is from where the chord began; 0 before any event.
        /// </summary>
        public double Distance => events.Any() ? Math.Sqrt(Math.Pow(CursorPos.X - events[0].PickPos.X, 2) + Math.Pow(CursorPos.Y - events[0].PickPos.Y, 2)) : 0;

        /// <summary>
        /// Moves the measuring origin to the current cursor, so Distance restarts from zero without
        /// dropping any events.
        /// </summary>
        internal void ResetDistance()
        {
            if (events.Any())
                events[0].PickPos = CursorPos;
        }

        /// <summary>
        /// Each thread sees its own value, which is null until that thread sets it.
        /// </summary>
        static ThreadLocal<MouseChord> currentChord = new ThreadLocal<MouseChord>();
        public static MouseChord CurrentChord
        {
            get
            {
                return currentChord.Value;
            }

            set
            {
                currentChord.Value = value;
            }
        }

        public MouseChord()
        {
            Reset();
        }

        /// <summary>
        /// Converts the screen cursor position into client coordinates of the window given to
        /// SetContext.
        /// </summary>
        private Point CursorPos
        {
            get
            {
                return winBits.PointToClient(Cursor.Position);
            }
        }

        public void Reset()
        {
            events = new List<Event>();
            completedAt = null;
            summary = new StringBuilder();
            ButtonsDown = MouseButtons.None;
        }


        /// <summary>
        /// Messages outside the listed button codes add no event, but a pick is still made. The
        /// pick runs only once SetContext has supplied a device, and it uses the passed winBits
        /// rather than the stored one.
        /// </summary>
        internal PickInfo AddEvent(Message msg, Point pick, CameraWinBits  winBits)
        {
            Event newEvent = new Event()
            {
                tick = Stopwatch.GetTimestamp(),
                PickPos = pick
            };

            // For the X-button messages, a high word of 1 in wParam means XButton1; any other
            // value is taken as XButton2.
            MouseButtons mbX = (msg.WParam.ToInt32() >> 16 == 1 ? MouseButtons.XButton1 : MouseButtons.XButton2);

            switch (msg.Msg)
            {
                case 0x201: // left down
                    Track(newEvent, MouseButtons.Left, true);
                    break;
                case 0x202: // left up
                    Track(newEvent, MouseButtons.Left, false);
                    break;

                case 0x207: // middle down
                    Track(newEvent, MouseButtons.Middle, true);
                    break;
                case 0x208: // middle up
                    Track(newEvent, MouseButtons.Middle, false);
                    break;

                case 0x204: // right down
                    Track(newEvent, MouseButtons.Right, true);
                    break;
                case 0x205: // right up
                    Track(newEvent, MouseButtons.Right, false);
                    break;

                case 0x20B: // X down
                    Track(newEvent, mbX, true);
                    break;
                case 0x20C: // X up
                    Track(newEvent, mbX, false);
                    break;
            }

            PickInfo pickInfo = new PickInfo(pick, true);

            if (dc != null)
                ddc.Pick(dc, view.Plan, ref pickInfo, winBits.NeedsPainting);
            
            return pickInfo;
        }

        /// <summary>
        /// Pressing a button that is already down, or releasing one that is already up, records
        /// nothing. This keeps each press paired with at most one release.
        /// </summary>
        void Track(Event e, MouseButtons button, Boolean down)
        {
            // ignore presses of buttons already down and releases of buttons already up

            if (down)
            {
                if ((ButtonsDown & button) != MouseButtons.None)
                    return;

                ButtonsDown |= button;
            }
            else
            {
                if ((ButtonsDown & button) == MouseButtons.None)
                    return;

                ButtonsDown &= ~button;
            }
            e.down = down;
            e.button = button;
            e.buttonsDownAfter = ButtonsDown;
            events.Add(e);
            completedAt = null;
            summary.Append(e.Symbol);
        }

        internal void SetContext(DDC ddc, IDC dc, Plan.View view, CameraWinBits winBits)
        {
            this.ddc = ddc;
            this.dc = dc;
            this.view = view;
            this.winBits = winBits;
        }

        /// <summary>
        /// Walks back from the last event, clearing a button on its press and setting it on its
        /// release. The first point where no button remains marks a self-contained trailing
        /// sub-chord, and its symbols are returned. Example: left held, then right down, right up
        /// gives "lrr", and the result is "rr". It returns "" when the last event is a press.
        /// </summary>
        public String LastSubChordSummary
        {
            get
            {
                int lastEventIndex = events.Count;
                MouseButtons buttonsSeen = MouseButtons.None;

                // build reverse cumulative mouseButton state
                while (lastEventIndex > 0)
                {
                    lastEventIndex--;
                    if (events[lastEventIndex].down)
                        buttonsSeen &= ~events[lastEventIndex].button;
                    else
                        buttonsSeen |= events[lastEventIndex].button;

                    if (buttonsSeen == MouseButtons.None)
                    {
                        if (lastEventIndex == events.Count - 1) // single event chord
                            break;

                        return summary.ToString().Substring(lastEventIndex);
                    }
                }

                return "";
            }
        }

        /// <summary>
        /// Removes the same trailing sub-chord that LastSubChordSummary finds, from both summary
        /// and events, relying on their one-to-one alignment. It returns false for a completed
        /// chord, when the last event is a press, or when no such sub-chord exists.
        /// </summary>
        internal Boolean ForgetLastSubChord()
        {
            if (CompletedAt >= 0)
                return false;
            int lastEventIndex = events.Count;
            MouseButtons buttonsSeen = MouseButtons.None;

            // build reverse cumulative mouseButton state
            while (lastEventIndex > 0)
            {
                lastEventIndex--;
                if (events[lastEventIndex].down)
                    buttonsSeen &= ~events[lastEventIndex].button;
                else
                    buttonsSeen |= events[lastEventIndex].button;

                if (buttonsSeen == MouseButtons.None)
                {
                    if (events.Count == lastEventIndex + 1) // single event chord
                        break;

                    summary.Remove(lastEventIndex, events.Count - lastEventIndex);
                    events.RemoveRange(lastEventIndex, events.Count - lastEventIndex);
                    completedAt = null;
                    return true;
                        
                }


            }
            return false;
        }

        /// <summary>
        /// Only events[0].PickPos feeds Distance, so this changes Distance only when the last event
        /// is also the first. Last throws on an empty chord.
        /// </summary>
        internal void PreventContextMenu()
        {
            events.Last().PickPos.X = Int32.MaxValue;
        }
        #endregion
    }
}
