/*
 * Orders texture users alphabetically by their ToString text, using the culture-sensitive
 * string.Compare overload.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using MiviVan;

namespace Apex
{
	public partial class Plan
	{
		private class TexUserAlphaSorter : IComparer<TextureLookupManager.TextureUser>
		{
			public int Compare(TextureLookupManager.TextureUser a, TextureLookupManager.TextureUser b)
			{
				return string.Compare(a.ToString(), b.ToString());
			}
		}
	}


}
