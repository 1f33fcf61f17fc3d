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

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("[FirstUse]")]
		public string BaselineALAPName
		{
			get
			{
				return (string)this["BaselineALAPName"];
			}
			[DebuggerNonUserCode]
			set
			{
				this["BaselineALAPName"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("[FirstUse]")]
		public string BaselineASAPName
		{
			get
			{
				return (string)this["BaselineASAPName"];
			}
			[DebuggerNonUserCode]
			set
			{
				this["BaselineASAPName"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("False")]
		public bool CostsAsSum
		{
			get
			{
				return (bool)this["CostsAsSum"];
			}
			[DebuggerNonUserCode]
			set
			{
				this["CostsAsSum"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("False")]
		public bool FilterByCodeLib
		{
			get
			{
				return (bool)this["FilterByCodeLib"];
			}
			[DebuggerNonUserCode]
			set
			{
				this["FilterByCodeLib"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("FullReschedule")]
		public mod_settings.RescheduleOpt ForecastReschedule
		{
			get
			{
				return (mod_settings.RescheduleOpt)this["ForecastReschedule"];
			}
			[DebuggerNonUserCode]
			set
			{
				this["ForecastReschedule"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("False")]
		public bool HideIntro
		{
			get
			{
				return (bool)this["HideIntro"];
			}
			[DebuggerNonUserCode]
			set
			{
				this["HideIntro"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("True")]
		public bool MustUpgrade
		{
			get
			{
				return (bool)this["MustUpgrade"];
			}
			[DebuggerNonUserCode]
			set
			{
				this["MustUpgrade"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("False")]
		public bool OverideDayLength
		{
			get
			{
				return (bool)this["OverideDayLength"];
			}
			[DebuggerNonUserCode]
			set
			{
				this["OverideDayLength"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("8")]
		public float OverrideDayHours
		{
			get
			{
				return (float)this["OverrideDayHours"];
			}
			[DebuggerNonUserCode]
			set
			{
				this["OverrideDayHours"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("asap")]
		public mod_settings.ReportAgainst ReportingBaseline
		{
			get
			{
				return (mod_settings.ReportAgainst)this["ReportingBaseline"];
			}
			[DebuggerNonUserCode]
			set
			{
				this["ReportingBaseline"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("False")]
		public bool ResourceAsSum
		{
			get
			{
				return (bool)this["ResourceAsSum"];
			}
			[DebuggerNonUserCode]
			set
			{
				this["ResourceAsSum"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("ByProgressDuration")]
		public mod_settings.ReportType SelectedReport
		{
			get
			{
				return (mod_settings.ReportType)this["SelectedReport"];
			}
			[DebuggerNonUserCode]
			set
			{
				this["SelectedReport"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("False")]
		public bool ShadeNonworking
		{
			get
			{
				return (bool)this["ShadeNonworking"];
			}
			[DebuggerNonUserCode]
			set
			{
				this["ShadeNonworking"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("True")]
		public bool ShowActual
		{
			get
			{
				return (bool)this["ShowActual"];
			}
			[DebuggerNonUserCode]
			set
			{
				this["ShowActual"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("True")]
		public bool ShowActualForecast
		{
			get
			{
				return (bool)this["ShowActualForecast"];
			}
			[DebuggerNonUserCode]
			set
			{
				this["ShowActualForecast"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("True")]
		public bool ShowEarned
		{
			get
			{
				return (bool)this["ShowEarned"];
			}
			[DebuggerNonUserCode]
			set
			{
				this["ShowEarned"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("True")]
		public bool ShowEarnedForecast
		{
			get
			{
				return (bool)this["ShowEarnedForecast"];
			}
			[DebuggerNonUserCode]
			set
			{
				this["ShowEarnedForecast"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("True")]
		public bool ShowASAP
		{
			get
			{
				return (bool)this["ShowASAP"];
			}
			[DebuggerNonUserCode]
			set
			{
				this["ShowASAP"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("True")]
		public bool ShowALAP
		{
			get
			{
				return (bool)this["ShowALAP"];
			}
			[DebuggerNonUserCode]
			set
			{
				this["ShowALAP"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("True")]
		public bool ShowLive
		{
			get
			{
				return (bool)this["ShowLive"];
			}
			[DebuggerNonUserCode]
			set
			{
				this["ShowLive"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("False")]
		public bool ShowOPCWasDays
		{
			get
			{
				return (bool)this["ShowOPCWasDays"];
			}
			[DebuggerNonUserCode]
			set
			{
				this["ShowOPCWasDays"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("True")]
		public bool SmoothGraph
		{
			get
			{
				return (bool)this["SmoothGraph"];
			}
			[DebuggerNonUserCode]
			set
			{
				this["SmoothGraph"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("False")]
		public bool VarianceGraph
		{
			get
			{
				return (bool)this["VarianceGraph"];
			}
			[DebuggerNonUserCode]
			set
			{
				this["VarianceGraph"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("False")]
		public bool YAsPercentage
		{
			get
			{
				return (bool)this["YAsPercentage"];
			}
			[DebuggerNonUserCode]
			set
			{
				this["YAsPercentage"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("False")]
		public bool alapAsFloat
		{
			get
			{
				return (bool)this["alapAsFloat"];
			}
			[DebuggerNonUserCode]
			set
			{
				this["alapAsFloat"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("100, 100")]
		public Point frm_location
		{
			get
			{
				return (Point)this["frm_location"];
			}
			[DebuggerNonUserCode]
			set
			{
				this["frm_location"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("900, 330")]
		public Size frm_mainSize
		{
			get
			{
				return (Size)this["frm_mainSize"];
			}
			[DebuggerNonUserCode]
			set
			{
				this["frm_mainSize"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("Normal")]
		public FormWindowState frm_mainWindowState
		{
			get
			{
				return (FormWindowState)this["frm_mainWindowState"];
			}
			[DebuggerNonUserCode]
			set
			{
				this["frm_mainWindowState"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("False")]
		public bool includeresourceCosts
		{
			get
			{
				return (bool)this["includeresourceCosts"];
			}
			[DebuggerNonUserCode]
			set
			{
				this["includeresourceCosts"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("False")]
		public bool progressAsEndOfDay
		{
			get
			{
				return (bool)this["progressAsEndOfDay"];
			}
			[DebuggerNonUserCode]
			set
			{
				this["progressAsEndOfDay"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("cView")]
		public mod_settings.ReportScope selectedScope
		{
			get
			{
				return (mod_settings.ReportScope)this["selectedScope"];
			}
			[DebuggerNonUserCode]
			set
			{
				this["selectedScope"] = value;
			}
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("False")]
		public bool useLazyActualCost
		{
			get
			{
				return (bool)this["useLazyActualCost"];
			}
			[DebuggerNonUserCode]
			set
			{
				this["useLazyActualCost"] = value;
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
