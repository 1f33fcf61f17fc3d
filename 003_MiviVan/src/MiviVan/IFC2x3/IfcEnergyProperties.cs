/*
 * Adds an energy sequence and a user-defined sequence text to a property set definition, reading
 * them from attributes 4 and 5 after the base has read its own without compression. The sequence
 * enum is held as a nullable sbyte so that an absent value stays null. Both fields are written
 * after the base data in the order they are read.
 */
using Apex;

namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcEnergyProperties)]
    public class IfcEnergyProperties : IfcPropertySetDefinition
    {
        public new const string TypeName = "IFCENERGYPROPERTIES";

        string userDefinedEnergySequence;   // Optional
        sbyte? energySequence;           // Optional

        [ApexResource(310)]
        public IfcEnergySequenceEnum? EnergySequence
        {
            get { return (IfcEnergySequenceEnum?)energySequence; }
        }

        [ApexResource(311)]
        public string UserDefinedEnergySequence
        {
            get { return userDefinedEnergySequence; }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            energySequence = GetOptionalEnum<IfcEnergySequenceEnum>(4);
            userDefinedEnergySequence = GetOptionalValue(5, "");

            if (compress)
            {
                CompressSubNodes();
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            ar.Serialize(ref energySequence);
            ar.Serialize(ref userDefinedEnergySequence);
        }
    }
}
