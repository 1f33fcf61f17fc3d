using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.IO;
using PowerNet3.Properties;

namespace PowerNet3
{
    internal class DisplayImageCollection
    {
        #region nested types
        public class ImageDescription : ICloneable
        {
            public int index;
            public string Description;
            public string Path;
            public bool Loaded;

            public object Clone()
            {
                return this.MemberwiseClone();
            }

            public override string ToString()
            {
                return "(" + this.index.ToString() + ") " + Description;
            }
        }
        #endregion

        internal bool Loaded { get; set; } = false;
        internal List<System.Drawing.Image> DisplayImages = new List<System.Drawing.Image>(MAXIMAGES);
        internal List<ImageDescription> DisplayImageList = null;

        const int MAXIMAGES = 99;
        const int DefaultSize = 16;

        internal const string FILEEXTENSION = ".dic";

        
        private string  _filePath = "";
        private string  _filename = "";
        private string _CollectionName = "";
        private string _CollectionGUID = "";
        private int _ImageHeight = DefaultSize;
        private int _ImageWidth = DefaultSize;

        System.Drawing.Bitmap UnknownImage = Properties.Resources.missing;

        System.Drawing.Bitmap BlankImage = Properties.Resources.Blank16;

        public DisplayImageCollection()
        { }



        public DisplayImageCollection(string Name, string PathName = "", string Description = "")
        {
            _filePath = PathName;

         if(Name.EndsWith(FILEEXTENSION))
         {
             Name = Name.Remove(Name.Length - FILEEXTENSION.Length);
         }
         _CollectionName = Name;

            if (Description.Length > 0)
            {
                _CollectionName = Description;
            }
            else
            {
                _CollectionName = Name;
            }

            _filename = Name + FILEEXTENSION;

            _CollectionGUID = System.Guid.NewGuid().ToString();
        }

        public int Count
        {
            get
            {
                if (DisplayImageList == null)
                {
                    return -1;
                }
                else{
                    return  DisplayImageList.Count;
                }
            }
        }

        public System.Drawing.Bitmap GetImageByindex(int indx)
        {
            indx--; // -1 offset for index base value issue

            if(indx > this.DisplayImages.Count-1 )
                return UnknownImage;

            if (indx < 0)
                return null;

            return this.DisplayImages[indx] as Bitmap;
        }



        public string GetImageDescriptionByindex(int indx)
        {
            indx--; // -1 offset for index base value issue

            if (indx > this.Count - 1)
                return Langs.GT( "UnknownImage");

            if (indx < 0)
                return Langs.GT("BlankImage");

            return this.DisplayImageList[indx].Description;
        }


        public bool Load()
        {
            if (_filename == string.Empty)
                throw new System.Exception("No file name");

            return Load(_filePath + _filename);
        }


        public bool Load(string IMLpathAndName)
        {
            try
            {
                if (!LoadImageDescriptionList(IMLpathAndName))
                    return false;

                return this.LoadImagesFromDescriptionList();
            }
            catch (Exception)
            {
                return false;
            }

        }

        /// <summary>
        /// Load the image description list
        /// this is a descritpion list of image details
        /// </summary>
        /// <returns></returns>
        internal bool LoadImageDescriptionList()
        {
            if (_filePath.Length == 0)
                throw new System.Exception("Image description list not set");

            if (!Directory.Exists(_filePath))
                throw new System.Exception("Path no longer valid");


            return LoadImageDescriptionList(_filePath + _filename);
        }

        internal bool LoadImageDescriptionList(string IDLpath)
        {
            bool Result = true;

            if (!IDLpath.EndsWith(FILEEXTENSION))
                IDLpath = IDLpath + FILEEXTENSION;


            if (!File.Exists(IDLpath))
            {
                Logging.Msg(Logging.MessageType.ERROR, Langs.GT("MissingImageList"),string.Format(Langs.GT("FileNotfound"),IDLpath), "DisplayImageCollection.LoadImageDescriptionList");
                return false;
            }

            //****************
            // Path and file name

            // Note separation because the path is critcal in working out
            // the location of any related images interconnected 

            _filePath = System.IO.Path.GetDirectoryName(IDLpath) + "\\";
            _filename = Path.GetFileName(IDLpath);
            _CollectionName = _filename.Remove(_filename.Length - FILEEXTENSION.Length);
            //*********

            //reset the image desription list
            if (DisplayImageList != null)
            {
                DisplayImageList.Clear();
                DisplayImageList = null;
            }

            DisplayImageList = new List<ImageDescription>(MAXIMAGES);


            StreamReader InputFile = null;

            try
            {
                int Indx = 0;

                using ( InputFile = new System.IO.StreamReader(IDLpath))
                {
                    while (!InputFile.EndOfStream)
                    {
                        try
                        {
                            ImageDescription Id = new ImageDescription();
                            // set defaults

                            string Line = InputFile.ReadLine().Trim();  // screen for blank lines and trailing whitespaces

                            if(Line.Length == 0)
                            {
                                continue;
                            }

                            if (Line.Substring(0, 1) == "'")
                            {
                                // ignore comments
                                continue;
                            }


                            string[] SplitLine = Line.Split('\t');          // split out the description and the image path

                            if (SplitLine.GetUpperBound(0) < 1) // there must be two tab seperated entries
                                continue;

                            Id.index = Indx;
                            Indx++;

                            Id.Description = SplitLine[0];
                            Id.Path = SplitLine[1];
                            Id.Loaded = false;

                            switch (SplitLine[0])
                            {
                                #region internal v external data
                                case "[DESCRIPTION]":
                                    _CollectionName = SplitLine[1];
                                    break;
                                case "[GUID]":
                                    _CollectionGUID = SplitLine[1];
                                    break;
                                case "[IMAGEHEIGHT]":
                                    try
                                    {
                                        ImageHeight = Convert.ToInt16(SplitLine[1]);
                                    }
                                    catch (Exception)
                                    {
                                        ImageHeight = DefaultSize;
                                    }
                                    break;
                                case "[IMAGEWIDTH]":
                                    try
                                    {
                                        ImageWidth = Convert.ToInt16(SplitLine[1]);
                                    }
                                    catch (Exception)
                                    {
                                        ImageWidth = DefaultSize;
                                    }
                                    break;
                                #endregion
                                default:
                                    // add the description to the list
                                    DisplayImageList.Add(Id);
                                    break;
                            }
                        }
                        catch (Exception Ex)
                        {
                            Logging.Msg(Logging.MessageType.EXCEPTION, Langs.GT("UnexpectedError"),Ex.Message,"DisplayImageCollection.LoadImageDescriptionList.LoadImageDescriptionList.InnerEx");
                            Result = false;
                        }

                    }
                    InputFile.Close();
                    InputFile.Dispose();
                    InputFile = null;
                }

                if (_CollectionName.Length == 0)
                {
                    Logging.Msg(Logging.MessageType.ERROR, Langs.GT("Bad_UnrecognisedFile"),_filePath, "DisplayImageCollection.LoadImageDescriptionList.BadCollectionName");
                    _CollectionName = Langs.GT("UnknownImageCollection");
                    Result = false;
                }

                if (_CollectionGUID.Length == 0)
                   _CollectionGUID = System.Guid.NewGuid().ToString();


                if (_CollectionGUID.Length != new System.Guid().ToString().Length)
                {
                    Logging.Msg(Logging.MessageType.ERROR, Langs.GT("Bad_UnrecognisedFile"), _filePath, "DisplayImageCollection.LoadImageDescriptionList.BadGUID");
                    Result = false;
                }

            }
            catch (Exception Ex)
            {
                Logging.Msg(Logging.MessageType.EXCEPTION, Langs.GT("UnexpectedError"), Ex.Message, "DisplayImageCollection.LoadImageDescriptionList.LoadImageDescriptionList.outerEX");
                Result = false;
            }

            return Result;
        }

        internal bool Save()
        {
            if (_filename == string.Empty)
            {
                _filePath = Langs.DocPaths.Images;
                _filename = "DefaultImages.dic";
            }
            return Save(_filePath, _filename);
        }

        internal bool Save(string path,string Filename)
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

                if (_CollectionName == string.Empty)
                    _CollectionName = "Default Image list";

                using (OutFile = new System.IO.StreamWriter(path + Filename, false, System.Text.Encoding.UTF8))
                {
                    OutFile.WriteLine("'PowerNet 3 image library file");
                    OutFile.WriteLine("'Tab separated columns");
                    OutFile.WriteLine("'Description , FilePath and name. Use the full path with drive or \\filename for relative path");
                    OutFile.WriteLine("'Indexed order is critical. Do not edit!");

                    OutFile.WriteLine("[DESCRIPTION]" + "\t" + _CollectionName);
                    OutFile.WriteLine("[GUID]" + "\t" + _CollectionGUID);

                    OutFile.WriteLine("[IMAGEHEIGHT]" + "\t" + this.ImageHeight.ToString());
                    OutFile.WriteLine("[IMAGEWIDTH]" + "\t" + this.ImageWidth.ToString());

                    if (DisplayImageList != null)
                    {
                        foreach (var ImageDef in DisplayImageList)
                        {
                            OutFile.WriteLine(ImageDef.Description + "\t" + ImageDef.Path);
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
                Logging.Msg(Logging.MessageType.ERROR, Langs.GT("UnexpectedError"), Ex.Message + " : " + path,"DisplayImageCollection.Save");
                return false;
            }
        }


        
        internal bool Export(string Path)
        {
            throw new System.Exception("not implemented yet");
        }

        
        internal bool LoadImagesFromDescriptionList()
        {
            if (DisplayImageList == null)
            {
                throw new ArgumentNullException("Display image list is not loaded");
            }

            DisplayImages.Clear();

            try
            {
                int NumLoaded = 0;
                Image LoadingImage = null;

                foreach (var ImageDesc in DisplayImageList)
                {
                    NumLoaded++;

                    if (NumLoaded > MAXIMAGES)
                    {
                        Logging.Msg(Logging.MessageType.WARNING, Langs.GT("GraphicsLibraryMaxed"), Langs.GT("GraphicsLibraryMaxed_detail"), "DisplayImageCollection.PopulateImageList");
                        break;
                    }

                    try
                    {

                        try
                        {
                            LoadingImage = GetImageFromFile(ImageDesc.Path);
                        }
                        catch (Exception)
                        {
                            Logging.Msg(Logging.MessageType.ERROR, Langs.GT("UnexpectedError"), ImageDesc.Path, "DisplayImageCollection.PopulateImageList");
                        }
                    }
                    finally
                    {
                        DisplayImages.Add(LoadingImage);     // order sensitive in accordance with DisplayImageList()
                    }
                }

            }
            catch (Exception Ex)
            {
                Logging.Msg(Logging.MessageType.ERROR, Langs.GT("UnexpectedError"), Ex.Message, "DisplayImageCollection.PopulateImageList");
                return false;
            }

            return true;
        }

        internal System.Drawing.Image GetImageFromFile(string Path)
        {
            Image Result = null;

            try
            {
                if (!System.IO.Path.IsPathRooted(Path) || (Path.StartsWith("\\") && !Path.StartsWith("\\\\")))
                    Path = _filePath + Path.TrimStart('\\');

                Result = Image.FromFile(Path);
            }
            catch (FileNotFoundException)
            {
                Logging.Msg(Logging.MessageType.WARNING, Langs.GT("GraphicsLibraryFilenotFound"), Path, "DisplayImageCollection.GetImageFromFile");
            }
            catch (OutOfMemoryException)
            {
                Logging.Msg(Logging.MessageType.WARNING, Langs.GT("GraphicsLibraryUnknownFormat"), Path, "DisplayImageCollection.GetImageFromFile");
            }
            catch (ArgumentException)
            {
                Logging.Msg(Logging.MessageType.WARNING, Langs.GT("GraphicsLibraryURINotAllowed"), Path, "DisplayImageCollection.GetImageFromFile");
            }
            catch (Exception)
            {
                    Logging.Msg(Logging.MessageType.ERROR, Langs.GT("UnexpectedError"), Path, "DisplayImageCollection.GetImageFromFile");
            }

            if (Result == null)
                Result = PowerNet3.Properties.Resources.missing;

            return Result;
        }

        public string FileName
        {
            get { return _filename; }
        }


        public int ImageHeight
        {
            get { return _ImageHeight; }
            set { _ImageHeight = value; }
        }

        public int ImageWidth
        {
            get { return _ImageWidth; }
            set { _ImageWidth = value; }
        }

        public string CollectionName
        {
            get { return _CollectionName; }
            set
            {
                _CollectionName = value;
            }
        }

        public string CollectionGUID
        {
            get { return _CollectionGUID; }
        }

    }

    
}
