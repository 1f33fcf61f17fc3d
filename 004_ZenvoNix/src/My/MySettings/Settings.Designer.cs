using ZenvoNix.My;
using ZenvoNix.My.MySettings;
using System.Diagnostics;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;

namespace ZenvoNix.My.MySettings
{
	[global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated]
	[CompilerGenerated]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	[GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
	internal sealed partial class Settings : ApplicationSettingsBase
	{
		private static Settings defaultInstance = (Settings)Synchronized(new Settings());

		[DebuggerNonUserCode]
		[UserScopedSetting
		]
		[SpecialSetting(SpecialSetting.Color)]
		[DefaultSettingValue("Maroon")]
		public Color ColourASAP
		{
			get
			{
				return (Color)this["ColourASAP"];
			}
			[DebuggerNonUserCode]
			set
			{
				this["ColourASAP"] = value;
			}
		}

		[DebuggerNonUserCode]
		[UserScopedSetting
		]
		[DefaultSettingValue("Lime")]
		[SpecialSetting(SpecialSetting.Color)]
		public Color ColourALAP
		{
			get
			{
				return (Color)this["ColourALAP"];
			}
			[DebuggerNonUserCode]
			set
			{
				this["ColourALAP"] = value;
			}
		}

		[SpecialSetting(SpecialSetting.Color)
		]
		[DefaultSettingValue("Red")]
		[UserScopedSetting
		]
		[DebuggerNonUserCode]
		public Color ColourActual
		{
			get
			{
				return (Color)this["ColourActual"];
			}
			[DebuggerNonUserCode]
			set
			{
				this["ColourActual"] = value;
			}
		}

		[DebuggerNonUserCode]
		[SpecialSetting(SpecialSetting.Color)
		]
		[DefaultSettingValue("Pink")]
		[UserScopedSetting
		]
		public Color ColourActualForecast
		{
			get
			{
				return (Color)this["ColourActualForecast"];
			}
			[DebuggerNonUserCode]
			set
			{
				this["ColourActualForecast"] = value;
			}
		}

		[DefaultSettingValue("Blue")]
		[UserScopedSetting
		]
		[DebuggerNonUserCode]
		[SpecialSetting(SpecialSetting.Color)
		]
		public Color ColourEarned
		{
			get
			{
				return (Color)this["ColourEarned"];
			}
			[DebuggerNonUserCode]
			set
			{
				this["ColourEarned"] = value;
			}
		}

		[UserScopedSetting
		]
		[SpecialSetting(SpecialSetting.Color)
		]
		[DebuggerNonUserCode]
		[DefaultSettingValue("LightSkyBlue")]
		public Color ColourEarnedForecast
		{
			get
			{
				return (Color)this["ColourEarnedForecast"];
			}
			[DebuggerNonUserCode]
			set
			{
				this["ColourEarnedForecast"] = value;
			}
		}

		[UserScopedSetting
		]
		[SpecialSetting(SpecialSetting.Color)
		]
		[DefaultSettingValue("White")]
		[DebuggerNonUserCode]
		public Color ColourLive
		{
			get
			{
				return (Color)this["ColourLive"];
			}
			[DebuggerNonUserCode]
			set
			{
				this["ColourLive"] = value;
			}
		}

		public static Settings Default
		{
			[DebuggerNonUserCode]
			get
			{
				return defaultInstance;
			}
		}
	}
}

namespace ZenvoNix.My
{
	internal static class MySettingsProperty
	{
		internal static MySettings.Settings Settings
		{
			get
			{
				return MySettings.Settings.Default;
			}
		}
	}
}
