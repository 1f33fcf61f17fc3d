namespace MiviVan.IFC2x3
{
	/// <summary>
	/// IFCCONSTRAINT is the abstract supertype for requirements, both user and system oriented.
	/// </summary>
	public abstract class IfcConstraint : IfcEntity
	{
		private string description;
		private string constraintSource;
		private string userDefinedGrade;
		private sbyte constraintGrade; // IfcConstraintEnum

		/// <summary>
		/// It is an identifying designation giving both the position code and item code as used in a schedule or bill of materials.
		/// </summary>
		[Apex.ApexResource(309)] public override string Name { get => base.Name; set => base.Name = value; }

		/// <summary>
		/// Definition of the constraint in terms of goals that need to be achieved by any design or construction actions.
		/// </summary>
		[Apex.ApexResource(310)] public string Description => this.description;

		/// <summary>
		/// Designation of the constraint status. To be used, when the constraint category is defined through an enumeration.
		/// </summary>
		[Apex.ApexResource(311)] public IfcConstraintEnum ConstraintGrade => (IfcConstraintEnum)this.constraintGrade;

		/// <summary>
		/// Source of the constraint, e.g. the building owner.
		/// </summary>
		[Apex.ApexResource(312)] public string ConstraintSource => this.constraintSource;

		/// <summary>
		/// Actor that is responsible for creating the constraint object. It lead's to a
		/// select representation, which allows for representing an actor as referenced
		/// object (e.g. as owner history information), or as actual data to represent the
		/// person.
		/// </summary>
		[Apex.ApexResource(313)] public IfcActorSelect CreatingActor => IfcNode.GetOptionalChild<IfcActorSelect>(this);

		/// <summary>
		/// Creation time of the constraint object.
		/// </summary>
		[Apex.ApexResource(314)] public IfcDateTimeSelect CreationTime => IfcNode.GetOptionalChild<IfcDateTimeSelect>(this);

		/// <summary>
		/// User defined designation of the constraint status, where the value is
		/// given in addition to the value set for ConstraintGrade. To be used to
		/// indicate a constraint design while the ConstraintGrade is set to USERDEFINED.
		/// </summary>
		[Apex.ApexResource(315)] public string UserDefinedGrade => this.userDefinedGrade;

		/// <summary>
		/// Reads this constraint's attributes from the parsed entity, where the index passed to
		/// each reader is the attribute position in the entity. The base call always passes
		/// compress false, whatever the caller passed.
		/// </summary>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			// Name is read as a required value and description as an optional one, with an empty
			// string as the default for each.
			this.Name = IfcNode.GetValue(this, 0, "");
			this.description = IfcNode.GetOptionalValue(this, 1, "");
			this.constraintGrade = IfcNode.GetEnum<IfcConstraintEnum>(this, 2);
			this.constraintSource = IfcNode.GetOptionalValue(this, 3, "");
			// The creating actor and creation time are select attributes assigned as child nodes,
			// so they are read through CreatingActor and CreationTime rather than stored in
			// fields.
			IfcSelect.AssignAttributes<IfcActorSelect>(this, 4, context, compress);
			IfcSelect.AssignAttributes<IfcDateTimeSelect>(this, 5, context, compress);
			this.userDefinedGrade = IfcNode.GetOptionalValue(this, 6, "");
		}

		/// <summary>
		/// Writes and reads the same fields in the same order, so any change to this order must be
		/// made on both sides at once. The select children are not written here.
		/// </summary>
		public override void Serialize(Apex.Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref this.description);
			// The grade is stored as a signed byte holding the IfcConstraintEnum value and is cast
			// back to the enum when ConstraintGrade is read.
			ar.Serialize(ref this.constraintGrade);
			ar.Serialize(ref this.constraintSource);
			ar.Serialize(ref this.userDefinedGrade);
		}
	}
}
