/*
 * Keeps two value lists and two optional units as children in one shared pool, and stores where
 * the defining part ends so the getters can split the pool again. Those split points are archived
 * from V11 on, ahead of the expression text.
 */
using Apex;
using System;
using System.Linq;

namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcPropertyTableValue)]
    public class IfcPropertyTableValue : IfcSimpleProperty
    {
        public new const string TypeName = "IFCPROPERTYTABLEVALUE";

        string expression;
        /// <summary>
        /// Counts the IfcValue children that belong to the defining list. For example, three
        /// defining and two defined values give 3, so DefiningValues takes the first three and
        /// DefinedValues takes the last two.
        /// </summary>
        int definingValuesCount;
        /// <summary>
        /// Holds 1 when a defining unit was assigned and 0 otherwise, which is the number of
        /// IfcUnit children DefinedUnit skips to reach the defined unit.
        /// </summary>
        int definingUnit;

        [ApexResource(310)]
        public IfcValue[] DefiningValues
        {
            get { return GetChilds<IfcValue>().Take(definingValuesCount).ToArray(); }
        }

        [ApexResource(311)]
        public IfcValue[] DefinedValues
        {
            get { return GetChilds<IfcValue>().Skip(definingValuesCount).ToArray(); }
        }

        [ApexResource(312)]
        public string Expression
        {
            get { return expression; }
        }

        [ApexResource(313)]
        public IfcUnit DefiningUnit
        {
            get { return GetOptionalChild<IfcUnit>(); }
        }

        [ApexResource(314)]
        public IfcUnit DefinedUnit
        {
            get { return GetChilds<IfcUnit>().Skip(definingUnit).FirstOrDefault(); }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            AssignAttributes<IfcValue>(2, context, compress);
            // The count is taken between attributes 2 and 3, so it covers the defining values
            // before the defined ones are added.
            definingValuesCount = GetChilds<IfcValue>().Length;
            AssignAttributes<IfcValue>(3, context, compress);
            expression = GetOptionalValue(4, "");
            AssignAttributes<IfcUnit>(5, context, compress);
            definingUnit = DefiningUnit == null ? 0 : 1;
            AssignAttributes<IfcUnit>(6, context, compress);

            if (compress)
            {
                CompressSubNodes();
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            // Both split points are written only from V11 on, and they come before the expression.
            if (ar.Version >= ApexVersion.V11)
            {
                ar.Serialize(ref definingValuesCount);
                ar.Serialize(ref definingUnit);
            }

            ar.Serialize(ref expression);
        }
    }
}
