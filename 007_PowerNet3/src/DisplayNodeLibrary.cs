using System;

using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.IO;
using PowerNet3.Properties;

namespace PowerNet3
{
    internal class DisplayNodeLibrary 
    { 

        internal const  string FILEEXTENSION = ".slc";

        internal string FilePath  { get { return _filePath; } }
        internal string FileName { get { return _filename; } }
        
        internal string CollectionName {
            get { return _CollectionName; }
            set { _CollectionName = value; }
        }

        internal string GUID { get { return _CollectionGUID; } }

        private string _filePath = "";
        private string _filename = "";
        private string _CollectionName = "";
        private string _CollectionGUID = "";
        private List<NodeDescriptionItem> _NodeDescriptionItems = new List<NodeDescriptionItem>();

        internal List<NetShape> ShapeDefinitions = new List<NetShape>();

        public DisplayNodeLibrary()
        { }

        public override string ToString()
        {
            return CollectionName + " (" + GUID + ")";
        }
        /// <summary>
        /// Reloads tthis collection from file
        /// </summary>
        /// <returns></returns>
        internal bool ReLoad()
        {
           return Load(_filePath,_filename);
        }
        // NOTE: the collection and the datafile are linked
        // the datafiles provide the list of item which the collection loads.
        // Careful programming is required to preserve collection item order



        /// <summary>
        /// Loads and contructs the Shape collection from the sourcefile
        /// </summary>
        /// <param name="PathAndFile">path and file name of the shape list collection</param>
        /// <returns></returns>
        internal bool Load(string PathAndFile)
        {
            string PathName = System.IO.Path.GetDirectoryName(PathAndFile) + "\\";
            string FileName = System.IO.Path.GetFileName(PathAndFile);

            return Load(PathName, FileName);
        }

        private bool Load(string PathName, string FileName)
        {
            bool Result = true;

            if (FileName.ToLower().EndsWith(FILEEXTENSION) == false)
            {
                FileName = FileName + FILEEXTENSION;
            }

            string path = PathName + FileName;

            if (System.IO.File.Exists(path)== false)
            {
                Logging.Msg(Logging.MessageType.ERROR, Langs.GT("UnexpectedError"), 
                    string.Format(Langs.GT("FileNotfound"), path), "DisplayNodeLibrary.Load");
                return false;
            }
                    
                   
            _filePath = PathName;
            _filename = FileName;
            _CollectionName = _filename.Remove(_filename.Length - FILEEXTENSION.Length);

           
            // reset the loaded descriptions list
            if (_NodeDescriptionItems != null)
            {
                _NodeDescriptionItems.Clear();
                _NodeDescriptionItems = null;
            }
            ShapeDefinitions.Clear();
            _NodeDescriptionItems = new List<NodeDescriptionItem>();


            StreamReader InputFile = null;

            try
            {
                

                short Indx = -1;

                using (InputFile = new System.IO.StreamReader(path))
                {
                    while (!InputFile.EndOfStream)
                    {
                        try
                        {
                            string Line = InputFile.ReadLine().Trim(); // blanks and white space allowed at the start and finish

                            if (Line.Length == 0)
                            {
                                continue;
                            }

                            if (Line.Substring(0, 1) == "'")
                            {
                                // ignore comments
                                continue;
                            }

                            string[] SplitLine = Line.Split('\t');

                            switch (SplitLine[0])
                            {
                                #region internal data
                                case "[DESCRIPTION]":
                                    _CollectionName = SplitLine[1];
                                    break;
                                case "[GUID]":
                                    _CollectionGUID = SplitLine[1];
                                    break;
                                case "[ShapeFile]":
                                    _NodeDescriptionItems.Add(new NodeDescriptionItem(SplitLine[1],SplitLine[2],SplitLine[3],++Indx));
                                    break;
                                #endregion
                                default:
                                    Logging.Msg(Logging.MessageType.ERROR, "Unknown entry in shape list file ", _filename, "DisplayNodeLibrary.Load");
                                    break;
                            }
                        }
                        catch (Exception Ex)
                        {
                            Logging.Msg(Logging.MessageType.EXCEPTION, Langs.GT("UnexpectedError"),Ex.Message, "DisplayNodeLibrary.Load.LoadImageDescriptionList.InnerEx");
                            Result = false;
                        }
                    }

                    InputFile.Close();
                    InputFile.Dispose();
                    InputFile = null;
                }

                if (_CollectionName.Length == 0)
                {
                    Logging.Msg(Logging.MessageType.ERROR, Langs.GT("Bad_UnrecognisedFile"),_filePath, "DisplayNodeLibrary.Load.BadCollectionName");
                    _CollectionName = Langs.GT("UnknownImageCollection");
                    Result = false;
                }


               if (_CollectionGUID.Length != System.Guid.NewGuid().ToString().Length)
                {
                    Logging.Msg(Logging.MessageType.ERROR, Langs.GT("Bad_UnrecognisedFile"),_filePath, "DisplayNodeLibrary.Load.BadGUID");
                    Result = false;
                }

            }
            catch (Exception Ex)
            {
                Logging.Msg(Logging.MessageType.EXCEPTION, Langs.GT("UnexpectedError"), Ex.Message, "DisplayNodeLibrary.Load.Load.outerEX");
                Result = false;
            }

            return Result;
        }

        
        internal bool Save()
        {
            return Save(_filePath, _filename);
        }

        internal bool SaveAs(string Pathname,string FileName)
        {
            _filePath = Pathname;
            _filename = FileName;

            return Save();
        }

        private bool Save(string path, string Filename)
        {
            StreamWriter OutFile = null;
            try
            {
                if (path.EndsWith("\\") == false)
                    path = path + "\\";

                if (Filename.EndsWith(FILEEXTENSION) == false)
                    Filename = Filename + FILEEXTENSION;


                if (System.IO.Directory.Exists(path) == false)
                {
                    System.IO.Directory.CreateDirectory(path);
                }

                _filePath = path;
                _filename = Filename;

                using (OutFile = new System.IO.StreamWriter(path + Filename, false, System.Text.Encoding.UTF8))
                {
                    OutFile.WriteLine("'Network diagram Shape list collection file for class DisplayNodeLibrary");
                    OutFile.WriteLine("'Tab separated columns");
                    OutFile.WriteLine("'Description , FilePath and name. Use the full path with drive or \\filename for relative path");
                    OutFile.WriteLine("'Indexed order is critical. Do not edit!");

                    OutFile.WriteLine("[DESCRIPTION]" + "\t" + _CollectionName);
                    OutFile.WriteLine("[GUID]" + "\t" + _CollectionGUID);


                    if (_NodeDescriptionItems != null)
                    {
                        foreach (NodeDescriptionItem Ndi in _NodeDescriptionItems)
                        {
                            OutFile.WriteLine("[ShapeFile]" + "\t" + Ndi.Name + "\t" + Ndi.Path + "\t" + Ndi.Guid);
                        }
                    }
                    OutFile.Flush();
                    OutFile.Close();
                    OutFile = null;
                }

                return true;
            }
            catch (Exception Ex)
            {
                Logging.Msg(Logging.MessageType.ERROR, Langs.GT("UnexpectedError"), Ex.Message + " : " + path,"DisplayNodeLibrary.Save");
                return false;
            }
        }

        private NodeDescriptionItem FindNodeDescriptionItemByName(string Name)
        {
            foreach (var DescItem in _NodeDescriptionItems)
            {
                if (DescItem.Name == Name)
                    return DescItem;
            }
            return null;
        }
        
        private NodeDescriptionItem Add()
        {
            NodeDescriptionItem NDItem = new NodeDescriptionItem();
            _NodeDescriptionItems.Add(NDItem);
            return NDItem;
        }

        internal int Add(NodeDescriptionItem NDItem)
        {
            int Result = _NodeDescriptionItems.Count;
            _NodeDescriptionItems.Add(NDItem);
            return Result;
        }



        internal void Remove(NodeDescriptionItem NDItem)
        {
            _NodeDescriptionItems.Remove(NDItem);
        }

        internal void RemoveAt(int indx)
        {
            _NodeDescriptionItems.RemoveAt(indx);
        }


        internal void Clear()
        {
            _NodeDescriptionItems = null;
            _NodeDescriptionItems = new List<NodeDescriptionItem>();
        }


        internal bool ContainsObject(NodeDescriptionItem NDItem)
        {
            foreach (var AnItem in _NodeDescriptionItems)
            {
                if (AnItem == NDItem)
                    return true;
            }

            return false;
        }

        internal void MoveUP(short indx)
        {
            if (indx <= 0)
                return;

            if (indx >= _NodeDescriptionItems.Count)
                return;

            NodeDescriptionItem Ndi = _NodeDescriptionItems[indx - 1];
            _NodeDescriptionItems[indx - 1] = _NodeDescriptionItems[indx];
            _NodeDescriptionItems[indx -1].Index = (short)(indx -1);

            _NodeDescriptionItems[indx] = Ndi;
            _NodeDescriptionItems[indx].Index = indx;
        }

        internal void MoveDown(short indx)
        {
            if (indx < 0)
                return;

            if (indx >= _NodeDescriptionItems.Count - 1)
                return;

            NodeDescriptionItem Ndi = _NodeDescriptionItems[indx + 1];
            _NodeDescriptionItems[indx + 1] = _NodeDescriptionItems[indx];
            _NodeDescriptionItems[indx + 1].Index = (short)(indx + 1);

            _NodeDescriptionItems[indx] = Ndi;
            _NodeDescriptionItems[indx].Index = indx;
        }

        internal int Count()
        {
            return _NodeDescriptionItems.Count;
        }

        // loads all net shapes described in the list
        internal void loadNetShapes()
        {
            foreach (var NodeDesc in _NodeDescriptionItems)
            {
                ReadShapeFile(Langs.DocPaths.Shapes + NodeDesc.Path, NodeDesc.Name);
            }
        }

        internal void ReadShapeFile(string path, string ListName)
        {

            StreamReader InFile = null;

            try
            {
                int numT = 0;

                InFile = null;

                InFile = new System.IO.StreamReader(path);

                NetShape ns = new NetShape();
                ns.ListName = ListName;
                
                while (InFile.EndOfStream == false)
                {
                    numT++;
                    string CurLine = InFile.ReadLine().Trim();

                    if (CurLine.Length == 0)
                    {} // allow blank lines in file
                    else
                    {
                        if (CurLine.Substring(0, 1) == "'")
                        {
                            continue; // allow comment lines
                        }

                        ReadShapeDescriptionLine(ns, CurLine, path, numT);
                    }
                }

                InFile.Close();
                InFile.Dispose();
                InFile = null;

                ShapeDefinitions.Add(ns);
            }
            catch (Exception ex)
            {
                Logging.Msg(Logging.MessageType.EXCEPTION, Langs.GT("UnexpectedError"), ex.Message.ToString(), "DispalyNodeLibrary-ReadShapeFile");
            }
            finally
            {
                if (InFile != null)
                { 
                    InFile.Close();
                    InFile.Dispose(); //important:- Dispose the streader!
                }
            }
        }

        private void ReadShapeDescriptionLine(NetShape NS, string CurLine, string pathname, int FileRow)
        {
            string Ident = string.Format(" in shape file {0} row=: {1}", pathname, FileRow);

            try
            {
                string[] CmdParams = CurLine.Split('\t');

                if (CmdParams.Length == 0)
                {
                    Logging.Msg(Logging.MessageType.ERROR, Langs.GT("BadText"), Ident, "ReadShapeDescriptionLine");
                    return;
                }

                CmdParams[0] = CmdParams[0].ToUpper();

                DrawingCommand DC = null;

                switch (CmdParams[0])
                {
                    case "NAMESHAPE":
                        NS.Name = CmdParams[1];
                        break;
                    case "NAMESET":
                        NS.SetName = CmdParams[1];
                        break;
                    case "BOXSIZEVERT":
                        NS.ShapeHeight = Convert.ToInt32(CmdParams[1]);
                        break;
                    case "BOXSIZEHORIZ":
                        NS.ShapeWidth = Convert.ToInt32(CmdParams[1]);
                        break;
                    case "SUBGRIDSIZE":
                        break;
                    case "INTERNALOFFSETX":
                        NS.Xoffset = Convert.ToInt32(CmdParams[1]);
                        break;
                    case "INTERNALOFFSETY":
                        NS.Yoffset = Convert.ToInt32(CmdParams[1]);
                        break;
                    case "DATAAREA":
                        NS.TextZones.Add(GetRectagleCoordsFromText(CmdParams[1]));
                        break;
                    case "BODY":
                        DC = ReadDrawingInstruction(CmdParams, Ident);
                        NS.DrawCommands.Add(DC);
                        break;
                    case "CRTITCAL":
                        DC = ReadDrawingInstruction(CmdParams, Ident);
                        NS.CritcalBorder.Add(DC);
                        break;
                    case "HITTESTBORDER":
                        DC = ReadDrawingInstruction(CmdParams, Ident);
                        NS.HitTestBorder.Add(DC);
                        break;
                    case "INPROGRESS":
                        DC = ReadDrawingInstruction(CmdParams, Ident);
                        NS.ProgressedMarking.Add(DC);
                        break;
                    case "COMPLETE":
                        DC = ReadDrawingInstruction(CmdParams, Ident);
                        NS.CompletedMarkings.Add(DC);
                        break;
                    default:
                        Logging.Msg(Logging.MessageType.ERROR, "developer error", Langs.GT("UnknownEntry") + Ident, "ReadShapeDescriptionLine");
                        break;
                }

            }
            catch (Exception ex)
            {
                Logging.Msg(Logging.MessageType.EXCEPTION, Langs.GT("UnexpectedError"), ex.Message + Ident, "ReadShapeDescriptionLine");
            }
        }

        private DrawingCommand ReadDrawingInstruction(string[] Params, string Ident)
        {
            DrawingCommand Result = null;
            
            try
            {
                switch (Params[1])
                {
                    #region drawing command lookup

                    case "DRAWRECTANGLE":
                        Result = new DrawingCommand(PNShapeManager.DrawCommandIDs.DRAWRECTANGLE);
                        Result.DrawingParamaters.Add(GraphicsLibrary.GetPenFromName(Params[2], Convert.ToInt32(Params[3])));
                        Result.DrawingParamaters.Add(GetRectagleCoordsFromText(Params[4]));
                        return Result;
                    case "FILLRECTANGLE":
                        Result = new DrawingCommand(PNShapeManager.DrawCommandIDs.FILLRECTANGLE);
                        Result.DrawingParamaters.Add(GraphicsLibrary.GetBrushFromName(Params[2]));
                        Result.DrawingParamaters.Add(GetRectagleCoordsFromText(Params[3]));
                        return Result;
                    case "DRAWARC":
                        break;
                    case "DRAWBEZIER":
                        break;
                    case "DRAWBEZIERS":
                        break;
                    case "DRAWCLOSEDCURVE":
                        break;
                    case "DRAWCURVE":
                        break;
                    case "DRAWELIPPSE":
                        break;
                    case "DRAWICON":
                        break;
                    case "DRAWICONUNSTREACHED":
                        break;
                    case "DRAWIMAGE":
                        break;
                    case "DRAWIMAGEUNSCALED":
                        break;
                    case "DRAWIMAGEUNSCALEDANDCLIPPED":
                        break;
                    case "DRAWLINE":
                        Result = new DrawingCommand(PNShapeManager.DrawCommandIDs.DRAWLINE);
                        Result.DrawingParamaters.Add(GraphicsLibrary.GetPenFromName(Params[2], Convert.ToInt32(Params[3])));
                        Result.DrawingParamaters.Add(Convert.ToInt32(Params[4]));
                        Result.DrawingParamaters.Add(Convert.ToInt32(Params[5]));
                        Result.DrawingParamaters.Add(Convert.ToInt32(Params[6]));
                        Result.DrawingParamaters.Add(Convert.ToInt32(Params[7]));
                        return Result;
                    case "DRAWLINES":
                        break;
                    case "DRAWPATH":
                        break;
                    case "DRAWPIE":
                        break;
                    case "DRAWPLOYGON":
                        break;
                    case "DRAWRECTANGLES":
                        break;
                    case "DRAWSTRING":
                        break;
                    default:
                        Logging.Msg(Logging.MessageType.ERROR, Langs.GT("UnknownEntry"), Ident, "ReadDrawingInstruction");
                        return null;
                    #endregion

                }
            }
            catch (Exception ex)
            {
                Logging.Msg(Logging.MessageType.EXCEPTION, ex.Message, Ident, "ReadDrawingInstruction");
            }

            return null;
        } // ReadDrawingInstrctions

        private Rectangle GetRectagleCoordsFromText(string CmdText)
        {
            string[] TextList = CmdText.Split(',');
            return new Rectangle(Convert.ToInt32(TextList[0]), Convert.ToInt32(TextList[1]), Convert.ToInt32(TextList[2]), Convert.ToInt32(TextList[3]));
        }
    }
}
