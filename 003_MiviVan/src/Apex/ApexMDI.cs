/*
 * Main application window. It holds at most one open document and its file path, and routes
 * commands first to the base form, then to the document, then to its own file, view and Unity
 * handlers. Each handler takes a test argument: when it is non-null the handler only reports
 * availability and does nothing. Window position, startup flags, recent files and the last open
 * document are kept under the user's application registry key. Opening a file first clears the
 * current document; closing the form records the position and path for the next start.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Policy;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using MiviVan;

namespace Apex
{
  #region APEXMDI
  [ApexResource(ClassID.ApexMDI)]
  public class ApexMDI : DynaForm, IDisplayRootControl
  {
    /// <summary>
    /// The form is its own root form, so RootForm calls made elsewhere reach this instance.
    /// </summary>
    public AppRootForm RootForm
    {
      get
      {
        return this;
      }
    }

    /// <summary>
    /// ThreadStatic gives each thread its own copy; the constructor sets it only on the creating
    /// thread, so other threads read null unless they assign it.
    /// </summary>
    [ThreadStatic]
    private static ApexMDI instance;

    public static ApexMDI Instance
    {
      get
      {
        return instance;
      }
      set
      {
        instance = value;
      }
    }

    [ApexResource(1)]
    [TypeConverter(typeof (CultureInfoConverter))]
    private CultureInfo Language
    {
      get
      {
        return CultureInfo.CurrentCulture;
      }
      set
      {
        // Switches both the formatting culture and the UI culture of the current thread,
        // re-translates every item, repaints names and properties, and stores the LCID under "lc"
        // for later runs.
        Thread currentThread = System.Threading.Thread.CurrentThread;
        currentThread.CurrentCulture = currentThread.CurrentUICulture = value;
        this.Invoke(MSG.TranslateItem, -1, null);
        this.RootForm.Invalidate(Inval.Names | Inval.Properties);
        System.Windows.Forms.Application.UserAppDataRegistry.SetValue("lc", value.LCID);
      }
    }

    /// <summary>
    /// Short value names under UserAppDataRegistry; the methods below use the same string literals
    /// directly, so renaming one means changing both places.
    /// </summary>
    private const string FormPositionsRegistryKey = "fp";
    private const string OpenFileExtensionIndexRegistryKey = "ofi";
    private const string ApexFormFlagsRegistryKey = "fl";
    public const string LocaleCodeRegistryKey = "lc";
    private const string LastOpenDocumentRegistryKey = "lod";
    private const string MostRecentFilesRegistryKey = "mru";
    private int code = 1;
    private Document document;
    private string path;
    /// <summary>
    /// Packed option word loaded from "fl": the low four bits (mask 15) hold the startup choice,
    /// and shift 8 with mask 3840 (0xF00) marks bits 8–11 for UI colours.
    /// </summary>
    private int flags;
    private const int startupShift = 0;
    private const int startupMask = 15;
    private const int uiColoursShift = 8;
    private const int uiColoursMask = 3840;

    [ApexResource(2)]
    private int BuildingCode
    {
      get
      {
        return this.code;
      }
      set
      {
        this.code = value;
      }
    }

    [ApexResource(3)]
    private int Startup
    {
      get
      {
        return this.flags & startupMask;
      }
      set
      {
        // -16 is ~15, so this clears bits 0–3 before the new value's low four bits are ORed in;
        // e.g. flags 0x123 set to 2 becomes 0x122. The whole word is then written back to "fl".
        this.flags &= -16;
        this.flags |= value & startupMask;
        System.Windows.Forms.Application.UserAppDataRegistry.SetValue("fl", this.flags);
      }
    }

    /// <summary>
    /// Upper bound on the number of entries kept in the recent-files list.
    /// </summary>
    private const int mru_max = 9;

    public ApexMDI()
    {
      // Registers the form as Instance for this thread; a missing or unreadable executable icon is
      // ignored so construction still succeeds.
      ApexMDI.Instance = this;
      this.Text = "Apex";
      this.AllowDrop = true;
      try
      {
        this.Icon = Icon.ExtractAssociatedIcon(System.Windows.Forms.Application.ExecutablePath);
      }
      catch
      {
      }
    }

    public override string ToString()
    {
      return ClassInfo.GetClassName(this);
    }

    public override int Invoke(MSG cmd, object ip, object param)
    {
      switch (cmd)
      {
        // Forwards the idle update only while the document has lower flags set, then clears them
        // so the update runs once per change.
        case MSG.IdleUpdate:
          if (this.document != null && (int) this.document.LowerFlags != 0)
          {
            this.document.Invoke(cmd, ip, param);
            base.Invoke(cmd, ip, param);
            this.document.ResetLowerFlags();
            break;
          }
          break;
        case MSG.Command:
          // Handling order is base form, then document, then this form's own switch; the first
          // nonzero result is returned. Exceptions show an error box unless param is a
          // ToolStripItem, and the cursor goes back to the arrow unless param is a ToolStripItem.
          try
          {
            int baseResult = base.Invoke(cmd, ip, param);
            if (baseResult != 0)
              return baseResult;
            if (this.document != null)
            {
              int documentResult = this.document.Invoke(cmd, ip, param);
              if (documentResult != 0)
                return documentResult;
            }
            switch (DynaForm.CommandFromObject(ip))
            {
              case Command.SelectThisObjectOnlyExpandingTree:
                // Expands the tree to the requested selection before selecting it, so the selected
                // nodes are visible.
                SelectTheseObjectsOnlyExpandTree_Data expandTreeData = param as SelectTheseObjectsOnlyExpandTree_Data;
                TreeView.Instance.ExpandAncestors(expandTreeData.Selection);
                AppRootForm.SelectTheseOnlyExpandingTree(expandTreeData);
                return 1;
              case Command.Idle:
                // The idle command writes "Ready" into the given status item, when one is passed.
                ToolStripItem statusItem = param as ToolStripItem;
                if (statusItem != null)
                  statusItem.Text = "Ready";
                return 1;
              case Command.FileNew:
                return this.OnFileNew(param);
              case Command.FileMru:
                return this.OnFileMru(param);
              case Command.FileOpen:
                return this.OnFileOpen(param);
              case Command.FileSave:
                return this.OnFileSave(param);
              case Command.FileSaveAs:
                return this.OnFileSaveAs(param);
              case Command.FileClose:
                return this.OnFileClose(param);
              case Command.Exit:
                // Closes only when param is null; a non-null param is an availability query and
                // only gets 1 back.
                if (param == null)
                  this.Close();
                return 1;
              case Command.Properties:
                return this.OnPropertiesView(param);
              case Command.ToolBarList:
                return this.OnToolbarList(param);
              case Command.SendSelectedMeshToUnity:
                return this.OnSendSelectedMeshToUnity(param);
              case Command.SetUnityModeNone:
                return this.OnSetUnityMode(param, Unity.Mode.ApexOnly);
              case Command.SetUnityModeEditor:
                return this.OnSetUnityMode(param, Unity.Mode.AsEditorPane);
              case Command.SetUnityModePartial:
                return this.OnSetUnityMode(param, Unity.Mode.SideBySide);
              case Command.SetUnityModeTotal:
                return this.OnSetUnityMode(param, Unity.Mode.UnityOnly);
              default:
                break;
            }
          }
          catch (Exception ex)
          {
            if (!(param is ToolStripItem))
              ApexMDI.ErrorBox(ex, cmd, ip, param);
          }
          finally
          {
            if (!(param is ToolStripItem) && this.Cursor != Cursors.Arrow)
              this.Cursor = Cursors.Arrow;
          }
          return 0;
        case MSG.TreeList:
          // Adds this form and then the open document, if any, as tree roots; param must be an
          // IList.
          System.Collections.IList treeList = param as System.Collections.IList;
          treeList.Add(this);
          if (this.document != null)
            treeList.Add(this.document);
          return 1;
        case MSG.ContextMenu:
          int baseMenuResult = base.Invoke(cmd, ip, param);
          if (baseMenuResult != 0)
            return baseMenuResult;
          // No toolbar entry is offered while the cursor is over the first child control's screen
          // bounds; elsewhere ToolBarList is added to the menu list.
          if (this.RectangleToScreen(this.Controls[0].Bounds).Contains(Cursor.Position))
            return 0;
          (param as System.Collections.IList).Add(Command.ToolBarList);
          return 1;
      }
      return base.Invoke(cmd, ip, param);
    }

    public static void ErrorBox(Exception e)
    {
      // Shows the message and stack trace, owned by this thread's Instance.
      MessageBox.Show(Instance, e.Message + "\n\n" + e.StackTrace, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
    }

    public static void ErrorBox(Exception e, MSG cmd, object ip, object param)
    {
      // Includes the message, ip and param in the text so the failing command can be identified.
      string text = "MSG=" + cmd + Environment.NewLine + "ip=" + ip + Environment.NewLine + "param=" + param + Environment.NewLine + Environment.NewLine + "Error: " + e.Message + Environment.NewLine + Environment.NewLine + "Trace: " + e.StackTrace;
      MessageBox.Show(Instance, text, "Command Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
    }

    /// <summary>
    /// Builds the form's node layout: a zoomed window manager, tree and properties windows, and a
    /// menu bar with a File submenu (subid 1000) and a Unity mode submenu (subid 1500). Every menu
    /// item in those submenus then gets the new form as its RootForm.
    /// </summary>
    public static Form LoadUI()
    {
      ApexMDI apexMdi = new ApexMDI();
      DynaForm.Window treeWindow = new DynaForm.Window();
      treeWindow.TomFakeSerializeTreeView();
      DynaForm.Window propertiesWindow = new DynaForm.Window();
      propertiesWindow.TomFakeSerializePropertiesView();
      DynaForm.MenuBar menuBar = new DynaForm.MenuBar();
      apexMdi.controls = new INode[4]{ new DynaForm.WindowManager() { Zoom = true }, treeWindow, propertiesWindow, menuBar };
      menuBar.items = new INode[2]{ new DynaForm.SubMenu() { subid = 1000, items = new INode[9]
      {
        new DynaForm.MenuItem(Command.FileNew),
        new DynaForm.MenuItem(Command.FileOpen),
        new DynaForm.MenuItem(Command.FileSave),
        new DynaForm.MenuItem(Command.FileSaveAs),
        new DynaForm.Separator(),
        new DynaForm.MenuItem(Command.FileMru),
        new DynaForm.Separator(),
        new DynaForm.MenuItem(Command.FileClose),
        new DynaForm.MenuItem(Command.Exit)
      } }, new DynaForm.SubMenu() { subid = 1500, items = new INode[4]
      {
        new DynaForm.MenuItem(Command.SetUnityModeNone),
        new DynaForm.MenuItem(Command.SetUnityModeEditor),
        new DynaForm.MenuItem(Command.SetUnityModePartial),
        new DynaForm.MenuItem(Command.SetUnityModeTotal)
      } } };
      foreach (DynaForm.MenuItem menuItem in menuBar.items.OfType<DynaForm.SubMenu>().SelectMany<DynaForm.SubMenu, INode>(submenu => submenu.items).OfType<DynaForm.MenuItem>())
        menuItem.RootForm = apexMdi;
      return apexMdi;
    }

    private void UpdateTitle()
    {
      // With no document the title is just the product name; otherwise it is followed by " - " and
      // the path, or by "[New Document]" when there is no path.
      if (this.document == null)
        this.Text = System.Windows.Forms.Application.ProductName;
      else
        this.Text = string.Format("{0} {1}", System.Windows.Forms.Application.ProductName, this.path != null ? " - " + this.path : "[New Document]");
    }

    private void SetDocument(Document newdoc, INode[] wnds, DynaForm.Window preserveWindow = null)
    {
      // Closes the old document's windows except preserveWindow and detaches the old document. It
      // then makes newdoc its own Parent and shows wnds if given. path is always cleared, so
      // callers set it afterwards; the tree list is invalidated even when both documents are null.
      Document document = this.document;
      if (document != null)
      {
        this.CloseDocWindows(preserveWindow);
        document.Parent = null;
      }
      this.document = newdoc;
      this.path = null;
      if (newdoc != null)
      {
        newdoc.Parent = newdoc;
        if (wnds != null)
          this.ShowDocWindows(wnds);
      }
      this.RootForm.Invalidate(Inval.TreeList);
    }

    private bool SaveDocument(string path)
    {
      // Saves together with the current document windows; document must not be null here.
      INode[] docWindows = this.GetDocWindows().ToArray<INode>();
      return this.document.Save(path, docWindows);
    }

    private bool AskSave()
    {
      // Always returns true, so New and Close go ahead without any prompt.
      return true;
    }

    private void AddToRecentFiles(string file)
    {
      // .stl and .o2c files, in any letter case, are never added; the rest go to the front of
      // "mru", which holds at most mru_max entries.
      if (file.EndsWith(".stl", StringComparison.CurrentCultureIgnoreCase) || file.EndsWith(".o2c", StringComparison.CurrentCultureIgnoreCase))
        return;
      RegStrings.AddFirst("mru", mru_max, file);
    }

    private void SavePos(string path)
    {
      // A null path is stored under the empty string, so unsaved documents share one position
      // entry.
      if (path == null)
        path = string.Empty;
      // Stores 16 ORed with the window state, e.g. Maximized (2) gives 18; a normal window records
      // its current bounds, otherwise its restore bounds.
      int state = 16 | (int) this.WindowState;
      Rectangle bounds = this.WindowState == FormWindowState.Normal ? this.DesktopBounds : this.RestoreBounds;
      string[] stored = System.Windows.Forms.Application.UserAppDataRegistry.GetValue("fp") as string[];
      List<string> positions = stored == null ? new List<string>() : stored.ToList<string>();
      // Drops any earlier entry for the same path (case-insensitive, matched with the ';'
      // separator), so each path has at most one entry.
      positions.RemoveAll(s => s.StartsWith(path + ";", true, null));
      string entry = string.Format("{0};{1},{2},{3},{4},{5}", new object[6]
      {
        path,
        state,
        bounds.X,
        bounds.Y,
        bounds.Width,
        bounds.Height
      });
      // Newest entry goes first and only the first 16 entries are written back to "fp".
      positions.Insert(0, entry);
      string[] kept = positions.Take<string>(Math.Min(16, positions.Count)).ToArray<string>();
      System.Windows.Forms.Application.UserAppDataRegistry.SetValue("fp", kept);
    }

    protected override void OnCreateControl()
    {
      // The form's own part raises Load; Mono's window timers (the idle updates) tick only after it.
      base.OnCreateControl();
      // Startup flags default to 0 when "fl" has never been written.
      this.flags = (int) System.Windows.Forms.Application.UserAppDataRegistry.GetValue("fl", 0);
      string fileToOpen = null;
      string[] commandLineArgs = Environment.GetCommandLineArgs();
      // A file named on the command line takes priority over the startup setting.
      if (commandLineArgs.Length > 1)
        fileToOpen = commandLineArgs[1];
      if (fileToOpen == null)
      {
        int startup = this.Startup;
        // The unsigned compare skips startup values 0 and 1; only value 2 reopens the last
        // document. That path is dropped if the file no longer exists, and "lod" is deleted either
        // way.
        if ((uint) startup > 1U)
        {
          if (startup == 2)
          {
            fileToOpen = System.Windows.Forms.Application.UserAppDataRegistry.GetValue("lod") as string;
            if (fileToOpen != null && !System.IO.File.Exists(fileToOpen))
              fileToOpen = null;
            System.Windows.Forms.Application.UserAppDataRegistry.DeleteValue("lod", false);
          }
        }
      }
      try
      {
        // Sizes the window to 1536×768 at 96 DPI, scaled by the vertical DPI; e.g. 144 DPI gives
        // 1.5 and 2304×1152. Any failure leaves the size unchanged.
        float dpiScale;
        using (Graphics graphics = Graphics.FromHwnd(Win32.GetDesktopWindow()))
          dpiScale = graphics.DpiY / 96f;
        this.Size = new Size()
        {
          Width = (int) (dpiScale * 1536f),
          Height = (int) (dpiScale * 768f)
        };
      }
      catch (Exception ex)
      {
      }
      if (fileToOpen != null)
      {
        try
        {
          this.LoadFile(fileToOpen);
        }
        catch (Exception ex)
        {
          // Load errors are shown but not rethrown, so the window still opens without a document.
          ApexMDI.ErrorBox(ex);
        }
      }
    }

    protected override void OnFormClosing(FormClosingEventArgs e)
    {
      // Saves the position under the current path and records it as the last open document, or
      // removes that record when unsaved. Errors are ignored and Cancel ends false, so the close
      // always proceeds.
      e.Cancel = true;
      try
      {
        this.SavePos(this.path);
        if (this.path != null)
          System.Windows.Forms.Application.UserAppDataRegistry.SetValue("lod", this.path);
        else
          System.Windows.Forms.Application.UserAppDataRegistry.DeleteValue("lod", false);
      }
      catch (Exception ex)
      {
      }
      e.Cancel = false;
    }

    private int OnSetUnityMode(object test, Unity.Mode mode)
    {
      // A query initialises the Unity mode and returns 2 when the requested mode is already
      // current, 1 otherwise.
      if (test != null)
      {
        Unity.InitUnityMode();
        return Unity.CurrentMode != mode ? 1 : 2;
      }
      Unity.SetUnityMode(mode);
      return 1;
    }

    private int OnSendSelectedMeshToUnity(object test)
    {
      // Takes the first IfcStub among the plan view's selected nodes; with no document or view
      // there is none.
      IfcStub selectedStub;
      if (this.document != null)
      {
        Plan.View view = this.document.PlanView;
        if (view != null)
          selectedStub = view.GetSelectedNodes().OfType<IfcStub>().FirstOrDefault<IfcStub>();
        else
          selectedStub = null;
      }
      else
        selectedStub = null;
      if (test != null)
        return selectedStub == null ? 0 : 1;
      // Writes into a file named "OneMesh" in the current directory, passing its native handle and
      // the stub's mesh pointer to SaveOneMesh; this path expects a selected stub.
      using (FileStream fileStream = System.IO.File.Create("OneMesh"))
      {
        if (!fileStream.SafeFileHandle.IsInvalid)
          this.document.PlanView.DDC.dc.SaveOneMesh(fileStream.SafeFileHandle.DangerousGetHandle(), selectedStub.MeshPtr, 49);
      }
      return 1;
    }

    private int OnFileNew(object test)
    {
      if (test != null)
        return 1;
      if (!this.AskSave())
        return 1;
      // A new document holds one Plan with a single Node2D named "InfoBox", and no windows are
      // shown for it.
      this.SetDocument(new Document() { Nodes = new INode[1]{ new Plan() { Nodes = new INode[1]{ new Node2D() { Name = "InfoBox" } } } } }, null, null);
      this.path = null;
      this.UpdateTitle();
      return 1;
    }

    private int OnFileOpen(object test)
    {
      if (test != null)
        return 1;
      using (OpenFileDialog openFileDialog = new OpenFileDialog())
      {
        openFileDialog.Multiselect = true;
        openFileDialog.DefaultExt = "ifc";
        openFileDialog.FilterIndex = (int) System.Windows.Forms.Application.UserAppDataRegistry.GetValue("ofi", 0);
        if (openFileDialog.ShowDialog(this) != DialogResult.OK)
          return 1;
        // When exactly two files are selected they are compared first; FileName, the first
        // selection, is then loaded.
        if (openFileDialog.FileNames != null && openFileDialog.FileNames.Length == 2)
          this.CompareFiles(openFileDialog.FileNames[0], openFileDialog.FileNames[1]);
        if (!this.LoadFile(openFileDialog.FileName))
          return 1;
        // The chosen filter index is remembered only after a successful load.
        System.Windows.Forms.Application.UserAppDataRegistry.SetValue("ofi", openFileDialog.FilterIndex);
      }
      return 1;
    }

    private void CompareFiles(string file1, string file2)
    {
      INode sourceLeft = this.ReadFile(file1);
      INode sourceRight = this.ReadFile(file2);
      IfcCompare.TreeCompare(sourceLeft, sourceRight);
    }

    private INode ReadFile(string fileName)
    {
      // .ifc files are parsed directly and get parent links set from their root; any other file is
      // loaded as a Document and its first node is returned.
      if (System.IO.Path.GetExtension(fileName).ToLower().Equals(".ifc", StringComparison.CurrentCultureIgnoreCase))
      {
        IfcNode ifcNode = new IFCHandler().ReadFile(fileName, "");
        ifcNode.ApplyParentageRecursive(ifcNode);
        return ifcNode;
      }
      Document document = Document.Load(fileName, true);
      return document.Nodes[0];
    }

    private bool LoadFile(string fileName)
    {
      // Clears the current document first, so a failed load leaves no document open.
      this.SetDocument(null, null, null);
      this.UpdateTitle();
      // The name goes into the recent list before loading, so it stays there even when the load
      // fails.
      this.AddToRecentFiles(fileName);
      switch (System.IO.Path.GetExtension(fileName).ToLower())
      {
        case ".apex":
        case ".ifc":
        case ".qbim":
          // Scroll Lock may delete the cached .qbim first; the returned path can be lowercased.
          fileName = ApexMDI.MaybeDeleteRelatedQBim(new RegStrings("mru"), fileName);
          // Everything after the last backslash is used as the display file name.
          string fileNameOnly = fileName.Split('\\').Last<string>();
          if (!Plan.View.LoadIfcDocument(fileName, fileNameOnly, "", this, false).Result)
          {
            ErrorStack.Push("Couldn't load " + fileName);
            ErrorStack.Display();
            return false;
          }
          break;
        default:
          ErrorStack.Push("Unrecognized file extension");
          ErrorStack.Display();
          return false;
      }
      // path is set only after a successful load.
      this.path = fileName;
      this.UpdateTitle();
      this.AddToRecentFiles(fileName);
      return true;
    }

    private int OnFileSave(object test)
    {
      // With no path yet, Save behaves like Save As, including for availability queries.
      if (this.path == null)
        return this.OnFileSaveAs(test);
      if (this.document == null)
        return 0;
      if (test != null)
        return 1;
      // The wait cursor is reset by the finally block in Invoke.
      this.Cursor = Cursors.WaitCursor;
      if (!this.SaveDocument(this.path))
        MessageBox.Show("Save failed.");
      return 1;
    }

    private int OnFileSaveAs(object test)
    {
      // Unavailable without a document; with one, queries report 1.
      if (this.document == null)
        return 0;
      if (test != null)
        return 1;
      using (SaveFileDialog saveFileDialog = new SaveFileDialog())
      {
        saveFileDialog.DefaultExt = ".qbim";
        saveFileDialog.Filter = "Apex Files|*.apex|Quick Load Files|*.qbim|O2C Files|*.o2c|STL Files|*.stl|IFC Files|*.ifc2|All Files|*.*";
        saveFileDialog.FileName = this.path;
        if (saveFileDialog.ShowDialog(this) != DialogResult.OK)
          return 1;
        this.Cursor = Cursors.WaitCursor;
        if (!this.SaveDocument(saveFileDialog.FileName))
          MessageBox.Show("Save failed.");
        // Path, title and recent list are updated once the dialog is confirmed, whatever
        // SaveDocument returned.
        this.path = saveFileDialog.FileName;
        this.UpdateTitle();
        this.AddToRecentFiles(saveFileDialog.FileName);
      }
      return 1;
    }

    private int OnFileClose(object test)
    {
      // Unavailable without a document.
      if (this.document == null)
        return 0;
      if (test != null)
        return 1;
      if (!this.AskSave())
        return 1;
      this.SetDocument(null, null, null);
      this.UpdateTitle();
      return 1;
    }

    private int OnFileMru(object test)
    {
      RegStrings strings = new RegStrings("mru");
      ToolStripItem toolStripItem = test as ToolStripItem;
      // A menu item argument means "build the list": one numbered entry for each non-empty recent
      // path is inserted after the placeholder, and the placeholder stays visible only when none
      // were added.
      if (toolStripItem != null)
      {
        ToolStripItemCollection items = toolStripItem.Owner.Items;
        int i = items.IndexOf(toolStripItem) + 1;
        int index = 0;
        foreach (string path in strings)
        {
          if (!string.IsNullOrEmpty(path))
          {
            // Each entry's handler passes its own path back into OnFileMru as a string, because a
            // foreach variable is fresh on every iteration.
            ToolStripMenuItem stripMenuItem = new ToolStripMenuItem(string.Format("&{0} {1}", index = index + 1, path), null, (sender, args) => this.OnFileMru(path));
            items.Insert(i++, stripMenuItem);
          }
        }
        toolStripItem.Visible = index == 0;
        return 0;
      }
      string pathToOpen = test as string;
      if (pathToOpen != null)
      {
        pathToOpen = ApexMDI.MaybeDeleteRelatedQBim(strings, pathToOpen);
        strings.RemoveAll(pathToOpen);
        strings.Save(mru_max);
        this.LoadFile(pathToOpen);
      }
      return 0;
    }

    private static string MaybeDeleteRelatedQBim(RegStrings mru, string pathToOpen)
    {
      // Only while Scroll Lock is on: for an .ifc or .apex path, the matching .qbim is deleted and
      // removed from the recent list. The path is lowercased; e.g. "C:\A\Model.IFC" deletes
      // "c:\a\model.qbim" and returns "c:\a\model.ifc". Other paths come back unchanged.
      if (Win32.Toggled(Keys.Scroll))
      {
        foreach (string extension in new string[]
        {
          ".ifc",
          ".apex"
        })
        {
          if (pathToOpen.EndsWith(extension, StringComparison.InvariantCultureIgnoreCase))
          {
            string qBimPath = pathToOpen.ToLower().Replace(extension, ".qbim");
            System.IO.File.Delete(qBimPath);
            mru?.RemoveAll(qBimPath);
            pathToOpen = qBimPath.Replace(".qbim", extension);
          }
        }
      }
      return pathToOpen;
    }

    private int OnPropertiesView(object test)
    {
      if (test != null)
        return 1;
      // Opens or brings up a properties view with no extra argument.
      this.ShowView(typeof (PropertiesView), null);
      return 1;
    }

    private int OnToolbarList(object test)
    {
      ToolStripItem toolStripItem = test as ToolStripItem;
      // Only builds its list when called with a menu item; every other call returns 0.
      if (toolStripItem == null)
        return 0;
      ToolStripItemCollection items = toolStripItem.Owner.Items;
      int i = items.IndexOf(toolStripItem) + 1;
      int toolbarCount = 0;
      // Lists the toolbars of the first ToolStripPanel; each entry toggles its toolbar through
      // Tag, and Checked shows the visibility at build time.
      ToolStripPanel toolStripPanel = this.Controls.OfType<ToolStripPanel>().FirstOrDefault<ToolStripPanel>();
      if (toolStripPanel != null)
      {
        foreach (ToolStrip toolStrip in toolStripPanel.Controls.OfType<ToolStrip>())
        {
          ToolStripMenuItem stripMenuItem = new ToolStripMenuItem(string.Format("&{0} {1}", toolbarCount = toolbarCount + 1, toolStrip.ToString()), null, (sender, args) =>
          {
            ToolStrip tag = (ToolStrip) (sender as ToolStripMenuItem).Tag;
            tag.Visible = !tag.Visible;
          })
          {
            Checked = toolStrip.Visible,
            Tag = toolStrip
          };
          items.Insert(i++, stripMenuItem);
        }
      }
      // The placeholder stays visible only when no toolbar was listed.
      toolStripItem.Visible = toolbarCount == 0;
      return 0;
    }

    public void SetLoadedDoc(Document doc, string path, string fileName, Plan.View planView, Plan plan)
    {
      // Keeps the plan view's window open while switching documents. SetDocument clears this.path,
      // so the title shows "[New Document]"; the path argument is not stored.
      this.SetDocument(doc, null, planView.Parent as DynaForm.Window);
      doc.PlanControl = planView;
      path = null;
      this.UpdateTitle();
      this.AddToRecentFiles(fileName);
    }
  }
  #endregion APEXMDI

  public static class Test
  {
    /// <summary>
    /// Builds the main window through LoadUI.
    /// </summary>
    public static Form UIForm()
    {
      return ApexMDI.LoadUI();
    }
  }
}
