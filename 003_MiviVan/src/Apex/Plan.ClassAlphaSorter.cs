/*
 * Orders ClassID values alphabetically by their ToString text, using the culture-sensitive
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
		private class ClassAlphaSorter : IComparer<ClassID>
		{
			public int Compare(ClassID a, ClassID b)
			{
				return string.Compare(a.ToString(), b.ToString());
			}
		}
	}
}
