/*
 * Entity classes for the HVAC and electrical parts of the IFC4 schema, each built in pairs: an
 * occurrence class and a matching type class. Every class keeps its predefined type as one signed
 * byte. AssignAttributes fills that byte from a parsed node, the PredefinedType property casts it
 * back to the enum, and Serialize streams it after the base class's data. In AssignAttributes the
 * base runs first with compression off, then the byte is read, then CompressSubNodes runs only if
 * the caller asked for it.
 */
using Apex;

namespace MiviVan.IFC4
{
	/// <summary>
	/// Occurrence class for a duct fitting, in the HVAC group through IHVACDomain. Its predefined
	/// type is optional, so the stored byte is nullable; the type class below keeps a non-nullable
	/// one.
	/// </summary>
	[ApexResource(ClassID.IfcDuctFitting4)]
	public class IfcDuctFitting : IfcFlowFitting, IHVACDomain
	{
		/// <summary>
		/// Upper-case entity name as it appears in the schema. Because it is a const, its value is
		/// copied into any code that uses it at compile time.
		/// </summary>
		public const string TypeName = "IFCDUCTFITTING";

		/// <summary>
		/// Stored as sbyte instead of the enum, so every enum value kept here must fit in
		/// -128..127. Null means no predefined type was read.
		/// </summary>
		private sbyte? predefinedType;

		[ApexResource(350)]
		public IfcDuctFittingTypeEnum? PredefinedType
		{
			get
			{
				// A missing value maps to a null enum. Otherwise the byte is cast back, so a
				// stored 3 comes out as the enum member whose underlying value is 3. The cast does
				// not check that the value is a defined member.
				if (predefinedType.HasValue)
				{
					return (new IfcDuctFittingTypeEnum?((IfcDuctFittingTypeEnum)predefinedType.GetValueOrDefault()));
				}
				return null;
			}
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// The base is always passed false for compress. That way CompressSubNodes runs at most
			// once, here, and only after this class has read its own attribute from the node.
			base.AssignAttributes(parent, context, false);
            // Argument 8 matches the zero-based position of PredefinedType among the IFC4
            // occurrence attributes, after Tag. The optional reader lets the field stay null when
            // the value is absent.
            predefinedType = GetOptionalEnum<IfcDuctFittingTypeEnum>(this, 8);
            // Compression is the last step. Moving it above the read would run it before this
            // class's attribute has been taken from the node.
            if (compress)
            {
                CompressSubNodes(this);
            }
        }

		public override void Serialize(Archive ar)
		{
			// Base data goes first and this byte follows it. That order is part of the archive
			// layout, and any field added later must keep the same position on both the write and
			// read paths.
			base.Serialize(ar);
            // Passed by ref so that the archive call can read or write the nullable byte,
            // including the null state.
            ar.Serialize(ref predefinedType);
        }
	}

	/// <summary>
	/// Type class paired with IfcDuctFitting. In IFC4 a type's predefined type is mandatory, so
	/// here it is a plain sbyte and is read with GetEnum, not the optional reader.
	/// </summary>
	[ApexResource(ClassID.IfcDuctFittingType4)]
	public class IfcDuctFittingType : IfcFlowFittingType, IHVACDomain
	{
		public const string TypeName = "IFCDUCTFITTINGTYPE";

		/// <summary>
		/// Holds zero until AssignAttributes or Serialize sets it. A fresh instance therefore
		/// reports the enum member whose underlying value is 0.
		/// </summary>
		private sbyte predefinedType;

		[ApexResource(350)]
		public IfcDuctFittingTypeEnum PredefinedType
		{
			// The cast is unchecked, so a byte with no matching member is returned as an undefined
			// enum value instead of failing.
			get { return (IfcDuctFittingTypeEnum)predefinedType; }
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
            // Argument 9 is one place later than in the occurrence class. In the IFC4 type
            // attributes, ElementType comes before PredefinedType, so the zero-based position is
            // 9.
            predefinedType = GetEnum<IfcDuctFittingTypeEnum>(this, 9);
            if (compress)
            {
                // Runs only on request, after the read, just as in the occurrence class.
                CompressSubNodes(this);
            }
        }

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
            // Non-nullable, so exactly one byte of value follows the base data, with no null state
            // to stream.
            ar.Serialize(ref predefinedType);
        }
	}

    /// <summary>
    /// Occurrence class for a duct segment. It follows the same read, cast and stream pattern as
    /// IfcDuctFitting, over IfcDuctSegmentTypeEnum.
    /// </summary>
    [ApexResource(ClassID.IfcDuctSegment4)]
	public class IfcDuctSegment : IfcFlowSegment, IHVACDomain
	{
		public const string TypeName = "IFCDUCTSEGMENT";

		private sbyte? predefinedType;

		[ApexResource(350)]
		public IfcDuctSegmentTypeEnum? PredefinedType
		{
			get
			{
				// With no value the property returns null and does not cast, so callers must
				// handle an absent predefined type.
				if (predefinedType.HasValue)
				{
					return (new IfcDuctSegmentTypeEnum?((IfcDuctSegmentTypeEnum)predefinedType.GetValueOrDefault()));
				}
				return null;
			}
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
            // Same optional read at argument 8. An IFC4 occurrence may omit its predefined type.
            predefinedType = GetOptionalEnum<IfcDuctSegmentTypeEnum>(this, 8);
            if (compress)
            {
                CompressSubNodes(this);
            }
        }

		public override void Serialize(Archive ar)
		{
			// Base fields first, then the nullable byte, mirroring the other classes here.
			base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
	}

	/// <summary>
	/// Type class for duct segments, holding the mandatory predefined type as a plain byte.
	/// </summary>
	[ApexResource(ClassID.IfcDuctSegmentType4)]
	public class IfcDuctSegmentType : IfcFlowSegmentType, IHVACDomain
	{
		public const string TypeName = "IFCDUCTSEGMENTTYPE";

		private sbyte predefinedType;

		[ApexResource(350)]
		public IfcDuctSegmentTypeEnum PredefinedType
		{
            get { return (IfcDuctSegmentTypeEnum)predefinedType; }
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
            // The mandatory reader at argument 9, the type-attribute position.
            predefinedType = GetEnum<IfcDuctSegmentTypeEnum>(this, 9);
            if (compress)
            {
                CompressSubNodes(this);
            }
        }

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
	}

	/// <summary>
	/// Duct silencer occurrence, derived from IfcFlowTreatmentDevice and grouped under HVAC.
	/// </summary>
	[ApexResource(ClassID.IfcDuctSilencer4)]
	public class IfcDuctSilencer : IfcFlowTreatmentDevice, IHVACDomain
	{
		public const string TypeName = "IFCDUCTSILENCER";

		private sbyte? predefinedType;

		[ApexResource(350)]
		public IfcDuctSilencerTypeEnum? PredefinedType
		{
			get
			{
				if (predefinedType.HasValue)
				{
					// Casts the stored byte. A stored 0 gives the member with underlying value 0,
					// not null, since null is tracked by HasValue alone.
					return (new IfcDuctSilencerTypeEnum?((IfcDuctSilencerTypeEnum)predefinedType.GetValueOrDefault()));
				}
				return null;
			}
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
            // Argument 8. The base has already read the shared attributes with compression off.
            predefinedType = GetOptionalEnum<IfcDuctSilencerTypeEnum>(this, 8);
            if (compress)
            {
                CompressSubNodes(this);
            }
        }

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
	}

	/// <summary>
	/// Silencer type class. Because the byte is non-nullable, the type always reports some enum
	/// value.
	/// </summary>
	[ApexResource(ClassID.IfcDuctSilencerType4)]
	public class IfcDuctSilencerType : IfcFlowTreatmentDeviceType, IHVACDomain
	{
		public const string TypeName = "IFCDUCTSILENCERTYPE";

		private sbyte predefinedType;

		[ApexResource(350)]
		public IfcDuctSilencerTypeEnum PredefinedType
		{
			get { return (IfcDuctSilencerTypeEnum)predefinedType; }
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
            // Reads argument 9 after the base call, then optionally compresses.
            predefinedType = GetEnum<IfcDuctSilencerTypeEnum>(this, 9);
            if (compress)
            {
                CompressSubNodes(this);
            }
        }

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
	}

	/// <summary>
	/// Electric appliance occurrence. IElectricalDomain places it in the electrical group instead
	/// of HVAC.
	/// </summary>
	[ApexResource(ClassID.IfcElectricAppliance4)]
	public class IfcElectricAppliance : IfcFlowTerminal, IElectricalDomain
	{
		public const string TypeName = "IFCELECTRICAPPLIANCE";

		private sbyte? predefinedType;

		[ApexResource(350)]
		public IfcElectricApplianceTypeEnum? PredefinedType
		{
			get
			{
				if (predefinedType.HasValue)
				{
					// Null stays null; any stored byte is cast to IfcElectricApplianceTypeEnum.
					return (new IfcElectricApplianceTypeEnum?((IfcElectricApplianceTypeEnum)predefinedType.GetValueOrDefault()));
				}
				return null;
			}
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
            // The optional predefined type sits at argument 8, the same as for the HVAC
            // occurrences.
            predefinedType = GetOptionalEnum<IfcElectricApplianceTypeEnum>(this, 8);
            if (compress)
			{
                CompressSubNodes(this);
            }
        }

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
	}

	/// <summary>
	/// Appliance type class, paired with IfcElectricAppliance through the shared enum.
	/// </summary>
	[ApexResource(ClassID.IfcElectricApplianceType4)]
	public class IfcElectricApplianceType : IfcFlowTerminalType, IElectricalDomain
	{
		public const string TypeName = "IFCELECTRICAPPLIANCETYPE";

		private sbyte predefinedType;

		[ApexResource(350)]
		public IfcElectricApplianceTypeEnum PredefinedType
		{
			get { return (IfcElectricApplianceTypeEnum)predefinedType; }
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
            // Mandatory read at argument 9.
            predefinedType = GetEnum<IfcElectricApplianceTypeEnum>(this, 9);
            if (compress)
			{
                CompressSubNodes(this);
            }
        }

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
	}

	/// <summary>
	/// Distribution board occurrence, derived from IfcFlowController.
	/// </summary>
	[ApexResource(ClassID.IfcElectricDistributionBoard4)]
	public class IfcElectricDistributionBoard : IfcFlowController, IElectricalDomain
	{
		public const string TypeName = "IFCELECTRICDISTRIBUTIONBOARD";

		private sbyte? predefinedType;

		[ApexResource(350)]
		public IfcElectricDistributionBoardTypeEnum? PredefinedType
		{
			get
			{
				if (predefinedType.HasValue)
				{
					return (new IfcElectricDistributionBoardTypeEnum?((IfcElectricDistributionBoardTypeEnum)predefinedType.GetValueOrDefault()));
				}
				return null;
			}
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
            // Optional enum read at argument 8. It is null when the value is absent.
            predefinedType = GetOptionalEnum<IfcElectricDistributionBoardTypeEnum>(this, 8);
            if (compress)
            {
                CompressSubNodes(this);
            }
        }

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
	}

	/// <summary>
	/// Distribution board type class, on IfcFlowControllerType.
	/// </summary>
	[ApexResource(ClassID.IfcElectricDistributionBoardType4)]
	public class IfcElectricDistributionBoardType : IfcFlowControllerType, IElectricalDomain
	{
		public const string TypeName = "IFCELECTRICDISTRIBUTIONBOARDTYPE";

		private sbyte predefinedType;

		[ApexResource(350)]
		public IfcElectricDistributionBoardTypeEnum PredefinedType
		{
			get { return (IfcElectricDistributionBoardTypeEnum)predefinedType; }
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
            // Argument 9 matches the type-attribute layout used by every type class here.
            predefinedType = GetEnum<IfcElectricDistributionBoardTypeEnum>(this, 9);
            if (compress)
            {
                CompressSubNodes(this);
            }
        }

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
            // The byte follows the base data, so reordering these two calls would shift the
            // layout.
            ar.Serialize(ref predefinedType);
        }
	}

    /// <summary>
    /// Electric storage device occurrence, built on IfcFlowStorageDevice.
    /// </summary>
    [ApexResource(ClassID.IfcElectricFlowStorageDevice4)]
	public class IfcElectricFlowStorageDevice : IfcFlowStorageDevice, IElectricalDomain
	{
		public const string TypeName = "IFCELECTRICFLOWSTORAGEDEVICE";

		private sbyte? predefinedType;

		[ApexResource(350)]
		public IfcElectricFlowStorageDeviceTypeEnum? PredefinedType
		{
			get
			{
				if (predefinedType.HasValue)
				{
					// The same null check and unchecked cast as the other occurrence getters.
					return (new IfcElectricFlowStorageDeviceTypeEnum?((IfcElectricFlowStorageDeviceTypeEnum)predefinedType.GetValueOrDefault()));
				}
				return null;
			}
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
            // Optional read at argument 8.
            predefinedType = GetOptionalEnum<IfcElectricFlowStorageDeviceTypeEnum>(this, 8);
            if (compress)
            {
                CompressSubNodes(this);
            }
        }

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
	}

	/// <summary>
	/// Storage device type class. Its predefined type is never null.
	/// </summary>
	[ApexResource(ClassID.IfcElectricFlowStorageDeviceType4)]
	public class IfcElectricFlowStorageDeviceType : IfcFlowStorageDeviceType, IElectricalDomain
	{
		public const string TypeName = "IFCELECTRICFLOWSTORAGEDEVICETYPE";

		private sbyte predefinedType;

		[ApexResource(350)]
		public IfcElectricFlowStorageDeviceTypeEnum PredefinedType
		{
			get { return (IfcElectricFlowStorageDeviceTypeEnum)predefinedType; }
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
            // Mandatory read at argument 9.
            predefinedType = GetEnum<IfcElectricFlowStorageDeviceTypeEnum>(this, 9);
            if (compress)
            {
                CompressSubNodes(this);
            }
        }

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
	}

	/// <summary>
	/// Electric generator occurrence, derived from IfcEnergyConversionDevice like the motor, engine
	/// and cooling classes below.
	/// </summary>
	[ApexResource(ClassID.IfcElectricGenerator4)]
	public class IfcElectricGenerator : IfcEnergyConversionDevice, IElectricalDomain
	{
		public const string TypeName = "IFCELECTRICGENERATOR";

		private sbyte? predefinedType;

		[ApexResource(350)]
		public IfcElectricGeneratorTypeEnum? PredefinedType
		{
			get
			{
				if (predefinedType.HasValue)
				{
					return (new IfcElectricGeneratorTypeEnum?((IfcElectricGeneratorTypeEnum)predefinedType.GetValueOrDefault()));
				}
				return null;
			}
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
            // Argument 8. The value is left null when the node has no predefined type.
            predefinedType = GetOptionalEnum<IfcElectricGeneratorTypeEnum>(this, 8);
            if (compress)
			{
                CompressSubNodes(this);
            }
        }

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
	}

	/// <summary>
	/// Generator type class.
	/// </summary>
	[ApexResource(ClassID.IfcElectricGeneratorType4)]
	public class IfcElectricGeneratorType : IfcEnergyConversionDeviceType, IElectricalDomain
	{
		public const string TypeName = "IFCELECTRICGENERATORTYPE";

		private sbyte predefinedType;

		[ApexResource(350)]
		public IfcElectricGeneratorTypeEnum PredefinedType
		{
			get { return (IfcElectricGeneratorTypeEnum)predefinedType; }
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
            // Argument 9, read after the base attributes.
            predefinedType = GetEnum<IfcElectricGeneratorTypeEnum>(this, 9);
            if (compress)
			{
                CompressSubNodes(this);
            }
        }

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
	}

	/// <summary>
	/// Electric motor occurrence, the second electrical energy-conversion class.
	/// </summary>
	[ApexResource(ClassID.IfcElectricMotor4)]
	public class IfcElectricMotor : IfcEnergyConversionDevice, IElectricalDomain
	{
		public const string TypeName = "IFCELECTRICMOTOR";

		private sbyte? predefinedType;

		[ApexResource(350)]
		public IfcElectricMotorTypeEnum? PredefinedType
		{
			get
			{
				if (predefinedType.HasValue)
				{
					return (new IfcElectricMotorTypeEnum?((IfcElectricMotorTypeEnum)predefinedType.GetValueOrDefault()));
				}
				return null;
			}
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
            // Optional read at argument 8, then compression only if requested.
            predefinedType = GetOptionalEnum<IfcElectricMotorTypeEnum>(this, 8);
            if (compress)
            {
                CompressSubNodes(this);
            }
        }

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
	}

	/// <summary>
	/// Motor type class, holding the mandatory byte.
	/// </summary>
	[ApexResource(ClassID.IfcElectricMotorType4)]
	public class IfcElectricMotorType : IfcEnergyConversionDeviceType, IElectricalDomain
	{
		public const string TypeName = "IFCELECTRICMOTORTYPE";

		private sbyte predefinedType;

		[ApexResource(350)]
		public IfcElectricMotorTypeEnum PredefinedType
		{
			get { return (IfcElectricMotorTypeEnum)predefinedType; }
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
            // Argument 9 for the type-attribute position.
            predefinedType = GetEnum<IfcElectricMotorTypeEnum>(this, 9);
            if (compress)
            {
                CompressSubNodes(this);
            }
        }

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
	}

	/// <summary>
	/// Electric time control occurrence, derived from IfcFlowController like the distribution
	/// board.
	/// </summary>
	[ApexResource(ClassID.IfcElectricTimeControl4)]
	public class IfcElectricTimeControl : IfcFlowController, IElectricalDomain
	{
		public const string TypeName = "IFCELECTRICTIMECONTROL";

		private sbyte? predefinedType;

		[ApexResource(350)]
		public IfcElectricTimeControlTypeEnum? PredefinedType
		{
			get
			{
				if (predefinedType.HasValue)
				{
					return (new IfcElectricTimeControlTypeEnum?((IfcElectricTimeControlTypeEnum)predefinedType.GetValueOrDefault()));
				}
				return null;
			}
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
            // Optional read at argument 8.
            predefinedType = GetOptionalEnum<IfcElectricTimeControlTypeEnum>(this, 8);
            if (compress)
            {
                CompressSubNodes(this);
            }
        }

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
	}

	/// <summary>
	/// Time control type class.
	/// </summary>
	[ApexResource(ClassID.IfcElectricTimeControlType4)]
	public class IfcElectricTimeControlType : IfcFlowControllerType, IElectricalDomain
	{
		public const string TypeName = "IFCELECTRICTIMECONTROLTYPE";

		private sbyte predefinedType;

		[ApexResource(350)]
		public IfcElectricTimeControlTypeEnum PredefinedType
		{
			get { return (IfcElectricTimeControlTypeEnum)predefinedType; }
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
            // Mandatory read at argument 9.
            predefinedType = GetEnum<IfcElectricTimeControlTypeEnum>(this, 9);
            if (compress)
            {
                CompressSubNodes(this);
            }
        }

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
	}

	/// <summary>
	/// Engine occurrence. It is an energy-conversion device placed in the HVAC group, not the
	/// electrical group.
	/// </summary>
	[ApexResource(ClassID.IfcEngine4)]
	public class IfcEngine : IfcEnergyConversionDevice, IHVACDomain
	{
		public const string TypeName = "IFCENGINE";

		private sbyte? predefinedType;

		[ApexResource(350)]
		public IfcEngineTypeEnum? PredefinedType
		{
			get
			{
				if (predefinedType.HasValue)
				{
					return (new IfcEngineTypeEnum?((IfcEngineTypeEnum)predefinedType.GetValueOrDefault()));
				}
				return null;
			}
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
            // Argument 8. Null means no predefined type was present.
            predefinedType = GetOptionalEnum<IfcEngineTypeEnum>(this, 8);
            if (compress)
            {
                CompressSubNodes(this);
            }
        }

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
	}

	/// <summary>
	/// Engine type class.
	/// </summary>
	[ApexResource(ClassID.IfcEngineType4)]
	public class IfcEngineType : IfcEnergyConversionDeviceType, IHVACDomain
	{
		public const string TypeName = "IFCENGINETYPE";

		private sbyte predefinedType;

		[ApexResource(350)]
		public IfcEngineTypeEnum PredefinedType
		{
			get { return (IfcEngineTypeEnum)predefinedType; }
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
            // Argument 9, after the base attributes are in place.
            predefinedType = GetEnum<IfcEngineTypeEnum>(this, 9);
            if (compress)
            {
                CompressSubNodes(this);
            }
        }

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
	}

	/// <summary>
	/// Evaporative cooler occurrence in the HVAC group.
	/// </summary>
	[ApexResource(ClassID.IfcEvaporativeCooler4)]
	public class IfcEvaporativeCooler : IfcEnergyConversionDevice, IHVACDomain
	{
		public const string TypeName = "IFCEVAPORATIVECOOLER";

		private sbyte? predefinedType;

		[ApexResource(350)]
		public IfcEvaporativeCoolerTypeEnum? PredefinedType
		{
			get
			{
				if (predefinedType.HasValue)
				{
					return (new IfcEvaporativeCoolerTypeEnum?((IfcEvaporativeCoolerTypeEnum)predefinedType.GetValueOrDefault()));
				}
				return null;
			}
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
            // Optional enum read at argument 8.
            predefinedType = GetOptionalEnum<IfcEvaporativeCoolerTypeEnum>(this, 8);
            if (compress)
            {
                CompressSubNodes(this);
            }
        }

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
	}

	/// <summary>
	/// Evaporative cooler type class.
	/// </summary>
	[ApexResource(ClassID.IfcEvaporativeCoolerType4)]
	public class IfcEvaporativeCoolerType : IfcEnergyConversionDeviceType, IHVACDomain
	{
		public const string TypeName = "IFCEVAPORATIVECOOLERTYPE";

		private sbyte predefinedType;

		[ApexResource(350)]
		public IfcEvaporativeCoolerTypeEnum PredefinedType
		{
			get { return (IfcEvaporativeCoolerTypeEnum)predefinedType; }
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
            // Mandatory read at argument 9.
            predefinedType = GetEnum<IfcEvaporativeCoolerTypeEnum>(this, 9);
            if (compress)
            {
                CompressSubNodes(this);
            }
        }

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
	}

	/// <summary>
	/// Evaporator occurrence. It is a separate class and enum from the evaporative cooler.
	/// </summary>
	[ApexResource(ClassID.IfcEvaporator4)]
	public class IfcEvaporator : IfcEnergyConversionDevice, IHVACDomain
	{
		public const string TypeName = "IFCEVAPORATOR";

		private sbyte? predefinedType;

		[ApexResource(350)]
		public IfcEvaporatorTypeEnum? PredefinedType
		{
			get
			{
				if (predefinedType.HasValue)
				{
					return (new IfcEvaporatorTypeEnum?((IfcEvaporatorTypeEnum)predefinedType.GetValueOrDefault()));
				}
				return null;
			}
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
            // Argument 8, optional.
            predefinedType = GetOptionalEnum<IfcEvaporatorTypeEnum>(this, 8);
            if (compress)
            {
                CompressSubNodes(this);
            }
        }

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
	}

	/// <summary>
	/// Evaporator type class.
	/// </summary>
	[ApexResource(ClassID.IfcEvaporatorType4)]
	public class IfcEvaporatorType : IfcEnergyConversionDeviceType, IHVACDomain
	{
		public const string TypeName = "IFCEVAPORATORTYPE";

		private sbyte predefinedType;

		[ApexResource(350)]
		public IfcEvaporatorTypeEnum PredefinedType
		{
			get { return (IfcEvaporatorTypeEnum)predefinedType; }
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
            // Argument 9, mandatory.
            predefinedType = GetEnum<IfcEvaporatorTypeEnum>(this, 9);
            if (compress)
            {
                CompressSubNodes(this);
            }
        }

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
	}

    /// <summary>
    /// Fan occurrence, derived from IfcFlowMovingDevice.
    /// </summary>
    [ApexResource(ClassID.IfcFan4)]
	public class IfcFan : IfcFlowMovingDevice, IHVACDomain
	{
		public const string TypeName = "IFCFAN";

		private sbyte? predefinedType;

		[ApexResource(350)]
		public IfcFanTypeEnum? PredefinedType
		{
			get
			{
				if (predefinedType.HasValue)
				{
					// Returns the cast byte only when a value was stored.
					return (new IfcFanTypeEnum?((IfcFanTypeEnum)predefinedType.GetValueOrDefault()));
				}
				return null;
			}
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
            // Optional read at argument 8.
            predefinedType = GetOptionalEnum<IfcFanTypeEnum>(this, 8);
            if (compress)
            {
                CompressSubNodes(this);
            }
        }

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
	}

	/// <summary>
	/// Fan type class.
	/// </summary>
	[ApexResource(ClassID.IfcFanType4)]
	public class IfcFanType : IfcFlowMovingDeviceType, IHVACDomain
	{
		public const string TypeName = "IFCFANTYPE";

		private sbyte predefinedType;

		[ApexResource(350)]
		public IfcFanTypeEnum PredefinedType
		{
			get { return (IfcFanTypeEnum)predefinedType; }
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
            // Mandatory read at argument 9.
            predefinedType = GetEnum<IfcFanTypeEnum>(this, 9);
            if (compress)
            {
                CompressSubNodes(this);
            }
        }

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
	}

	/// <summary>
	/// Filter occurrence, a flow treatment device like the duct silencer.
	/// </summary>
	[ApexResource(ClassID.IfcFilter4)]
	public class IfcFilter : IfcFlowTreatmentDevice, IHVACDomain
	{
		public const string TypeName = "IFCFILTER";

		private sbyte? predefinedType;

		[ApexResource(350)]
		public IfcFilterTypeEnum? PredefinedType
		{
			get
			{
				if (predefinedType.HasValue)
				{
					return (new IfcFilterTypeEnum?((IfcFilterTypeEnum)predefinedType.GetValueOrDefault()));
				}
				return null;
			}
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
            // Argument 8. The value stays null if absent.
            predefinedType = GetOptionalEnum<IfcFilterTypeEnum>(this, 8);
            if (compress)
            {
                CompressSubNodes(this);
            }
        }

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
	}

	/// <summary>
	/// Filter type class, the last pair in this group.
	/// </summary>
	[ApexResource(ClassID.IfcFilterType4)]
	public class IfcFilterType : IfcFlowTreatmentDeviceType, IHVACDomain
	{
		public const string TypeName = "IFCFILTERTYPE";

		private sbyte predefinedType;

		[ApexResource(350)]
		public IfcFilterTypeEnum PredefinedType
		{
			get { return (IfcFilterTypeEnum)predefinedType; }
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
            // Argument 9, read before any compression.
            predefinedType = GetEnum<IfcFilterTypeEnum>(this, 9);
            if (compress)
            {
                CompressSubNodes(this);
            }
        }

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
            // As in every class here, the predefined type is streamed after all base data.
            ar.Serialize(ref predefinedType);
        }
	}
}
