/*
 * Records whether a sound property set attenuates and its optional sound scale, with the sound
 * values exposed as IfcSoundValue child nodes. Attributes 4 and 5 are read after the base's own,
 * and both fields are archived after the base data in that order.
 */
using Apex;

namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcSoundProperties)]
    public class IfcSoundProperties : IfcPropertySetDefinition
    {
        public new const string TypeName = "IFCSOUNDPROPERTIES";

        bool isAttenuating;
        sbyte? soundScale;

        [ApexResource(310)]
        public bool IsAttenuating
        {
            get { return isAttenuating; }
        }

        [ApexResource(311)]
        public IfcSoundScaleEnum? SoundScale
        {
            // The scale is stored as a nullable sbyte so that an absent value casts back to null
            // rather than to an enum member.
            get { return (IfcSoundScaleEnum?)soundScale; }
        }

        [ApexResource(312)]
        public IfcSoundValue[] SoundValues
        {
            get { return GetChilds<IfcSoundValue>(); }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            isAttenuating = GetValue(4, false);
            soundScale = GetOptionalEnum<IfcSoundScaleEnum>(5);

            if (compress)
            {
                CompressSubNodes();
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            ar.Serialize(ref isAttenuating);
            ar.Serialize(ref soundScale);
        }
    }
}
