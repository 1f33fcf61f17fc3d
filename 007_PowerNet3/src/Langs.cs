using System;
using System.Resources;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Globalization;

namespace PowerNet3
{
    static class Langs
    {
        /// <summary>
        /// The base name has to match the embedded resource's name exactly, including its spelling,
        /// or every lookup fails at runtime.
        /// </summary>
        private static ResourceManager RM = new ResourceManager("PowerNet3.Resources.Langauages.LangRes", Assembly.GetExecutingAssembly());
        internal static ApplicationDataPaths DocPaths = new ApplicationDataPaths();

        internal static void InitaliseModule()
        {
            // Set before any lookup so that text codes match whatever their case.
            RM.IgnoreCase = true;
            SetCulture();
        }
        /// <summary>
        /// Both codes are fixed at "Default", so only the first branch ever runs. It copies the
        /// thread's culture into the UI culture and leaves CurrentCulture as it is.
        /// </summary>
        public static void SetCulture(){
            string LangCode = "Default";
            string RegCode = "Default";
            if (LangCode.Equals("Default")){
                Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
            }else{
		        // This only affects the current thread; other threads keep their own cultures.
		        Thread.CurrentThread.CurrentUICulture = new CultureInfo(LangCode);
            }
            if (!RegCode.Equals("Default")){
                Thread.CurrentThread.CurrentCulture=CultureInfo.CreateSpecificCulture(RegCode);
            }
        }
        internal static string GT(string TextCode)
        {
            // Uses the current UI culture, falling back through the resource fallback chain to the
            // neutral resources.
            string aString = RM.GetString(TextCode);
            if (aString == null)
            {
                // The heading text is read directly: calling GT for it would recurse without end
                // if "UnexpectedError" were missing too.
                Logging.Msg(Logging.MessageType.DEBUG,(RM.GetString("UnexpectedError") ?? "UnexpectedError").Replace('~', '\n'),string.Format("{0} '{1}'",RM.GetString("UnknownText",Thread.CurrentThread.CurrentCulture),TextCode),"LanguageFunctions.GT(GetText)");
                // Falling back to the code keeps the returned value non-null, so the Replace call
                // below cannot fail.
                aString = TextCode;
            }
            // the '~' is used on some text where terminating the string to be displayed 
            // by a ReturnCharacter is not a viable/easy option.  Replacing '~' with
            // chr(13) or '\n'0x0d0a gives this desired effect via a control point that
            // may easily be adjusted in the future.
            return aString.Replace('~', '\n');
        }

    }
    public class DialogFilterHelper
    {
        /// <summary>Returns a filter string which contains all "known" kinds of image - stolen from MSDN</summary>
        /// <seealso>http://msdn.microsoft.com/en-us/library/ms631300(VS.85).aspx</seealso>
        internal string GetAllKnownImageFormatsAsFilterText()
        {
            // The codec list comes from the encoders, so it contains formats GDI+ can write, not
            // every format it can read.
            System.Drawing.Imaging.ImageCodecInfo[] ary = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();
            string getEncoderString = string.Empty;
            // To get the Image Codec List with the help of GetImageEncoders
            string ReturnString = Langs.GT("AllImageFiles") + " (*.*)|";
            // The "Files" text is substituted for the word "Codec" in each codec name below.
            string fileText = Langs.GT("Files");
            string seperator = string.Empty;
            foreach (System.Drawing.Imaging.ImageCodecInfo ici in ary)
            {
                //Get all the formats supported by Image Codec List in File (;)
                ReturnString = string.Format("{0}{1}{2}", ReturnString, seperator, ici.FilenameExtension);
                // The first extension list goes in without a leading separator, and every later
                // one is preceded by ";".
                seperator = ";";
            }

            string CodecName = string.Empty;
            getEncoderString = "|";
            // Each codec adds "|Name (ext)|ext", so the filter alternates between display text and
            // pattern, as the file dialog filter requires.
            foreach (System.Drawing.Imaging.ImageCodecInfo ici in ary)
            {
                // Get individually image Codec list
                CodecName = ici.CodecName.Substring(8).Replace("Codec", fileText).Trim();
                // To add the filter string
                ReturnString = string.Format("{0}{1}{2} ({3})|{3}", ReturnString, getEncoderString, CodecName, ici.FilenameExtension);
            }
            return ReturnString;
        }
    }

}
