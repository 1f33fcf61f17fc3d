using ZenvoNix.My.Resources;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Globalization;
using System.Resources;

namespace ZenvoNix.My.Resources
{
	[
		global::Microsoft.VisualBasic.CompilerServices.StandardModule
	]
	internal sealed class Resources
	{

		private static global::System.Resources.ResourceManager resourceMan;

		private static global::System.Globalization.CultureInfo resourceCulture;

		[EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					global::System.Resources.ResourceManager resourceManager = new global::System.Resources.ResourceManager("ZenvoNix.Resources", typeof(global::ZenvoNix.My.Resources.Resources).Assembly);
					resourceMan = resourceManager;
				}
				return resourceMan;
			}
		}

		[EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture
		{
			[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
			get
			{
				return resourceCulture;
			}
			[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
			set
			{
				resourceCulture = value;
			}
		}

		internal static global::System.Drawing.Bitmap Annot_MasterFilter
		{
			get
			{
				object @object = ResourceManager.GetObject("Annot_MasterFilter", resourceCulture);
				return ((global::System.Drawing.Bitmap)@object);
			}
		}

		internal static global::System.Drawing.Bitmap SplashIcon
		{
			get
			{
				object @object = ResourceManager.GetObject("SplashIcon", resourceCulture);
				return ((global::System.Drawing.Bitmap)@object);
			}
		}
	}
}
