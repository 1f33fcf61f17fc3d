using System;

using System.IO;
using System.Xml.Serialization;

namespace PowerNet3
{
    /// <summary>
    /// This class is responsible for generic persistance of objects. With respect to  PowerNoetViewDefinition it's 
    /// responsibility is merely for archieving the class, it does not deal with sub components (e.g imagewall, shape libraries etc.
    /// It only stores the reference location to those objects, which reside in thier respective design libraries. As such it does not
    /// deal with discarding them, copying in 'embeded' versions from other sources or createing new defaults.
    /// </summary>
    public class PowerNetFileSerialiser
    {

        /// <summary>
        /// This function will save an object into the file provided.
        /// </summary>
        /// <param name="Path"></param>
        /// <param name="ObjToSerialise"></param>
        /// <returns></returns>
        public bool Save(string Path, object ObjToSerialise)
        {
            // Returns false and logs on any failure. FileMode.Create truncates first, so a
            // serialization error can leave a part-written file. The stream is closed on
            // success and on failure.
            FileStream WFileStream = null;
            try
            {
                WFileStream = new FileStream(Path, FileMode.Create);
                XmlSerializer FormatSerialize = new XmlSerializer(ObjToSerialise.GetType());
                FormatSerialize.Serialize(WFileStream, ObjToSerialise);
                WFileStream.Flush();
                WFileStream.Close();
                WFileStream.Dispose();
                WFileStream = null;
                return true;
            }
            catch (Exception ex)
            {
                Logging.Msg(Logging.MessageType.EXCEPTION, Langs.GT("Err_SaveSettings"), ex.Message, "PowerNetFileSerialiser.Save");
                return false;
            }
            finally
            {
                if (WFileStream != null)
                    WFileStream.Dispose();
            }
        }
        /// <summary>
        /// This function will save an object into the path and filename provided.
        /// </summary>
        /// <param name="Pathanme"></param>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public bool Save(string Pathanme, string FileName, object ObjToSerialise)
        {
            // Plain string join, so Pathanme has to end with a directory separator.
            return Save(Pathanme + FileName, ObjToSerialise);
        }

        /// <summary>
        /// This function will load and report a type returned by the loader, not the type parameter. This is to be handled in post processing.
        /// </summary>
        /// <param name="PathName"></param>
        /// <param name="Sucess"></param>
        /// <returns></returns>
        public object Load(string PathName, ref bool Sucess, Type typestring)
        {
            FileStream WFileStream = null;
            try
            {
                WFileStream = new FileStream(PathName, FileMode.Open, FileAccess.Read);
                XmlSerializer FormatSerialize = new XmlSerializer(typestring);
                object WRtnValue = FormatSerialize.Deserialize(WFileStream);
                WFileStream.Close();
                WFileStream.Dispose();
                WFileStream = null;
                Sucess = true;
                return WRtnValue;
            }
            catch (Exception ex)
            {
                Logging.Msg(Logging.MessageType.EXCEPTION, Langs.GT("Err_LoadSettings"), ex.Message, "PowerNetFileSerialiser.Load");
                Sucess = false;
                return null;
            }
            finally
            {
                if (WFileStream != null)
                    WFileStream.Dispose();
            }
        }
    }
}
