/*
 * Menu entries that carry the instances they act on and show them as a localized label. More than
 * one instance gives the NSelections text with the count; a single one gives its texture user text
 * if it is an IfcStub, or else its type name, inside the SelectedX text. The three subclasses add
 * nothing and differ only by type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using MiviVan;

namespace Apex
{
	public partial class Plan
	{
		private class SetInstanceColourMenuItem
		{
			public IEnumerable<Node> instances;

			public override string ToString()
			{
				if (instances.Count() > 1)
				{
					return string.Format(Language.Lookup("NSelections"), instances.Count());
				}
				IfcNode inst = instances.FirstOrDefault() as IfcNode;
				string returnText = inst is IfcStub ? new TextureLookupManager.TextureUser(inst).ToString() : inst.GetType().ToString();
				returnText = string.Format(Language.Lookup("SelectedX"), returnText);
				return returnText;
			}
		}

		private class HideInstanceMenuItem : SetInstanceColourMenuItem
		{
		}
		
		private class TransparentInstanceMenuItem : SetInstanceColourMenuItem
		{
		}
		
		private class SolidInstanceMenuItem : SetInstanceColourMenuItem
		{
		}
	}
}
