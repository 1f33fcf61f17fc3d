namespace Apex.Properties
{
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.1.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        public Settings() { }

        private void SettingChangingEventHandler(object sender, global::System.Configuration.SettingChangingEventArgs e) { }
        private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e) { }

        public static Settings Default => defaultInstance;

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.SettingsBase.Synchronized(new Settings())));
    }
}
