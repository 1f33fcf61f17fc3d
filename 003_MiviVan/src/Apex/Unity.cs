/*
 * Unity starts a separate viewer process and talks to it over a named pipe. Launch lays out the
 * split container according to CurrentMode, which the static constructor reads from the registry.
 * It then starts a long-running task that creates the pipe server, waits for a connection,
 * releases Launch and reads packets made of a length and a payload. Screenshot replies reach
 * RequestAndProcessScreenShot through screenShotPacket and screenShotReady; other packets are
 * queued and drained on the main synchronization context. When embedded, the viewer's child window
 * receives forwarded messages, activation and resizes. SweptDirectrix builds swept-solid faces,
 * and MemoryMappedStuff writes a double to named shared memory and reads it back.
 */
using static Apex.DirectX;
using MiviVan;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.IO.Pipes;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using static Apex.Geometry;
using static Apex.Win32;
using PointF = System.Drawing.PointF;
using RectangleF = System.Drawing.RectangleF;
using Size = System.Drawing.Size;

#region import api specific

using View = Apex.Plan.View;

#endregion

namespace Apex
{
    public partial class Unity
    {
        /// <summary>
        /// Layout of the viewer next to the plan view. The numeric values 0 to 3 are what the
        /// registry stores, and InitUnityMode rejects anything outside that range.
        /// </summary>
        public enum Mode
        {
            UnityOnly,
            ApexOnly,
            SideBySide,
            AsEditorPane,

            /// <summary>
            /// Alias of ApexOnly's value rather than a fifth mode. Missing or out-of-range registry
            /// values fall back to it.
            /// </summary>
            Default = ApexOnly
        }

        /// <summary>
        /// Server end of the pipe. The pipe task creates it, and ClosePipe disposes it and sets it
        /// to null, so readers check for null first.
        /// </summary>
        private NamedPipeServerStream pipe;
        /// <summary>
        /// Captured from the thread that constructs the instance. The pipe task posts
        /// ProcessPackets back to it, and NoisyWait10Secs compares against it.
        /// </summary>
        private readonly SynchronizationContext mainSyncContext = SynchronizationContext.Current;

        /// <summary>
        /// Stays zero until LaunchUnityProcess finds a child window under the parent panel. That
        /// method loops until this is non-zero.
        /// </summary>
        private nint unityWindow = IntPtr.Zero;
        private View planView;
        private Process process;
        private NativeWindow nativeWindow;
        private Control parent;
        /// <summary>
        /// True only for SideBySide and UnityOnly, and cleared again when no process starts.
        /// ForwardMessage, ActivateWindow and Resize do nothing while it is false.
        /// </summary>
        private bool embedded;

        public nint Window => unityWindow;

        /// <summary>
        /// Numbers instances from 1 upward. It appears only in ToString, to tell instances apart in
        /// log lines.
        /// </summary>
        private int instance;
        private static int instanceCount;

        /// <summary>
        /// The pipe task accepts a packet of type Answer only while this has a value; otherwise it
        /// logs the packet and ends the read loop.
        /// </summary>
        public PacketCommand? currentQuestion = null;
        private ConcurrentDictionary<PacketCommand, ReadPacket>
            repliesFromUnity = new ConcurrentDictionary<PacketCommand, ReadPacket>();

        /// <summary>
        /// Every incoming packet except Screenshot and Quit ends up here. The pipe task fills it on
        /// its own thread, and ProcessPackets empties it on the main context.
        /// </summary>
        private ConcurrentQueue<ReadPacket> packetsFromUnity
            = new ConcurrentQueue<ReadPacket>();

        /// <summary>
        /// Each read removes one packet. TryDequeue leaves the out value at its default when the
        /// queue is empty, so this returns null, which is how ProcessPackets knows to stop.
        /// </summary>
        public ReadPacket NextPacket
        {
            get
            {
                packetsFromUnity.TryDequeue(out var next);
                return next;
            }
        }

        /// <summary>
        /// Blocks until the connected client has read everything written to the pipe.
        /// </summary>
        public void Drain() => pipe.WaitForPipeDrain();

        public override string ToString() => $"Unity[{instance}] ";

        /// <summary>
        /// Always throws. The pipe task calls it inside a try so that the message is built once and
        /// logged in the catch.
        /// </summary>
        private static void WriteAndThrow(string s) => throw new Exception(s);

        public Unity()
        {
            // Interlocked gives distinct numbers even when instances are constructed on different
            // threads at once.
            instance = Interlocked.Increment(ref instanceCount);
        }

        /// <summary>
        /// Set by ActivateWindow(true) to the last embedded instance that was activated.
        /// Deactivating does not clear it.
        /// </summary>
        public static Unity ActiveUnityInstance = null;

        /// <summary>
        /// Static, so it totals across all instances. Each delivery adds 4 for the length prefix
        /// plus the payload length.
        /// </summary>
        internal static int bytesWrittenEver = 0;

        // might be faster to keep a pool of packets around to use for sending.
        // gosh knows how deep the buffering goes the minute anything leaves
        // this process, but I doubt it's very efficient.
        public void DeliverAndDispose(
            MemoryStream mem,
            PacketCommand command,
            PacketType type)
        {
            // GetBuffer returns the whole backing array, which can be longer than what was
            // written, so the length sent comes from Position. For example, 10 bytes written into
            // a buffer grown to 256 send a prefix of 10 and 10 bytes.
            var bytes = mem.GetBuffer();

            var length = (int)mem.Position;
            // Position is a long; a value above int.MaxValue turns negative in the cast, and then
            // the whole buffer length is sent instead.
            if (length < 0) { length = bytes.Length; }

            // Framing is a 4-byte length in this machine's byte order, followed by the payload.
            // The pipe task reads incoming packets with the same layout.
            pipe.Write(BitConverter.GetBytes(length), 0, sizeof(int));
            bytesWrittenEver += 4;
            pipe.Write(bytes, 0, length);
            bytesWrittenEver += length;
            pipe.Flush();

            // The stream is disposed here, so callers hand it over and must not use it afterwards.
            mem.Dispose();
        }

        private void RegisterRawInput(nint window, ushort deviceType, bool enable)
        {
            // Registers or removes one raw-input device on the generic desktop usage page, with
            // the given usage. Removal uses RIDEV_REMOVE with a null target window, as
            // RegisterRawInputDevices expects. On failure, the Win32 error is shown in a message
            // box rather than thrown.
            if (!RegisterRawInputDevices(
                new RAWINPUTDEVICE[]
                {
                    new RAWINPUTDEVICE()
                    {
                        usUsagePage = 0x01,
                        usUsage = deviceType,
                        dwFlags = enable ? 0 : RIDEV_REMOVE,
                        hwndTarget = enable ? window : IntPtr.Zero,
                    },
                }, 1,
                Marshal.SizeOf(typeof(RAWINPUTDEVICE))))
            {
                int err = Marshal.GetLastWin32Error();
                MessageBox.Show($"RegisterRawInputDevices {deviceType} {enable}, err {err}");
            }
        }

        // specify window.Handle if you want to receive WM_INPUT messages 
        // directly in Unity regardless of whether it has captured the mouse
        private void DisableWM_INPUT(ushort deviceType) =>
            RegisterRawInput(IntPtr.Zero, deviceType, enable: false);

        /// <summary>
        /// Removes any existing registration for the device, then registers it again with a null
        /// target, so WM_INPUT goes to whichever window has keyboard focus.
        /// </summary>
        private void EnableWM_INPUT(ushort deviceType, nint window = default)
        {
            DisableWM_INPUT(deviceType);
            RegisterRawInput(IntPtr.Zero, deviceType, enable: true);
        }

        /// <summary>
        /// SendMessage blocks until the viewer's window procedure returns. With respectFocus, the
        /// message goes out only while the viewer window holds focus, and nothing is sent at all
        /// when not embedded.
        /// </summary>
        internal void ForwardMessage(Message m, bool respectFocus = false)
        {
            if (respectFocus && GetFocus() != unityWindow)
            {
                return;
            }

            if (embedded)
            {
                SendMessage(unityWindow, (uint)m.Msg, m.WParam, m.LParam);
            }
        }

        /// <summary>
        /// The currently active window is passed as the lParam of WM_ACTIVATE. Activating also
        /// gives the viewer window keyboard focus and makes this the active instance.
        /// </summary>
        internal void ActivateWindow(bool activate)
        {
            const uint WM_ACTIVATE = 0x0006;

            if (embedded)
            {
                var handle = GetActiveWindow();
                if (activate)
                {
                    SendMessage(unityWindow, WM_ACTIVATE, WA_ACTIVE, handle);
                    SetFocus(unityWindow);
                    ActiveUnityInstance = this;
                }
                else
                {
                    SendMessage(unityWindow, WM_ACTIVATE, WA_INACTIVE, handle);
                }
            }
        }

        /// <summary>
        /// Size of the viewer window's screen rectangle, with width as right minus left and height
        /// as bottom minus top.
        /// </summary>
        internal Size GetWindowSize()
        {
            GetWindowRect(unityWindow, out var rc);
            return new Size(rc.Right - rc.Left, rc.Bottom - rc.Top);
        }

        /// <summary>
        /// Runs from the panel's SizeChanged handler. The mismatch check skips MoveWindow when the
        /// viewer already fills the parent. After a move, the window is placed at the parent's
        /// origin at the parent's size and reactivated.
        /// </summary>
        internal void Resize()
        {
            if (embedded)
            {
                GetWindowRect(unityWindow, out var rc);

                var width = rc.Right - rc.Left;
                var height = rc.Bottom - rc.Top;
                var mismatch = width != parent.Width || height != parent.Height;

                if (mismatch)
                {
                    General.ConsoleWriteLine("unity resizing. there might be a hang here if the editor is running too");
                    MoveWindow(unityWindow, 0, 0, parent.Width, parent.Height, true);
                    General.ConsoleWriteLine("unity resized");
                    ActivateWindow(activate: true);
                }
            }
        }

        /// <summary>
        /// Asks the process to close its main window, allows one second, then kills it repeatedly
        /// until HasExited reports true. Any exception along the way is passed to Ignore instead of
        /// propagating.
        /// </summary>
        internal void CloseOrKill()
        {
            try
            {
                if (process != null)
                {
                    process.CloseMainWindow();
                    Thread.Sleep(1000);
                    while (!process.HasExited)
                    {
                        process.Kill();
                    }
                }
            }
            catch (Exception e)
            {
                e.Ignore();
            }
        }

        /// <summary>
        /// Peeks without consuming any data. It returns 0 when there is no pipe or the peek fails,
        /// so the polling loops in the pipe task simply keep waiting. It logs once more than half
        /// the buffer size, 4,000,000 bytes, is waiting.
        /// </summary>
        private uint BytesAvailableToRead
        {
            get
            {
                uint lpTotalBytesAvail = 0;
                if (
                    (pipe != null) &&
                    PeekNamedPipe(pipe.SafePipeHandle.DangerousGetHandle(), IntPtr.Zero, 0, IntPtr.Zero, ref lpTotalBytesAvail, IntPtr.Zero)
                )
                {
                    if (lpTotalBytesAvail > pipeBufferSize / 2)
                    {
                        General.ConsoleWriteLine($"{this} pipe buffer has {lpTotalBytesAvail} unread bytes");
                    }

                    return lpTotalBytesAvail;
                }
                return 0;
            }
        }

        /// <summary>
        /// Loads CurrentMode from the registry before the class is first used.
        /// </summary>
        static Unity() { InitUnityMode(); }

        const string regSubkey = @"SOFTWARE\Mirilio\Powerproject Teamplan\1.0\Bim\";
        const string regSetting = "BimViewerMode";

        /// <summary>
        /// Returns an empty string when the subkey or the value is missing, so callers only have to
        /// test the length.
        /// </summary>
        public static string GetParamString(Microsoft.Win32.RegistryKey key, string subkey, string value_name)
        {
            var str = "";
            var rkey = key.OpenSubKey(subkey);
            if (rkey != null)
            {
                str = rkey.GetValue(value_name, "").ToString();
            }
            return str;
        }

        /// <summary>
        /// Returns -1 when the value is absent. A stored string that is not an integer makes
        /// Convert.ToInt32 throw.
        /// </summary>
        public static int GetUserParamInt(string subkey, string value_name)
        {
            var paramval = -1;
            var paramstr = GetParamString(Microsoft.Win32.Registry.CurrentUser, subkey, value_name);
            if (paramstr.Length > 0)
            {
                paramval = Convert.ToInt32(paramstr);
            }
            return paramval;
        }

        /// <summary>
        /// Opens or creates the subkey as writable and stores the int, which the registry API
        /// writes as a DWORD. It returns false for a null key or any exception, and true otherwise.
        /// </summary>
        public static bool SetUserParamInt(string subkey, string value_name, int value)
        {
            try
            {
                var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(subkey, true);

                if (key == null)
                {
                    return false;
                }

                key.SetValue(value_name, value);
            }
            catch
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// A missing value reads as -1 and, like 4 or 7, is replaced by Default. For example, 2
        /// gives SideBySide.
        /// </summary>
        public static void InitUnityMode()
        {
            var nMode = GetUserParamInt(regSubkey, regSetting);
            if (nMode < 0 || nMode > 3) { nMode = (int)Mode.Default; }
            CurrentMode = (Mode)nMode;
        }

        /// <summary>
        /// The in-memory mode changes even when the registry write fails, because the result of
        /// SetUserParamInt is not checked.
        /// </summary>
        public static void SetUnityMode(Mode mode)
        {
            CurrentMode = mode;
            SetUserParamInt(regSubkey, regSetting, (int)mode);
        }

        public static Mode CurrentMode;
        /// <summary>
        /// Returns null for ApexOnly before any pipe exists. Otherwise it starts the pipe task,
        /// launches the viewer when embedded, and blocks until the pipe task reports a connection.
        /// </summary>
        internal static Unity Launch(View planView)
        {
            Panel unityContainer = null;
            Unity unity;

            switch (CurrentMode)
            {
                // The viewer takes Panel1 as its parent, and the plan side in Panel2 is collapsed.
                case Mode.UnityOnly:
                    SplitContainer panel2 = planView.EmbeddableViewerControl.SplitContainer;
                    unityContainer = panel2.Panel1;
                    panel2.Width = 0;
                    panel2.Panel2Collapsed = true;

                    unity = new Unity()
                    {
                        planView = planView,
                        parent = unityContainer,
                    };
                    break;
                // No viewer at all: the viewer side is hidden, and the method returns before any
                // instance or pipe is created.
                case Mode.ApexOnly:
                    planView.EmbeddableViewerControl.SplitContainer.Panel2Collapsed = true;
                    return null;

                // Panel1 is collapsed and no parent is set. The embedded flag is then false, so no
                // process is launched and the pipe waits for a viewer started elsewhere.
                case Mode.AsEditorPane:
                    SplitContainer panel = planView.EmbeddableViewerControl.SplitContainer;
                    panel.Width = 0;
                    panel.Panel1Collapsed = true;

                    unity = new Unity()
                    {
                        planView = planView
                    };
                    break;

                // Also covers SideBySide: the viewer sits in Panel1 and the splitter starts
                // halfway across.
                default:
                    SplitContainer panel3 = planView.EmbeddableViewerControl.SplitContainer;
                    unityContainer = panel3.Panel1;
                    panel3.SplitterDistance = panel3.Width / 2;

                    unity = new Unity()
                    {
                        planView = planView,
                        parent = unityContainer
                    };
                    break;
            }

            // A new GUID per launch gives every connection its own pipe name. The name reaches the
            // viewer through the -pipe argument.
            string pipeName = @"cake" + Guid.NewGuid().ToString();

            // loop until connect
            const int maxInstances = 1;

            // create a pipe and wait for unity to connect
            // dispose the pipe when done
            var ready = new AutoResetEvent(false);

            // Cancelled only on the branch that gives up without a process, which aborts the wait
            // for a connection.
            CancellationTokenSource cancelSource = new CancellationTokenSource();

            Task pipeManager = new Task(
                async delegate ()
                {
                    // The pipe's access control holds a single allow rule, for read and write, for
                    // the account running this process.
                    PipeSecurity ps = new PipeSecurity();
                    var su = WindowsIdentity.GetCurrent().User;
                    var ntAccount = su.Translate(typeof(NTAccount));
                    ps.AddAccessRule(new PipeAccessRule(ntAccount, PipeAccessRights.ReadWrite, System.Security.AccessControl.AccessControlType.Allow));

                    // True means a fresh server must be created and connected. It becomes false
                    // once a client connects.
                    bool needToInit = true;

                    while (true)
                    {
                        if (needToInit)
                        {
                            General.ConsoleWriteLine(pipeName ?? "");
                            // Single instance, byte mode, with both buffers at pipeBufferSize.
                            unity.pipe = new NamedPipeServerStream(
                                        $@"\\.\{pipeName}", 
                                        PipeDirection.InOut, 
                                        maxInstances, 
                                        PipeTransmissionMode.Byte, 
                                        PipeOptions.None, 
                                        pipeBufferSize,
                                        pipeBufferSize, ps);
                            try
                            {
                                // Wait takes the same token, so a cancellation surfaces as an
                                // exception in the catch below. That path closes the pipe and
                                // leaves the loop.
                                var task = unity.pipe.WaitForConnectionAsync(cancelSource.Token);
                                Stopwatch stopwatch = Stopwatch.StartNew();
                                task.Wait(cancelSource.Token);
                                General.ConsoleWriteLine($"connection task status {task.Status} after wait of {stopwatch.ElapsedMilliseconds * 0.001} secs");

                                if (!unity.PipeConnected)
                                {
                                    General.ConsoleWriteLine($"pipe isn't connected");
                                }

                                if (task.Status == TaskStatus.Canceled)
                                {
                                    General.ConsoleWriteLine("connection task cancelled");
                                    unity.ClosePipe();
                                    break;
                                }
                            }
                            catch (Exception exception)
                            {
                                var ie = exception.InnerException;
                                unity.ClosePipe();
                                break;
                            }

                            // The ready event is set only after a real connection, which releases
                            // Launch from its WaitOne.
                            if (unity.PipeConnected)
                            { 
                                needToInit = false;

                                ready.Set();

                            }
                        }

                        // Polls every 4 ms until the 4-byte length is buffered. A disconnect while
                        // waiting ends the whole loop.
                        var disconnected = false;
                        while (unity.BytesAvailableToRead < sizeof(int))
                        {
                            await Task.Delay(4);
                            if (!unity.PipeConnected) { disconnected = true; break; }
                        }
                        if (disconnected) { break; }

                        // The length is read as unsigned. The second poll then waits until the
                        // entire payload is buffered, so the Read that follows has it all
                        // available.
                        var lenBuffer = new byte[sizeof(int)];
                        unity.pipe.Read(lenBuffer, 0, lenBuffer.Length);
                        var packetSize = BitConverter.ToUInt32(lenBuffer, 0);

                        while (unity.BytesAvailableToRead < packetSize)
                        {
                            await Task.Delay(4);
                            if (!unity.PipeConnected) { disconnected = true; break; }
                        }
                        if (disconnected) { break; }

                        var bytes = new byte[packetSize];
                        unity.pipe.Read(bytes, 0, bytes.Length);
                        ReadPacket readPacket = new ReadPacket(bytes);

                        // Quit closes the pipe and leaves the read loop.
                        if (readPacket.Command == PacketCommand.Quit)
                        {
                            unity.ClosePipe();
                            needToInit = true;
                            break;
                        }

                        // Screenshot replies skip the queue: the packet is parked in
                        // screenShotPacket and the manual-reset event wakes
                        // RequestAndProcessScreenShot. The event stays set until that method
                        // resets it.
                        if (readPacket.Command == PacketCommand.Screenshot)
                        {
                            unity.screenShotPacket = readPacket;
                            unity.screenShotReady.Set();
                        }
                        else
                        {
                            // An Answer packet is only legal while currentQuestion is set;
                            // anything else here is logged and ends the pipe task.
                            if ((!unity.currentQuestion.HasValue)
                                && readPacket.PacketType == PacketType.Answer) // see WritePacket.Deliver
                            {
                                try
                                {
                                    WriteAndThrow($"{unity}: didn't expect an answer here as not inside a question. {readPacket}");
                                }
                                catch (Exception e)
                                {
                                    General.ConsoleWriteLine(e.Message);
                                    break;
                                }
                            }

                            // One ProcessPackets call is posted per packet. A call that finds the
                            // queue already emptied by an earlier one sees null at once and
                            // returns.
                            unity.packetsFromUnity.Enqueue(readPacket);

                            unity.mainSyncContext.Post(_ =>
                            {
                                unity.ProcessPackets();
                            }, null);

                        }
                    }
                    // Every way out of the loop ends here. This also disposes screenShotReady, so
                    // later screenshot requests return false.
                    unity.ClosePipe();

                    General.ConsoleWriteLine("end of pipe");

                },
                cancelSource.Token,
                TaskCreationOptions.LongRunning);

            pipeManager.Start();

            // Decided after the pipe task has started. ApexOnly has already returned, so only
            // SideBySide and UnityOnly embed.
            unity.embedded = CurrentMode == Mode.SideBySide || CurrentMode == Mode.UnityOnly;

            if (unity.embedded)
            {
                LaunchUnityProcess(planView, unity, pipeName);

                // No process started: the viewer panel is collapsed and the instance stops being
                // embedded. The container is disposed only when the viewer control is not a
                // separate control.
                if (unity.process == null)
                {
                    General.ConsoleWriteLine("Nothing launched, falling back...");
                    unity.embedded = false;

                    if (!planView.EmbeddableViewerControl.SeparateControl)
                    {
                        unityContainer?.Dispose();
                    }
                    SplitContainer panel = planView.EmbeddableViewerControl.SplitContainer;
                    panel.Width = 0;
                    panel.Panel1Collapsed = true;
                }
            }

            // Also reached for AsEditorPane. The first branch keeps the pipe listening for a
            // viewer started by hand. The second cancels the pipe task and returns null.
            if (unity.process == null)
            {
                if (BoolExtensions.AvoidingCompileError(true))
                {
                    General.ConsoleWriteLine("Waiting for project to be run in the Unity editor");
                    unity.embedded = false;
                }
                else
                {
                    cancelSource.Cancel();
                    return null;
                }
            }

            // Blocks the calling thread until the pipe task has a connected client.
            ready.WaitOne();

            return unity;
        }
#region synchronous messaging between cake and unity

        public delegate void TextureAction(nint sharedTextureHandle);

        /// <summary>
        /// Waits in one-second slices, logging each miss, and returns false after the tenth. For
        /// example, a signal at 2.5 s logs twice and returns true. When called from a thread other
        /// than the main context, it first runs the same wait on the main context through Send,
        /// which blocks until that wait finishes, and then waits on the current thread.
        /// </summary>
        private bool NoisyWait10Secs(ManualResetEvent handle)
        {
            if (SynchronizationContext.Current != mainSyncContext)
            {
                Msg.Log("contexts differ, switching");
                mainSyncContext.Send(_ =>
                    {
                        NoisyWait10Secs(handle);
                    }, null);
            }

            var seconds = 0;
            // We won't wait forever, just 10 seconds
            const int interval = 1000;
            while (!handle.WaitOne(interval))
            {
                seconds++;
                Msg.Log($"{handle.GetType().Name} still waiting after {seconds} second(s)");

                if (seconds >= 10)
                {
                    return false;
                }
            }
            return true;
        }

#endregion

        /// <summary>
        /// Used for both pipe buffers. Half of it is the threshold at which BytesAvailableToRead
        /// starts logging.
        /// </summary>
        static int pipeBufferSize = 8000000;

        /// <summary>
        /// Prefers a shortcut next to this program and otherwise uses an executable in a subfolder.
        /// The arguments name the pipe, this process, the plan view's handle and, when embedded,
        /// the parent panel's handle; this process's full command line is appended after them. Any
        /// exception, including a missing file, leaves unity.process null, and Launch treats that
        /// as nothing launched.
        /// </summary>
        static void LaunchUnityProcess(View planView, Unity unity, string pipeName)
        {
            try
            {
                string optional = "";
                if (unity.embedded)
                { 
                    optional = $"-parentHWND {unity.parent.Handle.ToInt64()}";
                }

                var pinfo = new ProcessStartInfo()
                {

                    WindowStyle = unity.embedded ? ProcessWindowStyle.Normal : ProcessWindowStyle.Normal,
                    CreateNoWindow = unity.embedded, // usually you want false for this
                    UseShellExecute = true // this must be true to use WindowStyle
                };

                string unityFilename = AppContext.BaseDirectory + "UnityViewer.lnk";
                if (!System.IO.File.Exists(unityFilename))
                {
                    unityFilename = Path.Combine(AppContext.BaseDirectory, @"UnityViewer\Active4D.exe");
                }
                pinfo.FileName = unityFilename;
                string[] runThese = new string[]
                {
                    $"-pipe:{pipeName}",
                    $"-processID:{System.Diagnostics.Process.GetCurrentProcess().Id}",
                    $"-planView:{planView.Handle.ToInt64()}",
                    $"{optional}", // if -parentHWND is specified at all it must be followed eventually with another handle for the parent
                };

                pinfo.Arguments = string.Join(" ", runThese) + " " + System.Environment.CommandLine;
                General.ConsoleWriteLine("Trying to run Unity executable at " + pinfo.FileName);
                unity.process = Process.Start(pinfo);

                if (unity.process != null)
                {
                    // Waits until the started process is idle for input before any search for its
                    // window begins.
                    unity.process.WaitForInputIdle();
                    
                    if (unity.embedded)
                    {
                        // Repeats until a child window of the panel appears, yielding the thread
                        // with Sleep(0) between attempts. The callback returns 1, which lets
                        // enumeration continue, so with several children the setup runs for each
                        // and the last one seen becomes unityWindow.
                        int attempts = 0;
                        do
                        {
                            EnumChildWindows(
                                unity.parent.Handle,
                                delegate (IntPtr hwnd, IntPtr lparam)
                                {
                                    unity.unityWindow = hwnd;

                                    if (planView.EmbeddableViewerControl.SplitContainer is SplitContainer panel2)
                                    {
                                        // Keeps the viewer window sized to Panel1 whenever the
                                        // panel changes size.
                                        panel2.Panel1.SizeChanged += (obj, eventArgs) => unity.Resize();
                                    }

                                    unity.EnableWM_INPUT(6);
                                    planView.DDC.dc.PauseRawMouseInput(); // no cake-side mouse moves. bvm 0+1
                                    unity.ActivateWindow(true);
                                    return 1;
                                },
                                IntPtr.Zero);

                            if (++attempts > 1)
                            {
                                General.ConsoleWriteLine("Unity window hasn't show up yet, trying again");
                                Thread.Sleep(0);
                            }
                        } while (unity.unityWindow == IntPtr.Zero);
                    }
                }
            }
            catch (System.IO.FileNotFoundException)
            {
            }
            catch (Exception e)
            {
                e.Ignore();
            }
        }

        /// <summary>
        /// Written by the pipe task, then read and cleared by RequestAndProcessScreenShot once the
        /// event fires.
        /// </summary>
        ReadPacket screenShotPacket;
        bool PipeConnected { get => pipe != null && pipe.IsConnected; }

        /// <summary>
        /// The null checks and nulling make repeated calls harmless. It runs from the pipe task on
        /// every exit path.
        /// </summary>
        void ClosePipe()
        {
            if (pipe != null)
            {
                pipe.Dispose();
                pipe = null;
            }

            if (screenShotReady != null)
            {
                screenShotReady.Dispose();
                screenShotReady = null;
            }
        }

        /// <summary>
        /// Manual reset, so the signal survives until RequestAndProcessScreenShot resets it, even
        /// if no wait is pending when it fires.
        /// </summary>
        ManualResetEvent
            screenShotReady = new ManualResetEvent(false);

        /// <summary>
        /// Drains the queue on the main context, handling packets in arrival order until NextPacket
        /// returns null.
        /// </summary>
        private void ProcessPackets()
        {
            while (true)
            {
                var packet = NextPacket;
                if (packet == null) { break; }

                ProcessPacket(packet);
                packet.CheckDone();
            }
        }

        /// <summary>
        /// A packet the viewer sent of its own accord. This side handles none of its commands: a
        /// question gets an empty answer so that the viewer does not wait, anything else is logged.
        /// </summary>
        internal void ProcessPacket(ReadPacket packet)
        {
            packet.Ignore();
            if (packet.PacketType == PacketType.Question)
                packet.Answer.Deliver(this, out _);
            else
                Msg.Log($"{this}: unhandled {packet}");
        }

        internal PlaneStorage PlaneDefCache => planView.Plan?.Portal?.planeStorage;

        /// <summary>
        /// Guid.Empty clears the selection. A guid that matches no product also yields an empty
        /// selection, but selectSetGUID then stays null. The change is announced when the selection
        /// call reports changes or the count differs; for example, going from 2 selected to the 1
        /// matching product announces with that guid. The method always returns true.
        /// </summary>
        private bool ProcessSelect(in Guid guid)
        {
            var oldSelectedProducts = planView.GetSelectedNodes().ToArray();
            INode[] newSelectedProducts;

            Guid? selectSetGUID = null;
            // Guid.Empty is treated as a special value
            if (guid == Guid.Empty)
            {
                newSelectedProducts = Array.Empty<INode>();
            }
            else
            {
                newSelectedProducts = planView.GuidsToProducts(new Guid[] { guid }).ToArray();

                var selectGivenGuid = newSelectedProducts.Any();
                if (selectGivenGuid)
                {
                    selectSetGUID = guid;
                }
            }

            // Mimic the part of View.Plan_PickInfoAvailable that matters
            planView.SelectProducts(newSelectedProducts, out var changedCount);
            // Announce
            if (changedCount > 0 || newSelectedProducts.Length != oldSelectedProducts.Length)
            {
                planView.AnnounceSelectionChange(selectSetGUID);
                planView.RequestRepaint();
            }

            return true;
        }
        /// <summary>
        /// The first bool in the request is true exactly when no size follows; a zero or null width
        /// or height sends the size-less form. For example, 640 by null is sent without a size. The
        /// method then waits up to about ten seconds for the reply and reads a texture handle from
        /// it. With no action, the handle goes straight to the device context. Otherwise the action
        /// is attached to UnityShotAvailable only for the duration of DoSomethingWithUnityShot.
        /// </summary>
        public bool RequestAndProcessScreenShot(Action<nint, nint> action, int? width = 0, int? height = 0, bool freeResources = false)
        {
            if ((width ?? 0) == 0 || (height ?? 0) == 0)
            {
                var writePacket = new WritePacket(PacketCommand.Screenshot, PacketType.Neither);
                writePacket.Write(true);
                writePacket.Write(freeResources);
                Exception x;
                writePacket.Deliver(this, out x);
            }
            else
            {
                var writePacket = new WritePacket(PacketCommand.Screenshot, PacketType.Neither);
                writePacket.Write(false);
                writePacket.Write((int)width);
                writePacket.Write((int)height);
                writePacket.Write(freeResources);
                writePacket.Deliver(this, out Exception x);
            }

            // Taken into a local because ClosePipe on the pipe task can set the field to null. A
            // null event means the pipe has closed, so the request fails.
            var shotEvent = screenShotReady;
            if (shotEvent == null || !NoisyWait10Secs(shotEvent))
            {
                return false;
            }

            // Clearing the packet and resetting the event readies both for the next request.
            var returnedShot = screenShotPacket;
            screenShotPacket = null;
            screenShotReady.Reset();

            var sharedTextureHandle = SharedTextureHandleFromPacket(returnedShot);

            if (action == null)
            {
                planView.DDC.dc.ReceiveUnityScreenShot(sharedTextureHandle);
            }
            else
            {
                View.UnityShotEventHandler locall = (pDXTexture2D, pCRenderTarget) =>
                    {
                        action(pDXTexture2D, pCRenderTarget);
                    };
                planView.UnityShotAvailable += locall;
                planView.DDC.dc.DoSomethingWithUnityShot(sharedTextureHandle, IntPtr.Zero);
                planView.UnityShotAvailable -= locall;
            }
            return true;
        }

        /// <summary>
        /// Reads one 64-bit value from the packet's current position and turns it into a native
        /// handle.
        /// </summary>
        public nint SharedTextureHandleFromPacket(ReadPacket packet)
        {
            long ll;
            packet.Read(out ll);
            return new System.IntPtr(ll);
        }
    }

    /// <summary>
    /// Builds swept-solid geometry, as LoopyFace triangles and quads, from a path of points and a
    /// flat cross-section.
    /// </summary>
    public static class SweptDirectrix
    {
        /// <summary>
        /// Drops any point within 0.01 of the last kept point (squared distance 0.0001), then drops
        /// the last point if it lands within 0.01 of the first. For example, (0,0,0), (0,0,0.005),
        /// (1,0,0), (0,0,0.001) gives (0,0,0), (1,0,0). Empty input gives an empty array.
        /// </summary>
        public static WideVector3[] DedupeLocal(WideVector3[] pos)
        {
            var newPos = new List<WideVector3>(pos.Length);

            for (int i = 0; i < pos.Length; i++)
            {
                if (i == 0 || newPos.Last().DistanceSquared(pos[i]) >= 0.0001)
                {
                    newPos.Add(pos[i]);
                }
            }

            if (newPos.Count > 1)
            {
                var first = newPos.First();
                var last = newPos.Last();

                if (first.DistanceSquared(last) < 0.0001)
                {
                    newPos.RemoveAt(newPos.Count - 1);
                }
            }

            return newPos.ToArray();
        }

        /// <summary>
        /// Sweeps the cross-section along the directrix with its X axis kept along the fixed
        /// reference (made square to the path).
        /// </summary>
        public static Geometry BuildSweptSoup(RenderContext context, WideVector3[] positions, WideVector3[] tangents,
            FlatTriangleSoup crossSection, in WideVector3 fixedReference, uint diffuse)
        {
            // An in parameter cannot be captured by a lambda, hence the copy. For a unit tangent,
            // the lambda keeps the part of the reference square to the path.
            var reference = fixedReference;
            return Sweep(positions, tangents, crossSection, tangent => reference - tangent * reference.Dot(tangent), diffuse);
        }

        /// <summary>
        /// Sweeps the cross-section along the directrix with its Y axis along the reference
        /// surface's normal (a plane's normal; up for other surfaces).
        /// </summary>
        public static Geometry BuildSweptSoup(RenderContext context, WideVector3[] positions, WideVector3[] tangents,
            FlatTriangleSoup crossSection, MiviVan.IFC4.IfcSurface referenceSurface, uint diffuse)
        {
            // Up comes from the Z direction of an elementary surface's placement, or is (0,0,1)
            // otherwise. The lambda takes up made square to the tangent, crossed with the tangent.
            // Sweep's Y axis is then the tangent crossed with that X, which works out to that
            // squared-up direction for a unit tangent.
            var up = (referenceSurface as MiviVan.IFC4.IfcElementarySurface)?.Position?.Transform(context).ZDirection ?? new WideVector3(0, 0, 1);
            return Sweep(positions, tangents, crossSection, tangent => WideVector3.Cross(up - tangent * up.Dot(tangent), tangent), diffuse);
        }

        /// <summary>
        /// The swept solid: the cross-section (lying across its own normal) is set at each point of
        /// the path, square to the path's tangent, its X axis along acrossFor(tangent); the sides
        /// join its outline from point to point, and the ends close it; faces are wound as the viewer
        /// winds them (normals inwards).
        /// </summary>
        static Geometry Sweep(WideVector3[] positions, WideVector3[] tangents, FlatTriangleSoup crossSection,
            Func<WideVector3, WideVector3> acrossFor, uint diffuse)
        {
            // Dedupes the positions only when tangents are absent or their count differs; in that
            // case tangents are derived from neighbouring points. With fewer than two stations,
            // the geometry stays empty.
            var geometry = new Geometry();
            if (tangents == null || tangents.Length != positions.Length)
            {
                positions = DedupeLocal(positions);
                tangents = null;
            }
            int stations = positions.Length;
            if (stations < 2)
                return geometry;

            // The cross-section's own axes: its normal runs along the path.
            var indices = new List<uint>();
            var vertices = new List<WideVector3>();
            crossSection.AddIndicesAndVerticesTo(indices, vertices);
            // Across is X, or Z when the normal lies within about 26 degrees of X, with its
            // component along the normal removed. Up is the normal crossed with across. Together
            // they give 2D coordinates in the section's plane.
            var normal = crossSection.Normal(true);
            var across = Math.Abs(normal.X) < 0.9 ? new WideVector3(1, 0, 0) : new WideVector3(0, 0, 1);
            across = (across - normal * across.Dot(normal)).Normalized;
            var up = WideVector3.Cross(normal, across);

            // Corners shared by triangles are one corner; an edge of one triangle only is outline.
            var corners = new List<WideVector3>();
            // Vertices closer than 1e-8 (squared 1e-16) merge into one corner, and cornerOf maps
            // each vertex to its corner index.
            var cornerOf = new int[vertices.Count];
            for (int i = 0; i < vertices.Count; i++)
            {
                int found = corners.FindIndex(c => c.DistanceSquared(vertices[i]) < 1e-16);
                cornerOf[i] = found >= 0 ? found : corners.Count;
                if (found < 0)
                    corners.Add(vertices[i]);
            }
            // Counts directed edges between corners. An edge whose reverse is also present is
            // shared by two consistently wound triangles, so it lies inside. For example, with
            // triangles 0,1,2 and 0,2,3, the pair 0→2 and 2→0 drops out, leaving the four sides as
            // outline.
            var edges = new Dictionary<(int, int), int>();
            for (int i = 0; i + 2 < indices.Count; i += 3)
                for (int k = 0; k < 3; k++)
                {
                    var edge = (cornerOf[indices[i + k]], cornerOf[indices[i + (k + 1) % 3]]);
                    edges[edge] = edges.TryGetValue(edge, out int n) ? n + 1 : 1;
                }
            var outline = edges.Keys.Where(e => !edges.ContainsKey((e.Item2, e.Item1))).ToList();

            var rings = new WideVector3[stations][];
            for (int s = 0; s < stations; s++)
            {
                // Given tangents are used as they are. Derived ones use the neighbours on both
                // sides, or one side at the ends: with three stations, station 1 uses p2 minus p0
                // and station 0 uses p1 minus p0.
                var tangent = (tangents?[s] ?? positions[Math.Min(s + 1, stations - 1)] - positions[Math.Max(s - 1, 0)]).Normalized;
                var x = acrossFor(tangent).Normalized;
                var y = WideVector3.Cross(tangent, x);
                // Each corner's across and up coordinates are placed along x and y at this
                // station. Its component along the section normal is dropped.
                rings[s] = corners.Select(c => positions[s] + x * c.Dot(across) + y * c.Dot(up)).ToArray();
            }

            // Each outline edge gives one quad between consecutive rings, with the later ring
            // listed first.
            for (int s = 0; s + 1 < stations; s++)
                foreach (var (from, to) in outline)
                    geometry.Add(new LoopyFace(rings[s + 1][from], rings[s + 1][to], rings[s][to], rings[s][from]) { Colour = diffuse });
            // End caps repeat the section's triangles: reversed on the last ring and kept in order
            // on the first, so the two caps face opposite ways.
            for (int i = 0; i + 2 < indices.Count; i += 3)
            {
                int a = cornerOf[indices[i]], b = cornerOf[indices[i + 1]], c = cornerOf[indices[i + 2]];
                geometry.Add(new LoopyFace(rings[stations - 1][c], rings[stations - 1][b], rings[stations - 1][a], diffuse));
                geometry.Add(new LoopyFace(rings[0][a], rings[0][b], rings[0][c], diffuse));
            }
            return geometry;
        }

        /// <summary>
        /// Caps both ends of a ring-based tube held in circlePoints as [circle, point, layer].
        /// Without a hole, it builds a fan of layer-0 points anchored at the last point, in
        /// opposite order at the two ends. With a hole, each j adds two triangles joining layer 0
        /// and layer 1, wrapping from the last point back to the first.
        /// </summary>
        private static void AddSolidEnds(List<FlatGeometry> faces,
            bool hasHole, int circlesCount, int circlePointCount, WideVector3[,,] circlePoints)
        {
            if (!hasHole)
            {
                for (int j = 0; j < circlePointCount - 1; j++)
                {
                    faces.Add(new LoopyFace(circlePoints[0, j + 1, 0], circlePoints[0, j, 0], circlePoints[0, circlePointCount - 1, 0]));
                    faces.Add(new LoopyFace(circlePoints[circlesCount - 1, j, 0], circlePoints[circlesCount - 1, j + 1, 0], circlePoints[circlesCount - 1, circlePointCount - 1, 0]));
                }
            }
            else
            {
                for (int j = 0; j < circlePointCount; j++)
                {
                    int next = (j + 1) % circlePointCount;
                    // slanty rectangly things all the way around
                    faces.Add(new LoopyFace(circlePoints[0, next, 0], circlePoints[0, j, 0], circlePoints[0, j, 1]));
                    faces.Add(new LoopyFace(circlePoints[0, next, 0], circlePoints[0, j, 1], circlePoints[0, next, 1]));
                    faces.Add(new LoopyFace(circlePoints[circlesCount - 1, j, 0], circlePoints[circlesCount - 1, next, 0], circlePoints[circlesCount - 1, j, 1]));
                    faces.Add(new LoopyFace(circlePoints[circlesCount - 1, next, 0], circlePoints[circlesCount - 1, next, 1], circlePoints[circlesCount - 1, j, 1]));
                }
            }
        }

        /// <summary>
        /// Works from the last circle to the first, adding up spins as it goes, so circle i turns
        /// by the sum of spins from i to the end. For example, spins 1, 2, 0 turn circles 0, 1 and
        /// 2 by 3, 2 and 0. Point j takes the old point at (j plus that sum) mod count. The
        /// temporary array stops points being overwritten before they are copied.
        /// </summary>
        private static void ApplySpins(int circlesCount, int circlePointCount, WideVector3[,,] circlePoints, int[] spins)
        {
            int apply = 0;
            for (int i = circlesCount - 1; i >= 0; i--)
            {
                var applied = new WideVector3[circlePointCount, 2];
                int who = apply + spins[i];

                apply += spins[i];
                for (int j = 0; j < circlePointCount; j++)
                {
                    var modulo = (j + who) % circlePointCount;
                    applied[j, 0] = circlePoints[i, modulo, 0];
                    applied[j, 1] = circlePoints[i, modulo, 1];
                }

                for (int j = 0; j < circlePointCount; j++)
                {
                    circlePoints[i, j, 0] = applied[j, 0];
                    circlePoints[i, j, 1] = applied[j, 1];
                }
            }
        }
    }

    /// <summary>
    /// Creates a 1024-byte named shared-memory map and writes the 8 bytes of a double at offset 0.
    /// It then reads them back through a second handle, first as a stream and then through a view
    /// accessor, and disposes everything before returning.
    /// </summary>
    public class MemoryMappedStuff
    {
        public MemoryMappedStuff()
        {
            // the answer should be the same
            var mmf = MemoryMappedFile.CreateNew(
                "garbelio_mmf",
                1024,
                MemoryMappedFileAccess.ReadWrite
                );

            var mmfs = mmf.CreateViewStream();
            var bits = BitConverter.GetBytes(3.14159265358979323846);
            mmfs.Write(bits, 0, 8);

            // Opening by name succeeds because the map created above is still open.
            var openMmf = MemoryMappedFile.OpenExisting("garbelio_mmf");
            var openStream = openMmf.CreateViewStream();

            byte[] exes = new byte[8];
            openStream.Read(exes, 0, exes.Length);
            var backAsDouble = BitConverter.ToDouble(exes, 0);

            openStream.Dispose();
            // The accessor reads the same 8 bytes at offset 0 directly as a double.
            var accessor = openMmf.CreateViewAccessor(0, 1024);
            var nowasdouble = accessor.ReadDouble(0);

            accessor.Dispose();

            openMmf.Dispose();
            mmf.Dispose();
        }
    }
}
