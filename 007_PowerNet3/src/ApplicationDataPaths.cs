/*
 * Maps the program's folders to two roots and keeps the per-user copy filled from the shared one.
 * The shared copy sits under the all-users application data folder and the per-user copy under the
 * roaming application data folder. ValidateFolders must run before the public path properties are
 * relied on. It creates the shared root and its subfolders, then copies the whole shared tree to
 * the user root when that root is missing or when IsUpToDate finds the user's recorded date older
 * than _FileVersionDate. ResetToDefaultFiles discards the user root and copies it again, and both
 * copies go through RecursiveCopy, which overwrites files of the same name.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PowerNet3
{
    public class ApplicationDataPaths
    {
        /// <summary>
        /// This is the per-user root. Each public folder property joins it with a subfolder name
        /// ending in a backslash, so callers can append a file name directly; for example, Views +
        /// DefaultView gives the startup view file inside the user's Views folder.
        /// </summary>
        private string _user_PowernetAppData =  Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Mirilio Powernet Data\\";
        internal string PrintSettings { get { return _user_PowernetAppData + _PrintSettings;  } }
        /// <summary>
        /// The Install* properties point at the same subfolders under the shared root. They are
        /// private and used only to create the shared folders in ValidateFolders.
        /// </summary>
        private string InstallPrintSettings { get { return _PowernetAppData + _PrintSettings; } }

        internal string Images { get { return _user_PowernetAppData + _Images;  } }
        private string InstallImages { get { return _PowernetAppData + _Images; } }

        internal string Shapes { get { return _user_PowernetAppData + _Shapes; } }
        private string InstallShapes { get { return _PowernetAppData + _Shapes; } }

        internal string Views { get { return _user_PowernetAppData + _Views;  } }
        private string InstallViews { get { return _PowernetAppData + _Views; } }

        internal string Borders { get { return _user_PowernetAppData + _Borders; } }
        private string InstallBorders { get { return _PowernetAppData + _Borders; } }

        internal string ProjectData { get { return _user_PowernetAppData + _ProjectData; } }
        private string InstallProjectData { get { return _PowernetAppData + _ProjectData; } }

        /// <summary>
        /// Unlike the folder properties, DefaultView and DefaultImageList hold bare file names with
        /// no folder. Of the two, only DefaultView can be changed at run time.
        /// </summary>
        internal string DefaultView { get { return _DefaultView; } set { _DefaultView = value; } }
        internal string DefaultImageList { get { return _DefaultImageList; } }

        private string _CommonAppData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        private string _PowernetAppData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Mirilio Powernet Data\\";
        private string _PrintSettings = "Print Settings\\";
        private string _Images = "Images\\";
        private string _Shapes = "Shapes\\";
        private string _Views = "Views\\";
        private string _Borders = "Borders\\";
        private string _ProjectData = "Project Data\\";
        private string _DefaultView = "Startup View.PNV";
        private string _DefaultImageList = "DefaultImageList.dic";

        /// <summary>
        /// Parsed with an explicit day/month/year pattern and the invariant culture, so the value
        /// does not depend on the machine's regional settings. Raising it makes IsUpToDate report
        /// false for any user whose recorded date is older, and ValidateFolders then recopies the
        /// shared tree over their files on the next run.
        /// </summary>
        private DateTime _FileVersionDate = DateTime.ParseExact("04/12/2015", "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);

        internal bool ValidateFolders()
        {
            try
            {
                //Check we can see the root all users App Data
                if (!Directory.Exists(_CommonAppData))
                {
                    // Nothing can be created without the all-users folder. Besides a caught
                    // exception, this is the only way the method returns false.
                    Logging.Msg(Logging.MessageType.ERROR, Langs.GT("NoCommonData"), "ApplicationDataPaths.ValidateFolders", 2);
                    return false;
                }
                //Check all users powernet Appdata exists
                if (!Directory.Exists(_PowernetAppData))
                {
                    Logging.Msg(Logging.MessageType.INFO, Langs.GT("CreatingDirectory"), _PowernetAppData, "ApplicationDataPaths.ValidateFolders");
                    Directory.CreateDirectory(_PowernetAppData);
                }

                //---Install files (read only to user) ---

                if (!Directory.Exists(InstallImages))
                {
                    // Each shared subfolder is created empty if absent, so the per-user copy below
                    // always receives the full folder layout even before any content has been
                    // placed there.
                    Logging.Msg(Logging.MessageType.INFO, Langs.GT("CreatingDirectory"), InstallImages, "ApplicationDataPaths.ValidateFolders");
                    Directory.CreateDirectory(InstallImages);
                }
                if (!Directory.Exists(InstallShapes))
                {
                    Logging.Msg(Logging.MessageType.INFO, Langs.GT("CreatingDirectory"), InstallShapes, "ApplicationDataPaths.ValidateFolders");
                    Directory.CreateDirectory(InstallShapes);
                }
                if (!Directory.Exists(InstallViews))
                {
                    Logging.Msg(Logging.MessageType.INFO, Langs.GT("CreatingDirectory"), InstallViews, "ApplicationDataPaths.ValidateFolders");
                    Directory.CreateDirectory(InstallViews);
                }
                if (!Directory.Exists(InstallBorders))
                {
                    Logging.Msg(Logging.MessageType.INFO, Langs.GT("CreatingDirectory"), InstallBorders, "ApplicationDataPaths.ValidateFolders");
                    Directory.CreateDirectory(InstallBorders);
                }
                if (!Directory.Exists(InstallProjectData))
                {
                    Logging.Msg(Logging.MessageType.INFO, Langs.GT("CreatingDirectory"), InstallProjectData, "ApplicationDataPaths.ValidateFolders");
                    Directory.CreateDirectory(InstallProjectData);
                }
                if (!Directory.Exists(InstallPrintSettings))
                {
                    Logging.Msg(Logging.MessageType.INFO, Langs.GT("CreatingDirectory"), InstallPrintSettings, "ApplicationDataPaths.ValidateFolders");
                    Directory.CreateDirectory(InstallPrintSettings);
                }

                //---Per user settings files---
                if (!Directory.Exists(_user_PowernetAppData))
                {
                    // A missing user root gets a full copy of the shared tree; RecursiveCopy
                    // creates the target folders itself.
                    Logging.Msg(Logging.MessageType.INFO, Langs.GT("CloningDirectory"), _user_PowernetAppData, "ApplicationDataPaths.ValidateFolders");
                    RecursiveCopy(_PowernetAppData, _user_PowernetAppData);
                }
                else
                {
                    // Whenever IsUpToDate returns false it also writes the version date to the
                    // user's marker file. As long as that write succeeds, later runs keep the
                    // user's files after one recopy.
                    if (!IsUpToDate(_FileVersionDate))
                    {
                        Logging.Msg(Logging.MessageType.INFO, Langs.GT("CloningDirectory"), _user_PowernetAppData, "ApplicationDataPaths.ValidateFolders");
                        RecursiveCopy(_PowernetAppData, _user_PowernetAppData);
                    }
                }
                // Reached even if copying failed part way, because RecursiveCopy logs and absorbs
                // its own exceptions.
                return true;
            }
            catch (Exception ex)
            {
                // Any other exception, such as being unable to create a folder, is logged and
                // reported as false.
                Logging.Msg(Logging.MessageType.EXCEPTION, ex.Message, "ApplicationDataPaths.ValidateFolders", 1);
                return false;
            }
        }

        /// <summary>
        /// Discards every file in the user root, including the user's edits and the update marker
        /// file, then rebuilds the root from the shared tree. Any exception stops the sequence at
        /// that step and is ignored without logging.
        /// </summary>
        internal void ResetToDefaultFiles()
        {
            try
            {
                Directory.Delete(_user_PowernetAppData, true);
                Directory.CreateDirectory(_user_PowernetAppData);
                RecursiveCopy(_PowernetAppData, _user_PowernetAppData);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Compares the date stored in LastUpdated.txt in the user root with VersionDate. A
        /// missing, unreadable or unparsable file, or a stored date earlier than VersionDate,
        /// rewrites the file with VersionDate and returns false. An equal or later stored date
        /// returns true and leaves the file alone. For example, a stored date one day before
        /// VersionDate gives false and the file then holds VersionDate, so a second call returns
        /// true.
        /// </summary>
        private bool IsUpToDate(DateTime VersionDate)
        {
            string DateFilePath = _user_PowernetAppData + "LastUpdated.txt";

            //Check update date matches that of installed version
            if (!File.Exists(DateFilePath)) //Missing
            {
                WriteUpdateFile(VersionDate, DateFilePath);
                return false;
            }

            string DateString = string.Empty;
            try
            {
                DateString = File.ReadAllText(DateFilePath);
            }
            catch (Exception ex) //Error reading
            {
                Logging.Msg(Logging.MessageType.ERROR, "Unable to read update file. ", ex.Message, "ApplicationDataPaths.IsUpToDate");
                WriteUpdateFile(VersionDate, DateFilePath);
                return false;
            }

            DateTime Updatedate = DateTime.MinValue;
            try
            {
                // Reads back the text that WriteUpdateFile wrote with ToLongDateString; both
                // conversions use the current culture.
                Updatedate = Convert.ToDateTime(DateString);
            }
            catch (Exception ex) //Bad date
            {
                Logging.Msg(Logging.MessageType.ERROR, "Unable to interpret update file contents as date. ", ex.Message, "ApplicationDataPaths.IsUpToDate");
                WriteUpdateFile(VersionDate, DateFilePath);
                return false;
            }


            if (VersionDate <= Updatedate)
                return true; //No we'll just keep what we've got
            else
            {
                WriteUpdateFile(VersionDate, DateFilePath);
                return false;
            }
        }

        /// <summary>
        /// A failed write is only logged, so the marker keeps its old content and IsUpToDate
        /// returns false again on the next check.
        /// </summary>
        private static void WriteUpdateFile(DateTime VersionDate, string Path)
        {
            try
            {
                File.WriteAllText(Path, VersionDate.ToLongDateString());
            }
            catch (Exception ex)
            {
                Logging.Msg(Logging.MessageType.ERROR, "Unable to write update file. ", ex.Message, "ApplicationDataPaths.WriteUpdateFile");
            }
        }
        /// <summary>
        /// Copies every file of sourceDir into targetDir, overwriting same-named files, then
        /// recurses into each subfolder under the same name. For example, shared root\Views\x.PNV
        /// lands at user root\Views\x.PNV. Files that exist only in the target are kept.
        /// </summary>
        private void RecursiveCopy(string sourceDir, string targetDir)
        {
            try
            {
                Directory.CreateDirectory(targetDir);

                foreach (string file in Directory.GetFiles(sourceDir))
                    File.Copy(file, Path.Combine(targetDir, Path.GetFileName(file)), true);

                foreach (string subDir in Directory.GetDirectories(sourceDir))
                    RecursiveCopy(subDir, Path.Combine(targetDir, Path.GetFileName(subDir)));
            }
            catch (Exception ex)
            {
                // An exception ends the copy of this folder only. Each recursive call has its own
                // catch, so the caller goes on with its remaining subfolders.
                Logging.Msg(Logging.MessageType.EXCEPTION, ex.Message, sourceDir, "RecursiveCopy");
            }
        }

    }
}
