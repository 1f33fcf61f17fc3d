/*
 * Attribute that tags its target with one of six unit kinds, read back through Type.
 */
using System;

namespace MiviVan
{
	public class IfcUnitAttribute : System.Attribute
	{
		public enum UnitType { Length, Area, Volume, Count, Weight, Time }
		private UnitType type;

		public UnitType Type { get { return type; } }

		public IfcUnitAttribute(UnitType type)
		{
			this.type = type;
		}
	}
}
