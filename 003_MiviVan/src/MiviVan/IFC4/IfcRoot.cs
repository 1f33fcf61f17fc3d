using System;

using Apex;

namespace MiviVan.IFC4
{
	/// <summary>
	///   <para>
	///   <see cref="T:MiviVan.IFC4.IfcRoot" /> is the upper most supertype of all IFC entities (without primitive data types) that have
	///   instantiable subtypes and hold a root level definition.
	///   </para>
	/// </summary>
	/// <remarks>
	///   <para>
	///   Definition from IAI: Root of all entities, which hold information for identification, i.e. a globally unique id (ifcGloballyUniqueId),
	///   ownership and a human interpretable label, that is attached to occurrences of ifcRoots at its subtypes.
	///   </para>
	///   <para>
	///   Rationale as published in documents that may be obsolete: IfcRoot is never instantiated, but has subtypes, that are called IfcRoot
	///   entities to indicate that they are derived from IfcRoot. IfcRoot is abstract, its subtypes are not necessarily abstract. IfcRoot
	///   represents the supertype of all entities at the object level of the architecture. This distinction enables to create extensions of the
	///   IFC schema which is a separate concept of subtyping. Any entity that has an independent existance in the real world should be an
	///   IfcRoot. If such an entity has an independent existence, then the instance should be capable of being exchanged by means of a file or
	///   database transfer. The subtypes that have no GUIDs are derived from the IfcRoot entity but should not have their independent existance
	///   within the exchange structure. This hierarchical relationship has been defined in order to provide support for a wide variety of
	///   applications. These other entities may receive attributes, relationships and inverse relationships, and would then function as IfcRoot
	///   entities.
	///   </para>
	/// </remarks>
	/// <revisionHistory>
	///   <list type="table">
	///     <listheader>
	///       <term>Revision</term>
	///       <description>Description</description>
	///     </listheader>
	///     <item>
	///       <term>IFC4</term>
	///       <description>Initial release</description>
	///     </item>
	///     <item>
	///       <term>IFC2x</term>
	///       <description>Initial release</description>
	///     </item>
	///   </list>
	/// </revisionHistory>
	public abstract class IfcRoot : IfcEntity, IIfcGlobalID, IIfcHideable
	{
		private Guid globalId;

		/// <summary>
		/// The GUID in its encoded text form, computed again on every read.
		/// </summary>
		public string EncodedGlobalId
		{
			get
			{
				return IfcNode.EncodeGuid(in globalId);
			}
		}

		[ApexResource(299)]
		public Guid GlobalId
		{
			get
			{
				return globalId;
			}
			set
			{
				globalId = value;
			}
		}

		[ApexResource(311)]
		public IfcOwnerHistory OwnerHistory => GetOptionalChild<IfcOwnerHistory>(this);

		[ApexResource(312)]
		public override string Name
		{
			get
			{
				return base.Name;
			}
			set
			{
				base.Name = value;
			}
		}

		private string description;

		/// <summary>
		///   <para>
		///   Optional user defined definition of the object, to have, if needed, a longer descriptive text for this instance.
		///   </para>
		/// </summary>
		/// <term>Description</term>
		/// <value>
		///   <para>
		///   Specification: Optional description of the object.
		///   </para>
		/// </value>
		/// <remarks>
		///   <para>
		///   Definition from IAI: An explanation. Additional commentary or remarks. This attribute is bound to individual instances using the
		///   ifcBuildingManagementControlsObject.
		///   </para>
		/// </remarks>
		[ApexResource(313)]
		public string Description
		{
			get
			{
				return description;
			}
			set
			{
				description = value;
			}
		}

		/// <summary>
		/// Bit 0x100 of flags marks the object as hidden.
		/// </summary>
		[ApexResource(840)]
		public bool IsHidden => (flags & 0x100) != 0;

		/// <summary>
		/// The flag is toggled only when the state differs, so a repeated call with the same value
		/// changes nothing. The dLists argument is not used here.
		/// </summary>
		public void SetHidden(bool wantHidden, DisplayLists dLists)
		{
			if (IsHidden != wantHidden)
			{
				// An XOR with 256 flips bit 0x100. This is correct only because the check above
				// guarantees the bit currently differs from the requested state.
				flags ^= 256;
			}
		}

		/// <summary>
		/// Bit 0x200 of flags marks the object as transparent.
		/// </summary>
		[ApexResource(841)]
		public bool IsTransparent => (flags & 0x200) != 0;

		/// <summary>
		/// Same toggle pattern as SetHidden, using bit 0x200 (512).
		/// </summary>
		public void SetTransparent(bool wantTransparent, DisplayLists dLists)
		{
			if (IsTransparent != wantTransparent)
			{
				flags ^= 512;
			}
		}

		/// <summary>
		/// Position 0 is the GUID, 2 the name and 3 the description. Position 1, the owner history,
		/// is not read here; OwnerHistory looks it up among the child nodes.
		/// </summary>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			globalId = GetGuid(this, 0);
			Name = GetOptionalValue(this, 2);
			description = GetOptionalValue(this, 3);
		}

		/// <summary>
		/// Only the GUID and description are archived at this level. Their order is part of the
		/// archive format.
		/// </summary>
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref globalId);
			ar.Serialize(ref description);
		}

		/// <summary>
		/// The product in the combined quick-load plan that has this entity's GUID. Null when there
		/// is no such plan, and whatever GuidToProduct returns when there is no match.
		/// </summary>
		public IfcNode StubNode
		{
			get
			{
				IIfcProductRoot ifcProductRoot = Plan.CombinedQuickLoads;
				if (ifcProductRoot == null)
				{
					return null;
				}
				return ifcProductRoot.GuidToProduct(in globalId, Meshness.Yes);
			}
		}

		/// <summary>
		/// Tree command 6309 selects the matching product alone and expands the tree to reach it.
		/// Nothing happens when no matching product is found. The base handler runs in both cases.
		/// </summary>
		public override int Invoke(MSG cmd, object ip, object pp)
		{
			if (cmd == MSG.TreeCommand && (int)ip == 6309)
			{
				IfcNode stubNode = StubNode;
				if (stubNode != null)
				{
					AppRootForm.InvokeCommand(PlanView, Command.SelectThisObjectOnlyExpandingTree, new SelectTheseObjectsOnlyExpandTree_Data
					{
						Selection = new IfcNode[1]
						{
							stubNode
						},
						Portal = stubNode.Portal
					});
				}
			}
			return base.Invoke(cmd, ip, pp);
		}
	}
}
