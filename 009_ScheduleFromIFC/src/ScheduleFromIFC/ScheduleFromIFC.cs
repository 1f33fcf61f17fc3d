/*
 * Places a shortcut button for a C# add-in macro on a named ribbon tab and group of a Teamplan
 * application. It finds or creates the tab, the group and the button, then sets an icon file found
 * relative to the add-in folder. It also merges help entries into a ribbon_help.xml file; the
 * local-machine registry can point that file at a copy under the common application data folder,
 * and the helper edits that copy. Registry and file errors are shown in message boxes and fall
 * back to default paths. A UserControl base class follows, with page navigation hooks, a status
 * event and static helpers that walk control trees to swap image lists and fonts by runtime type
 * name and accessible role.
 */
using Teamplan;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Drawing;
using System.IO;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Xml;
 
 
using System.Linq;
using ScheduleFromIFC;
using static ScheduleFromIFC.UserFormLogic;
using static ScheduleFromIFC.Shared;
using PowerNet3;
 
 
namespace ScheduleFromIFC
{
    /// <summary>
    /// Keeps one application object from construction onward, and both the ribbon methods and the
    /// version lookup read it through App.
    /// </summary>
    public class ToolbarHelper
    {
        
        public ToolbarHelper(Teamplan.Application tpApp)
        {
            this.App = tpApp;
        }
        /// <summary>
        /// Input bundle for UpdateShortcut; the defaults put the button on an "Add-Ins" tab in an
        /// "Add-Ins" group.
        /// </summary>
        public class ToolbarHelperArguments
        {
         
            /// <summary>
            /// Base folder for the icon when IconFilePathOptional is empty or starts with "..\".
            /// </summary>
            public string AddinsPath = "";
            public string ShortcutText = "";
            public string ToolTipTitle=""  ;         
            public string ToolTipContent = "";
            public string IconFileName = "";
            /// <summary>
            /// Either empty, an absolute folder, or a path starting with "..\" that ConstructPath
            /// resolves under AddinsPath.
            /// </summary>
            public string IconFilePathOptional = "";
            public string TabName = "Add-Ins";
            public string TabGroupName = "Add-Ins";
            /// <summary>
            /// Joined with FunctionName as "AssemblyFileName:FunctionName" to make the macro key
            /// used to find and create the button.
            /// </summary>
            public string AssemblyFileName = "";
            public string FunctionName = "";

        }
          /// <summary>
          /// May be null; GetMajorVersion then returns 14, but AssertShortcut and the tab lookup
          /// dereference it.
          /// </summary>
          private Teamplan.Application App;

        /// <summary>
        /// The function will create a shortcut button on the add-ins ribon if not present,
        /// update an existing shorcut or create a new shortcut if no exisitng one matches
        /// </summary>
        public Teamplan.CommandBarControl UpdateShortcut(ToolbarHelperArguments Args)
        {
           return AssertShortcut(Args);            
        }
        /// <summary>
        /// One HelpItem element of the help XML; empty Help, Filename, URL and MailTo values are
        /// never written as attributes.
        /// </summary>
        public class XMLHelpItem
        {            
            public string Caption = "";
            public string Description = "";
            public string Type = "";
            public string Help = "";
            public string Filename = "";
            public string MailTo = "";
            /// <summary>
            /// Always written and compared, unlike the optional string fields.
            /// </summary>
            public string IconID = "1";
            public string URL = "";
        }
 
        /// <summary>
        /// Wraps the single item in a list so both overloads share one load, merge and save path.
        /// </summary>
        public void AddHelptoBackstage(XMLHelpItem HelpItem, String GroupName)
        {
            List<XMLHelpItem> lst = new List<XMLHelpItem>(1);
            lst.Add(HelpItem);
            AddHelptoBackstage(lst, GroupName);
        }
         
        /// <summary>
        /// Loads the help XML, finds or creates the group by caption, then merges each item; the
        /// file is written once at the end, and only when at least one item was added or changed.
        /// </summary>
        public void AddHelptoBackstage(List<XMLHelpItem> HelpItems,String GroupName)
        {
            Boolean Changed = false;
            string xmlHelpPath = string.Empty;
            XmlDocument xmlDoc = null;
            try
            {
              xmlHelpPath = GetXMLHelpFilePath(true);
              // When the file is missing this is null, so the group lookup throws, the catch shows
              // the error, Changed stays false and nothing is saved.
              xmlDoc  = GetHelpXMLDocument(xmlHelpPath);

                XmlElement hlpGroup = AssertHelpPaneGroup(xmlDoc, GroupName);
                foreach (XMLHelpItem AnItem in HelpItems)
                {
                    if (AssertHelpPanelItem(hlpGroup, AnItem, xmlDoc))
                    {
                        Changed = true;
                    }
                }
            }
            catch (Exception ex)
            {

               ShowMessage (ex.Message  ,"Error modifying help panel"  ) ;
                
            }
            // A save failure is reported separately so the user is told the add-in still works
            // without the help entry.
            try
            {
                if (Changed)
                {
                    xmlDoc.Save(xmlHelpPath);
                }
            }
                
            catch (Exception )
            {
                  ShowMessage(  "The add-in was unable to save a custom help file.\n You may not have file permissions.\nThe Add-in will work as normal but you will have to locate the user guide manually" ) ;
                 
            }
            xmlDoc = null;
        }
        private XmlDocument GetHelpXMLDocument(string xmlHelpPath)
        {
            // Shows the bad path and returns null rather than throwing.
            if(! File.Exists(xmlHelpPath))
            {
                ShowMessage($"Invalid help file path. \n'{xmlHelpPath}'");
                return null ;
            }
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(xmlHelpPath);
            return xmlDoc ;
        }
        private XmlElement AssertHelpPaneGroup(XmlDocument xmlDoc, String GroupName)
        {
            // The search covers every "group" element in the document, not only those under the
            // panel; a group without a Caption attribute makes the lookup throw. A new group is
            // appended to the first "taskpanel" element with ContentType "static".
            XmlNode panel = xmlDoc.GetElementsByTagName("taskpanel")[0];
            XmlElement hlpGroup;
            foreach (XmlElement grp in xmlDoc.GetElementsByTagName("group"))
            {
                if (grp.Attributes["Caption"].Value == GroupName)
                {
                    return grp;
                }
            }
           // No group matched, so a new one is created with the requested caption.
           hlpGroup = xmlDoc.CreateElement("group");
            hlpGroup.SetAttribute("ContentType", "static");
            hlpGroup.SetAttribute("Caption", GroupName);
            panel.AppendChild(hlpGroup);
            return hlpGroup  ;
        }
        /// <summary>
        /// Renames the first group whose Caption equals OldGroupName and returns it, or returns
        /// null when none matches.
        /// </summary>
        private XmlElement RenameGroup(XmlDocument xmlDoc, String OldGroupName, String NewGroupName)
        {
            XmlNode panel = xmlDoc.GetElementsByTagName("taskpanel")[0];
            foreach (XmlElement grp in xmlDoc.GetElementsByTagName("group"))
            {
                if (grp.Attributes["Caption"].Value == OldGroupName)
                {
                    grp.SetAttribute("Caption", NewGroupName);
                    return grp;
                }
            }
            return null;
        }
        /// <summary>
        /// Items are matched by Caption. On a match, differing attributes are overwritten and the
        /// method returns whether anything changed; with no match, a new element is appended and
        /// true is returned.
        /// </summary>
        private Boolean AssertHelpPanelItem(XmlElement helpGroup, XMLHelpItem helpItem,XmlDocument xmlDoc)
        {
            Boolean Changed = false ;
            foreach (XmlElement hlp in helpGroup)
            {
                if (hlp.Attributes["Caption"].Value == helpItem.Caption)
                {
                    // Description, Type and IconId are read through Attributes[...].Value, so an
                    // existing item missing one of them throws here.
                    if (hlp.Attributes["Description"].Value != helpItem.Description)
                    {
                        hlp.SetAttribute("Description", helpItem.Description);
                        Changed = true ;
                    }
                    if (hlp.Attributes["Type"].Value !=  helpItem.Type)
                    {
                        hlp.SetAttribute("Type", helpItem.Type);
                        Changed = true;
                    }
                    // Optional attributes are only updated when the new value is non-empty, so an
                    // empty field never clears a value already in the file.
                    if (helpItem.Help !=string.Empty && hlp.GetAttribute("Help") !=  helpItem.Help)
                    {
                        hlp.SetAttribute("Help", helpItem.Help);
                        Changed = true;
                    }
                    if (helpItem.Filename != string.Empty && hlp.GetAttribute("Filename") != helpItem.Filename)
                    {
                        hlp.SetAttribute("Filename", helpItem.Filename);
                        Changed = true;
                    }
                    if (helpItem.URL != string.Empty && hlp.GetAttribute("Url") != helpItem.URL)
                    {
                        hlp.SetAttribute("Url", helpItem.URL);
                        Changed = true;
                    }
                    if (helpItem.MailTo != string.Empty && hlp.GetAttribute("MailTo") != helpItem.MailTo)
                    {
                        hlp.SetAttribute("MailTo", helpItem.MailTo);
                        Changed = true;
                    }
                    if (hlp.Attributes["IconId"].Value !=  helpItem.IconID)
                    {
                        hlp.SetAttribute("IconId", helpItem.IconID);
                        Changed = true;
                    }
                    return Changed;
                }
            }
            // No item with this caption exists in the group, so a full element is built; the
            // attribute names "Url" and "IconId" differ in case from the field names.
            XmlElement hlpItm = xmlDoc.CreateElement("HelpItem");
            hlpItm.SetAttribute("Caption", helpItem.Caption);
            hlpItm.SetAttribute("Description", helpItem.Description);
            hlpItm.SetAttribute("Type", helpItem.Type);
            if(helpItem.Filename !=string.Empty)
            {
                hlpItm.SetAttribute("Filename", helpItem.Filename);
            }
            if(helpItem.Help != string.Empty)
            {
                hlpItm.SetAttribute("Help", helpItem.Help);
            }
            if (helpItem.URL != string.Empty)
            {
                hlpItm.SetAttribute("Url", helpItem.URL);
            }
            if (helpItem.MailTo != string.Empty)
            {
                hlpItm.SetAttribute("MailTo", helpItem.MailTo);
            }
            hlpItm.SetAttribute("IconId", helpItem.IconID);
            helpGroup.AppendChild(hlpItm);
            return true   ;
        }
        
        /// <summary>
        /// Defaults to an OK button with an error icon, so every call without extra arguments looks
        /// like an error box.
        /// </summary>
        private DialogResult ShowMessage(String text,
                        string caption = "Tool bar Helper Message"                   ,
                        MessageBoxButtons buttons = MessageBoxButtons.OK,
                        MessageBoxIcon icon = MessageBoxIcon.Error)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }
 
 
         
            /// <summary>
            /// Reads the per-user "CSharpAddinPath" value and ensures it ends with a backslash. If
            /// the key or value is missing, the exception is shown and a common application data
            /// folder is used instead.
            /// </summary>
            public string GetCSharpAddonsPath()
            {
                try
                {
                    RegistryKey rk = Registry.CurrentUser.OpenSubKey(@"Software\Mirilio\Powerproject Teamplan\1.0\Paths7", false);
                    string pth = rk.GetValue("CSharpAddinPath").ToString();
                    rk.Close();
                    // AES appends a trailing backslash if missing, so callers can concatenate file
                    // names directly.
                    return AES(pth);

                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message, "Unable to read user registry - GetCSharpAddonsPath");
                    // The older "Mirilio Powerproject" folder is tried first; it is replaced by
                    // "Powerproject" only when it does not exist and the major version is 15 or
                    // more.
                    string pth = AES(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)) + @"Mirilio Powerproject\Addons\";
 
                    if (  (!Directory.Exists(pth) && (GetMajorVersion() >= 15)))
                    {
                        pth = AES(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)) + @"Powerproject\Addons\";
                    }
                    return pth;
               }
            }
        int GetMajorVersion()
        {
            // Without an application object or version text, the code assumes version 14, which
            // keeps the older "Mirilio Powerproject" folder names in the lookups.
            if( App == null)
            {
                return 14 ;
            }
            string App_Version = App?.Version  ;
            if(string.IsNullOrEmpty(App_Version))
            {
                return 14;
            }
            // Takes the text before the first dot, for example "15.2.1" gives 15; a non-numeric
            // prefix makes Convert.ToInt16 throw.
            return Convert.ToInt16(App_Version.Split('.')[0]);
        }
        /// <summary>
        /// Adds a trailing backslash only when absent, for example "C:\Data" becomes "C:\Data\" and
        /// "C:\Data\" stays unchanged.
        /// </summary>
        string AES (string Path )
        {
             return Path + (Path.EndsWith( @"\") ? "" : @"\");

        }
        /// <summary>
        /// Returns the help XML path to edit. A "DynHelpRibbon" registry value, when present, wins
        /// over the installed file. When it is absent and Redirect is true, a copy is made under
        /// common application data and the value is created. Any failure returns the installed file
        /// path.
        /// </summary>
        string GetXMLHelpFilePath(bool Redirect)
        {
            String RetVal = string.Empty;
            try
            {

                // The installed file path is kept as the fallback return value and as the source
                // for any copy.
                RetVal = GetPowerprojectApplicationPath() + "ribbon_help.xml";

                // Opened with write access because the redirect branch may add a value. If the key
                // cannot be opened, rk is null, RegEntryExists reports false and SetValue throws
                // into the inner catch.
                RegistryKey rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Mirilio\PowerProject TeamPlan\1.0\Misc\", true);
                if( !RegEntryExists(rk , "DynHelpRibbon"))
                {
                    // Without Redirect, a missing value just means the installed file is used as
                    // it is.
                    if(Redirect)
                    {
                        try
                        {
                            string Path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\" + @"Mirilio Powerproject";
                            // Same folder choice as the add-ins path: the older folder name first,
                            // and "Powerproject" only for version 15 or later when the older
                            // folder is absent.
                            if ((GetMajorVersion() >= 15) && !Directory.Exists(Path))
                            {
                                Path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\"  + @"Powerproject";

                            }
                            if (!Directory.Exists(Path))
                            {
                                Directory.CreateDirectory(Path);
                            }
                            // An existing copy is never overwritten, so earlier edits to the
                            // redirected file are kept.
                            if (!File.Exists(Path + @"\ribbon_help.xml"))
                            {
                                File.Copy(RetVal, (Path + @"\ribbon_help.xml"));
                            }
                            // Written before falling through, so the read below always finds the
                            // value on this path.
                            rk.SetValue("DynHelpRibbon", Path + @"\ribbon_help.xml", RegistryValueKind.String);
                        }
                        catch (Exception ex)
                        {
                            ShowMessage("Unable to set alternate location for ribbon_Help.xml", ex.Message);
                            return RetVal;
                        }


                    }
                    else
                    { return RetVal; }
                 }
                 
                // Both a newly created value and an existing one are read back here.
                string RetVal2 =  rk.GetValue("DynHelpRibbon").ToString();
                rk.Close();
                // Recreates the redirected file from the installed one if it was deleted while the
                // registry value remained.
                if(!File.Exists(RetVal2))
                {
                    File.Copy(RetVal, RetVal2);
                }
                return RetVal2;
                

            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message, "Unable to read user registry");
                return RetVal;
            }

        }
        /// <summary>
        /// Builds a permission set holding full file access to the path and reports whether it is a
        /// subset of the current AppDomain's granted set.
        /// </summary>
        bool CurrentUserHasWritePermission(string path)
        {
            var permissionSet = new PermissionSet(PermissionState.None);
            var writePermission = new FileIOPermission(FileIOPermissionAccess.AllAccess, path);
            permissionSet.AddPermission(writePermission);
            if (permissionSet.IsSubsetOf(AppDomain.CurrentDomain.PermissionSet))
                return true;
            else
                return false;
           }
        /// <summary>
        /// Treats a null key as having no values, so callers can pass the result of OpenSubKey
        /// unchecked.
        /// </summary>
        bool RegEntryExists(RegistryKey Key, string Name)
        {
            if( Key == null)
            {
                return false ;
            }
 
            string[] names = Key.GetValueNames();
            foreach (string s in names)
            {
                if (s == Name)
                {
                    return true;
                }
 
            }
            return false;

        }
        /// <summary>
        /// Reads the "Path" value from the application's App Paths registry key; on any failure it
        /// shows the error and returns an empty string.
        /// </summary>
        public string GetPowerprojectApplicationPath()
        {

            try
            {
                RegistryKey rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\MirilioPowerproject.exe", false);
                 string pth = rk.GetValue("Path").ToString();
                rk.Close();
                return pth ;

            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message, "Unable to read user registry - GetPowerprojectApplicationPath");
                return string.Empty;
            }

        }
        /// <summary>
        /// Performs the same registry lookup and the same fallback folder choice as
        /// GetCSharpAddonsPath.
        /// </summary>
        public string GetV14AddonsPath()
        {
            try
            {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(@"Software\Mirilio\Powerproject Teamplan\1.0\Paths7", false);
                 string pth = rk.GetValue("CSharpAddinPath").ToString();
                rk.Close();
                return AES(pth);

            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message, "Unable to read user registry - GetCSharpAddonsPath");
                string pth = AES(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)) + @"Mirilio Powerproject\Addons\";

                if ((!Directory.Exists(pth) && (GetMajorVersion() >= 15)))
                {
                    pth = AES(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)) + @"Powerproject\Addons\";
                }
                return pth;
            }
        }

        /// <summary>
        /// Makes the tab and group visible, then finds the button by macro key or creates it.
        /// Caption, description, tooltip and icon are set in both cases, so repeated calls refresh
        /// an existing button instead of adding a duplicate.
        /// </summary>
        Teamplan.CommandBarControl AssertShortcut(ToolbarHelperArguments Args)
        {
          
           Teamplan.RibbonTab Tab =   AssertNamedTab(Args.TabName, App);
            Tab.Visible = true;
            Teamplan.RibbonGroup Grp =  AssertNamedGroup(Args.TabGroupName, Tab);
            Grp.Visible = true;
            // For example, "MyAddin.dll" and "Run" give "MyAddin.dll:Run".
            string m1 = Args.AssemblyFileName + ":" + Args.FunctionName;
            Teamplan.CommandBarControl cmbarctrl;
 
            
 
            // A null result means no button in this group carries the key, so a new macro button
            // is added.
            cmbarctrl = FindExistingShortcut(m1, Grp);
            if( cmbarctrl == null)
            {
               // The button type marks it as a C# add-in macro file entry, and the key built above
               // is passed as its macro text.
               cmbarctrl =  Grp.Controls.AddMacroButton(Teamplan.ppMacroButtonType.ppCSAddInMacroFile, m1, 1);
                cmbarctrl.Caption = Args.ShortcutText;
                cmbarctrl.DescriptionText = Args.ToolTipContent;
                cmbarctrl.TooltipText = Args.ShortcutText;
                AddorUPdateIcon(Args, cmbarctrl);
                cmbarctrl.Visible = true;
            }
            else
            {
                cmbarctrl.Caption = Args.ShortcutText;
                cmbarctrl.DescriptionText = Args.ToolTipContent;
             
                cmbarctrl.TooltipText = Args.ToolTipTitle ;
                AddorUPdateIcon(Args, cmbarctrl);

            }

           
             return cmbarctrl ;
        }
 
        /// <summary>
        /// Only the first command bar's ribbon tabs are searched, and matching is by exact,
        /// case-sensitive name.
        /// </summary>
        private Teamplan.RibbonTab AssertNamedTab(string Name,Teamplan.Application App)
        {
            foreach(Teamplan.RibbonTab a_Tab in App.CommandBars.Item(0).RibbonTabs)
            {
                if(a_Tab.Name == Name)
                {
                    return a_Tab;
                }
            }
            // The current tab count is passed as the position argument for the new tab.
            Teamplan.RibbonTab New_Tab = App.CommandBars.Item(0).RibbonTabs.Add( App.CommandBars.Item(0).RibbonTabs.Count ) ;
            New_Tab.Name = Name;
            New_Tab.Visible = true;
            return New_Tab;
        }
        /// <summary>
        /// Finds a group by exact name within the given tab, or adds one with the current group
        /// count as its position.
        /// </summary>
        private Teamplan.RibbonGroup AssertNamedGroup(string Name, Teamplan.RibbonTab ParentTab)
        {
            foreach(Teamplan.RibbonGroup a_Group in ParentTab.RibbonGroups)
            {
                if(a_Group.Name == Name)
                {
                    return a_Group ;
                }
            }
            Teamplan.RibbonGroup New_Group = ParentTab.RibbonGroups.Add(ParentTab.RibbonGroups.Count);
            New_Group.Name = Name;            
            New_Group.Visible = true;
            return New_Group    ;
        }
        /// <summary>
        /// Button parameters are compared with a leading "!", so the key "MyAddin.dll:Run" matches
        /// a parameter of "!MyAddin.dll:Run".
        /// </summary>
        private Teamplan.CommandBarControl FindExistingShortcut(string TargetName, Teamplan.RibbonGroup Grp)
        {
            foreach(Teamplan.CommandBarControl Btn  in Grp.Controls)
            {
                if(Btn.Parameter == "!" + TargetName )
                {
                    return Btn ;
                }
            }
            return null ;
        }
        /// <summary>
        /// Returns silently when the icon name is empty, does not end in ".ico", or the file is
        /// missing; only an exception from the lookup or SetIconFromFile is shown.
        /// </summary>
        private void AddorUPdateIcon( ToolbarHelperArguments Args, Teamplan.CommandBarControl butn)
        {
            try
            {
 
                if (Args.IconFileName == string.Empty)
                {
                    return;
                }
                // The check is case-sensitive, so a name ending in ".ICO" is skipped.
                if (! Args.IconFileName.EndsWith(".ico"))
                {
                    return ;
                }
                // An empty constructed folder leaves IconPath as the bare file name.
                string IconPath =  ConstructVaildPath(Args.IconFilePathOptional, Args.AddinsPath) ;

                IconPath += Args.IconFileName ;
                if (!File.Exists(IconPath))
                {
                    return;
                }
                    
                   
                butn.SetIconFromFile(IconPath);
               
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message, "Error adding icon to shortcut");
               
            }
        }
        /// <summary>
        /// Adds a trailing backslash to the resolved folder unless it is empty, so the file name
        /// can be appended directly.
        /// </summary>
        private string ConstructVaildPath(string OptionPath ,string StandardPath)
        {
            String ConstructedPath = ConstructPath(OptionPath, StandardPath);
            if( ConstructedPath == String.Empty)
            {
                return string.Empty;
            }
            return AES(ConstructedPath);
        }
        /// <summary>
        /// An empty option gives the standard folder, an option not starting with "..\" is used as
        /// it is, and a "..\" option is placed under the standard folder.
        /// </summary>
        private string ConstructPath(string OptionPath, string StandardPath)
        {
            if( OptionPath == string.Empty)
            {
                return StandardPath;
            }
            if (!isRelativePath(OptionPath))
            {
                return OptionPath;
            }
           
            // For example, standard "C:\Addins\" and option "..\Icons" give "C:\Addins" plus
            // "\Icons", which is "C:\Addins\Icons".
            return RemoveFinalPathSeperator(StandardPath) + ConvertRelativeToAbsolute(OptionPath);
            
        }
        /// <summary>
        /// Every "..\" becomes "\", so the result stays under the standard folder rather than
        /// moving up a level.
        /// </summary>
        private string ConvertRelativeToAbsolute(string Path)
        {
            return Path.Replace(@"..\", @"\");
        }
        private string RemoveFinalPathSeperator(string Path)
        {
            if(Path.EndsWith(@"\"))
            {
                return Path.Substring(0, Path.Length - 1);
            }
            return Path;
        }
        /// <summary>
        /// Only a leading "..\" counts as relative; "Icons\" or ".\Icons" are returned unchanged by
        /// ConstructPath.
        /// </summary>
        private bool isRelativePath(string Path)
        {
            return Path.StartsWith(@"..\");
        }
    }
     
 
 
}

namespace ScheduleFromIFC // Controls
{
    /// <summary>
    /// Base for the page controls. Derived pages override the navigation checks and lifecycle hooks
    /// and raise StatusChange through OnStatusChange; the static helpers are also callable without
    /// an instance.
    /// </summary>
    public class uc_Base : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.Label label1;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label2;

        /// <summary>
        /// Raised with EventArgs.Empty by OnStatusChange, and only when a handler is attached.
        /// </summary>
        public virtual event EventHandler StatusChange;

        protected virtual void OnStatusChange()
        {
            if (this.StatusChange != null)
                this.StatusChange(this, EventArgs.Empty);
        }
        public virtual void OnLoad()
        {
            
        }
        public virtual void OnResizeEnd()
        {

        }
        public virtual void OnLeave()
        {

        }
        public virtual bool CanGoNext()
        {
            //Overridden by some controls that do not allow the user to leave if not in a valid state"
            return true;
        }
        public virtual bool CanGoBack()
        {
            //overridden by control that do not allow the user to leave
            return true;

        }
        public virtual bool CanExecute()
        {
            //overriden by controls that have a valid operation to perfom
            return false;

        }
        /// <summary>
        /// Builds five fonts from ST.BaseFontSize and ST.WindowsZoomFactor, picks an image list
        /// from the title font size, then applies images and fonts to all nested controls. For
        /// example, with values 9 and 1.5, the title size is 9 / 1.5 = 6 points.
        /// </summary>
        public virtual void RescaleControlText(UserControl UC)
        {
             
            if (UC == null)
            {
                return;
            }
            // Paired with ResumeDrawing below; the null check above returns before drawing is
            // suspended.
            DrawingControl.SuspendDrawing(UC);
 
            // This size is not divided by the zoom factor, unlike the other four.
            Font fnt = new Font(UC.Font.FontFamily, ST.BaseFontSize );
            Font lblFont = new Font(UC.Font.FontFamily, (ST.BaseFontSize+1)  / ST.WindowsZoomFactor);
            Font TitleFont = new Font(UC.Font.FontFamily, ST.BaseFontSize / ST.WindowsZoomFactor );
            Font FormTitle = new Font(UC.Font.FontFamily, (ST.BaseFontSize +2)/ ST.WindowsZoomFactor );
            Font TreeOrList = new Font(UC.Font.FontFamily, (ST.BaseFontSize -2) / ST.WindowsZoomFactor);
            // The image set follows the title font's point size, so larger text gets larger icons.
            ImageList Iml = GetImageListForFontSize(TitleFont.SizeInPoints );
            SetImageByControlType(UC.Controls, Iml);
            SetFontByControlType(UC.Controls, fnt, TitleFont, lblFont, FormTitle, TreeOrList);
           
                DrawingControl.ResumeDrawing(UC);
             
        }
        /// <summary>
        /// Gets resized fonts based on the users font settings for the control and child controls on the control passed 
        /// </summary>
        public virtual void RescaleNewItemText(Control cntrl,FontFamily FF)
        {

            // Applies the same size calculations to one control and its children, taking the font
            // family from the caller instead of the control.
            Font fnt = new Font(FF, ST.BaseFontSize);
            Font lblFont = new Font(FF, (ST.BaseFontSize + 1) / ST.WindowsZoomFactor);
            Font TitleFont = new Font(FF, ST.BaseFontSize / ST.WindowsZoomFactor);
            Font FormTitle = new Font(FF, (ST.BaseFontSize + 2) / ST.WindowsZoomFactor);
            Font TreeOrList = new Font(FF, (ST.BaseFontSize - 2) / ST.WindowsZoomFactor);
            SetFontForControl(fnt, TitleFont, lblFont, FormTitle, TreeOrList,cntrl);
           
        }
        /// <summary>
        /// Bands are under 8 points, 8 to under 16, 16 to under 24, and 24 or more; for example, 10
        /// points selects Medium24.
        /// </summary>
        public static  ImageList GetImageListForFontSize(float FntSize )
        {
            if (FntSize < 8)
            {
                return GlobalImageLists.Small16;
            }
            if(( FntSize >=8  ) && (FntSize < 16))
            {
                return GlobalImageLists.Medium24;
            }
            if ((FntSize >= 16) && (FntSize < 24))
            {
                return GlobalImageLists.Medium32;
            }
            return GlobalImageLists.Large48;
        }
        /// <summary>
        /// Walks the tree depth first, so children are updated before their parent.
        /// </summary>
        public static void  SetImageByControlType(Control.ControlCollection cntrlCol, ImageList Iml)
        {
            foreach (Control cntrl1 in cntrlCol)
            {
                if (cntrl1.HasChildren)
                {
                    SetImageByControlType(cntrl1.Controls, Iml);

                }
                // Matching uses the exact runtime type name, so subclasses of these controls are
                // not matched.
                string CType = cntrl1.GetType().Name ;
                switch (CType)
                {
                    case "CheckBox":
                        CheckBox CBr = cntrl1 as CheckBox;
                        if(CBr.ImageList != null)
                        {
                            if (CBr.ImageList != Iml)
                            {
                                CBr.ImageList = Iml;
                            }
                        }
                        break;
                    case "ListView":
                        ListView LV = cntrl1 as ListView;
                        if(LV.SmallImageList != null)
                        {
                            if (LV.SmallImageList != Iml)
                            {
                                LV.SmallImageList = Iml;
                            }
                        }
                        break;
                    case "Button":
                      
                      // Unlike CheckBox and ListView, a Button receives the list even when it had
                      // none.
                      Button btn = cntrl1 as Button;
                         
                        if (btn.ImageList != Iml)
                        {
                            btn.ImageList = Iml;
                       
                        }
                        break;
                    case "PictureBox":
                        PictureBox Pct = cntrl1 as PictureBox;
                        if(Pct.Image != null)
                        {
                            // The control's Tag, cast to string, is used as the image key; only
                            // PictureBoxes that already show an image are changed.
                            Pct.Image = Iml.Images[(string)Pct.Tag];
                        }
                        
                        break;

                }
            }
        }
        
        /// <summary>
        /// Applies SetFontForControl to each control in the collection; that method recurses into
        /// children.
        /// </summary>
        public static void SetFontByControlType(Control.ControlCollection cntrlCol, Font fnt, Font lblFont, Font TitleFont, Font FormTitle, Font TreeOrList)
        {
            foreach (Control cntrl1 in cntrlCol)
            {
                SetFontForControl(fnt, lblFont, TitleFont, FormTitle, TreeOrList, cntrl1);
            }
        }
        /// <summary>
        /// Children are handled first, then this control, by type name and AccessibleRole.
        /// </summary>
        private static void SetFontForControl(Font fnt, Font lblFont, Font TitleFont, Font FormTitle, Font TreeOrList, Control cntrl1)
        {
            if (cntrl1.HasChildren)
            {
                SetFontByControlType(cntrl1.Controls, fnt, lblFont, TitleFont, FormTitle, TreeOrList);

            }
            string CType = cntrl1.GetType().Name;
            switch (CType)
            {
                case "Label":
                case "CheckBox":
                case "ListView":
                case "ListBox":
                case "CheckedListBox":
                case "Button":
                case "RadioButton": 
                    // An explicit AccessibleRole of None leaves the font unchanged; the default
                    // role value is Default, not None, so unmarked controls are still restyled.
                    if (( cntrl1.AccessibleRole == AccessibleRole.None) )
                    {
                        break;
                    }
                    else
                    {
                        if (cntrl1.AccessibleRole == AccessibleRole.TitleBar)
                        {
                            cntrl1.Font = TitleFont;
                        }
                        else
                        {
                                cntrl1.Font = lblFont;
                        }
                    }
                    break;

                case "ComboBox":
                case "TextBox":
                case "MaskedTextBox":
                case "GroupBox":
                    // For input controls and group boxes, the TitleBar role selects the FormTitle
                    // font, and any other role selects the label font.
                    if (cntrl1.AccessibleRole == AccessibleRole.TitleBar)
                    {
                        cntrl1.Font = FormTitle;
                    }
                    else
                    { cntrl1.Font = lblFont; }
                    break;
                // These two types take the label font whatever their accessible role.
                case "TreeView":
                case "DataGridView":
                    cntrl1.Font = lblFont;
                    break;
                  
                  
            }
        }
        /// <summary>
        /// Creates two labels, sets the control's back colour and inherited scaling, and attaches
        /// uc_Base_Load to the Load event.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 23);
            this.label1.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(29, 33);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(48, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "uc_base";
            // 
            // uc_Base
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "uc_Base";
            this.Load += new System.EventHandler(this.uc_Base_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        private void uc_Base_Load(object sender, EventArgs e)
        {

        }
    }
    /// <summary>
    /// Event data passed between pages: the flags ask for the next or previous page or edit-all
    /// mode, with the pages involved, a pass result and status text.
    /// </summary>
    public class CustomUserControlEventArgs : System.EventArgs
    {
        public Boolean RequestNextPage = false;
        public Boolean RequestPreviousPage = false;
        public Boolean EditAllMode = false;
        /// <summary>
        /// No page is set by default; both page fields stay null unless the sender assigns them.
        /// </summary>
        public ProfilePage RequestingPage;
        public ProfilePage RequestedPage;
        public Boolean Pass = false;
        public string StatusText = "";
 
    }
}
