using System;
using Apex;

namespace MiviVan {
	[ApexResource(ClassID.IfcCountMeasure)]
	public class IfcCountMeasure : IfcReal {

		new public const string TypeName = "IFCCOUNTMEASURE";

        /// <summary>
        /// This method serializes
        /// </summary>
        /// <param name="ar"></param>
		public override void Serialize(Apex.Archive ar) {
            base.Serialize(ar); //Serialize the base class
            // Archives before version 11 stored this measure as an int, so it is read through an
            // int and widened; newer ones store the value directly.
            if(ar.Version < ApexVersion.V11) //Check for compatibility
            {
                int value_int = 0;
                ar.Serialize(ref value_int);
                value = value_int;
            }
            else
            {
                ar.Serialize(ref value);
            }
           
        }
	}
}
