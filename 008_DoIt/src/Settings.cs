using Microsoft.ApplicationInsights;
using Microsoft.ApplicationInsights.Extensibility;
using Newtonsoft.Json;
using System.IO;
using System.Reflection;

namespace DoIt
{
    // This class will have all the eventual settings
    // We always read this file with some setting. (appInsightsTelemetryKey)
    class SettingsFromJsonFile
    {
        /// <summary>
        /// Newtonsoft matches the JSON key to this name without regard to case.
        /// </summary>
        public string AppInsightsTelemetryKey { get; set; }
    }

    // Settings class that reads the embedded settings file once and shares it across instances.
    public class Settings
    {
        static SettingsFromJsonFile _settings;
        public string AppInsightsTelemetryKey { get { return _settings.AppInsightsTelemetryKey; } }

        public Settings()
        {

            // singleton so we don't reread every time we create a new Settings object
            if (_settings == null)
            {
                // get executing assembly
                var assembly = Assembly.GetExecutingAssembly();
                // The name must match the manifest name of the embedded settings file, or no
                // stream is found.
                string resourceName = "DoIt.settings.json";

                string result = null;
                // A missing resource gives a null stream, which makes the StreamReader constructor
                // throw.
                using (Stream stream = assembly.GetManifestResourceStream(resourceName))
                using (StreamReader sr = new StreamReader(stream))
                {
                    result = sr.ReadToEnd();
                }

                // Easier to handle if we have an intermediate deserialize, so if we need to expand params we can.
                _settings = JsonConvert.DeserializeObject<SettingsFromJsonFile>(result);
            }
        }
    }
}
