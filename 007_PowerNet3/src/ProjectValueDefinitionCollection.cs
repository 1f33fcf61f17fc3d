/*
 * Keeps an ordered list of ProjectValueDefinition entries and moves it to and from a tab-separated
 * text file. Load appends one entry per data line, numbers Rank by position, and takes the
 * collection GUID from a "[GUID]" line; blank lines and lines starting with an apostrophe are
 * skipped. Saving writes comment lines, the GUID line, a blank line and then one line per entry to
 * the directory joined with the file name. The bool constructor creates a one-entry default list
 * with a new GUID.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;


namespace PowerNet3
{
    public class ProjectValueDefinitionCollection
    {

        #region Properties for storage
        internal string CollectionDirectoryPath { get; set; }
        internal string CollectionFilename { get; set; }
        /// <summary>
        /// Plain concatenation, so the directory must end with a separator: "Lists\" + "a.txt"
        /// gives "Lists\a.txt". A null directory leaves just the file name, which resolves against
        /// the current directory.
        /// </summary>
        internal string CollectionFileandPath { get { return CollectionDirectoryPath + CollectionFilename; } }
        internal string CollectionGUID { get; set; }
        /// <summary>
        /// Returns -1 when the list is null, so callers can tell a missing list from an empty one
        /// (0).
        /// </summary>
        internal int Count()
        {
            if (DataSlots == null)
            {
                return -1;
            }
            else
            {
                return this.DataSlots.Count;
            }
        }

        #endregion

        internal List<ProjectValueDefinition> DataSlots = new List<ProjectValueDefinition>();

        public ProjectValueDefinitionCollection() { }
        /// <summary>
        /// The argument's value is not read; any call with a bool builds the default list.
        /// </summary>
        public ProjectValueDefinitionCollection(bool UseDefaultValues)
        {
            UseDefaultViewDefinitionValues();
        }

        /// <summary>
        /// Appends to DataSlots without clearing it first, so loading into a filled collection adds
        /// to what is there. Returns false only when the file cannot be opened or read; errors on
        /// single lines are swallowed inside the loop.
        /// </summary>
        internal bool Load(string FName)
        {
            StreamReader RdFile = null;
            try
            {
                CollectionDirectoryPath = FName;

                int cLineCount = 0;

                RdFile = null;
                RdFile = new StreamReader(FName);
                while (!RdFile.EndOfStream)
                {

                    try
                    {
                        cLineCount++;
                        string DataLine = RdFile.ReadLine().Trim(); ;
                        if (DataLine.Length == 0)
                        {
                            continue;
                        }
                        if (DataLine.Substring(0, 1) == "'")
                        {
                            continue;
                        }
                        else
                        {
                            string[] readLine = DataLine.Split('\t');
                            // Fewer than two tab-separated fields (upper bound below 1) is logged
                            // with the line number and skipped.
                            if (readLine.GetUpperBound(0) < 1)
                            {
                                Logging.Msg(Logging.MessageType.EXCEPTION, Langs.GT("Err_loadPropertyList"), string.Format(Langs.GT("InvalidLine"), cLineCount, FName), "ProjectValueDefinitionCollection.LoadPropertyValueList");
                                continue;
                            }

                            // A second GUID line replaces the value taken from the first.
                            if (readLine[0] == "[GUID]")
                            {
                                CollectionGUID = readLine[1];
                                continue;
                            }

                            DataSlots.Add(new ProjectValueDefinition(readLine));
                            // Rank equals the list index: with an empty list, the first data line
                            // gets 0 and the third gets 2. Comment, blank and GUID lines are not
                            // counted, and when entries already exist, numbering continues from
                            // their count.
                            DataSlots[DataSlots.Count - 1].Rank = DataSlots.Count - 1;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                RdFile.Close();
                RdFile.Dispose();
                RdFile = null;
                return true;
            }
            catch (Exception ex)
            {
                Logging.Msg(Logging.MessageType.EXCEPTION, Langs.GT("UnexpectedError"), ex.Message.ToString(), "ProjectValueDefinitionCollection.LoadPropertyValueList");
                return false;

            }
            finally
            {
                if (RdFile != null)
                {
                    RdFile.Close(); RdFile.Dispose();
                }
            }

        }




        internal void Save()
        {
            SavePropertyValueList();
        }

        /// <summary>
        /// An empty argument keeps the current file name or directory; any value given is stored
        /// before the write.
        /// </summary>
        internal void SaveAs(string FileName = "", string FilePath = "")
        {
            if (FilePath == "")
            {
                FilePath = this.CollectionDirectoryPath;
            }
            this.CollectionDirectoryPath = FilePath;

            if (FileName == "")
            {
                FileName = this.CollectionFilename;
            }
            CollectionFilename = FileName;
            SavePropertyValueList();
        }
        /// <summary>
        /// Errors are logged and not reported to the caller. Each entry line holds twelve
        /// tab-separated fields: moniker, source, member, drives, parameter, summary flag, cell
        /// flag, display name, base data type, rank, sub data type and sub UDF type.
        /// </summary>
        private void SavePropertyValueList()
        {
            try
            {
                using (StreamWriter writer = new StreamWriter(this.CollectionFileandPath))
                {
                    writer.WriteLine("'ProjectData value definition file for Powernet 3");
                    writer.WriteLine("'Defines a list of project values to be read from Powerproject");
                    writer.WriteLine("'source\tBar/Task\tMember\tDrives\tNamedValue\tINSummary\tInCell LegendName");
                    writer.WriteLine("[GUID]\t" + this.CollectionGUID);
                    writer.WriteLine("");
                    StringBuilder WrtString = new StringBuilder();
                    foreach (ProjectValueDefinition PNDef in DataSlots)
                    {
                        WrtString.Clear();
                        // The first four fields are written as enum names; the three type fields
                        // later are written as integers.
                        WrtString.Append(PNDef.Moniker.ToString());
                        WrtString.Append('\t');
                        WrtString.Append(PNDef.Source.ToString());
                        WrtString.Append('\t');
                        WrtString.Append(PNDef.Member.ToString());
                        WrtString.Append('\t');
                        WrtString.Append(PNDef.Drives.ToString());
                        WrtString.Append('\t');
                        // A blank parameter is written as "N/A" so its column always holds text.
                        if (PNDef.Paramater.Trim() == "") WrtString.Append("N/A"); else WrtString.Append(PNDef.Paramater);
                        WrtString.Append('\t');
                        WrtString.Append(PNDef.DispalyInSummary.ToString());
                        WrtString.Append('\t');
                        WrtString.Append(PNDef.DisplayInCell.ToString());
                        WrtString.Append('\t');
                        WrtString.Append(PNDef.UserDisplayName);
                        WrtString.Append('\t');
                        WrtString.Append((int)PNDef.BaseDataType);
                        WrtString.Append('\t');
                        WrtString.Append(PNDef.Rank.ToString());
                        WrtString.Append('\t');
                        WrtString.Append((int)PNDef.SubDataType);
                        WrtString.Append('\t');
                        WrtString.Append((int)PNDef.SubudfType);


                        writer.WriteLine(WrtString.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Msg(Logging.MessageType.EXCEPTION, Langs.GT("UnexpectedError"), ex.Message.ToString(), "ProjectValueDefinitionCollection.SavePropertyValueList");
            }
        }

        /// <summary>
        /// The directory path is not set here, so a plain Save writes to the default file name
        /// relative to the current directory unless SaveAs supplies a path. The single default
        /// entry shows the task name as cell content and in the summary.
        /// </summary>
        private void UseDefaultViewDefinitionValues()
        {
            CollectionFilename = "Default Cell Allocations.txt";
            CollectionGUID = Guid.NewGuid().ToString();
            DataSlots.Clear();
            ProjectValueDefinition PNDef = new ProjectValueDefinition();
            PNDef.Source = ProjectValueDefinition.TaskValueSource.BARANDTASK;
            PNDef.Member = ProjectValueDefinition.TaskValueMember.VALUE;
            PNDef.Moniker = ProjectValueDefinition.TaskValueName.Name;
            PNDef.Drives = ProjectValueDefinition.TaskValueDrives.CONTENT;
            PNDef.DispalyInSummary = true;
            PNDef.DisplayInCell = true;
            DataSlots.Add(PNDef);
        }
    }

}
