using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// The <see cref="IfcCurrencyRelationship"/> specifies the exchange rate between according to the relationship between two <see cref="IfcMonetaryUnit"/>, which can be used between two or more major relevant currencies.
    /// </summary>
    [ApexResource(ClassID.IfcCurrencyRelationship)]
    public class IfcCurrencyRelationship : IfcEntity
    {
        public new const string TypeName = "IFCCURRENCYRELATIONSHIP";
        /// <summary>
        /// This is the only attribute stored as a field. Units, date and source are looked up as
        /// children.
        /// </summary>
        private double exchangeRate;

        /// <summary>
        /// The monetary unit which is used as the reference unit to specify the currency relationship.
        /// </summary>
        [ApexResource(310)]
        public IfcMonetaryUnit RelatingMonetaryUnit
        {
            // The two monetary units share a type, so they are distinguished by child order: index
            // 0 is the relating unit and index 1 is the related unit.
            get { return this.GetChild<IfcMonetaryUnit>(0); }
        }

        /// <summary>
        /// The monetary unit which is used in relation to the ReferencingMonetaryUnit to specify the currency relationship.
        /// </summary>
        [ApexResource(311)]
        public IfcMonetaryUnit RelatedMonetaryUnit
        {
            get { return this.GetChild<IfcMonetaryUnit>(1); }
        }

        /// <summary>
        /// The exchange rate between both monetary unites.  The exchange rate defines the relationship of 1 unit of the ReferencingMonetaryUnit to the ReferencedMonetaryUnit for some particlar date, given as RateDateTime.  The actual fiscal values at a given point in time of monetary amounts accounted in units are defined as MonetaryMeasure.
        /// </summary>
        [ApexResource(312)]
        public double ExchangeRate
        {
            get { return this.exchangeRate; }
        }

        /// <summary>
        /// The date and time that exchange rate is valid for.
        /// </summary>
        [ApexResource(313)]
        public IfcDateAndTime RateDateTime
        {
            get { return this.GetChild<IfcDateAndTime>(); }
        }

        /// <summary>
        /// The source, such as a bank that declares the exchange rate.
        /// </summary>
        [ApexResource(314)]
        public IfcLibraryInformation RateSource
        {
            get { return this.GetOptionalChild<IfcLibraryInformation>(); }
        }

        /// <exclude/>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // Position 2 is required. Positions 0 and 1 are the unit references and are held as
            // children.
            this.exchangeRate = this.GetDouble(2);
            if (compress)
                this.CompressSubNodes();

        }

        /// <exclude/>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.SerializeExFloat(ref this.exchangeRate);
        }
    }
}
