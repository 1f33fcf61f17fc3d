/*
 * Holds an IFC logical value, which is true, false or unknown. The value is read from the first
 * child node, copied on clone, and serialized after the base data.
 */
using Apex;

namespace MiviVan {
	[ApexResource(ClassID.IfcLogical)]
	public class IfcLogical : IfcDefinedType {
		new public const string TypeName = "IFCLOGICAL";

		/// <summary>
		/// Null stands for unknown.
		/// </summary>
		private bool? value;
        public bool? Value
        {
            get
            {
                return value;
            }
        }

		/// <summary>
		/// Defaults to false, not unknown.
		/// </summary>
		public IfcLogical() {
            value = false;
		}

        public IfcLogical(bool? value)
        {
            this.value = value;
        }

		/// <summary>
		/// With no child nodes the current value is kept.
		/// </summary>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
			if(this.Nodes.Length > 0) {
				value = GetValue(this, 0, false);
				CompressSubNodes(this);
			}
        }

        internal override IfcNode Clone()
        {
            var clone = new IfcLogical(value);
            CloneNodes(this, clone);
            return clone;
        }

		public override void Serialize(Apex.Archive ar) {
			base.Serialize(ar);
			ar.Serialize(ref value);
		}

		/// <summary>
		/// An unknown value prints as an empty string after the equals sign.
		/// </summary>
		public override string ToString() {
			return Apex.ClassInfo.GetClassName(this) + "=" + value.ToString();
		}
	}
}
