/*
 * Declares the parsing support types and several IFC entity classes. AssignContext is passed into
 * every AssignAttributes call and carries the schema plus a concurrent bag of nodes. The
 * StringBuilder extensions search, compare, upper-case and trim a builder by index, without first
 * turning the whole buffer into a string. Each entity class fills its fields in AssignAttributes:
 * it calls the base class first, then reads its own attributes by position, and may compress its
 * sub-nodes. Serialize hands the base state and then each own field to the Archive by ref, in one
 * fixed order.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Apex;

namespace MiviVan
{
	/// <summary>
	/// Assign context for handling specialities in the AssignAttributes stage.
	/// </summary>
	public class AssignContext
	{
		internal IfcFileSchema.gs Schema { get; set; }

		/// <summary>
		/// A ConcurrentBag lets several threads add nodes at the same time. It keeps no order and
		/// accepts the same node more than once.
		/// </summary>
		private ConcurrentBag<IfcNode> arrangeNodes = new ConcurrentBag<IfcNode>();
		public ConcurrentBag<IfcNode> ArrangeNodes { get { return arrangeNodes; } }

		private static readonly Guid PreviouslyNullGuid = new Guid("{EE6DE184-BE5B-4BD4-BB53-0F4EA5B630AD}");
		private static readonly Guid FirstFastUnoriginalGuid = new Guid("{BE40A8AE-A57E-4604-8D1B-B913911D9C40}");
		private static readonly Guid FirstSlowUnoriginalGuid = new Guid("{2202F981-0299-499C-BBEA-CB0983725AC3}");

		/// <summary>
		/// Returns a new random Guid on every call, so two calls with the same lineNumber give
		/// different values.
		/// </summary>
		public Guid PossiblyGetNonEmptyGuid(int lineNumber)
		{
			return Guid.NewGuid();
		}
	}

	public class InvalidIfcFileException : Exception
	{
		public InvalidIfcFileException() { }
	}

	/// <summary>
	/// These helpers index the builder directly, so no intermediate strings are made while
	/// scanning.
	/// </summary>
	public static class StringBuilderExtensions
	{
		/// <summary>
		/// Is this and token identical, caller must choose a large enough
		/// section or performance will suffer.
		/// </summary>
		public static bool StartsWith(this StringBuilder s, string token)
		{
			// A builder shorter than the token gives false without comparing any characters. An
			// empty token gives true.
			var tokenLength = token.Length;

			if (s.Length < tokenLength)
				return false;

			for (int i = 0, n = tokenLength; i < n; i++)
			{
				if (s[i] != token[i])
					return false;
			}
			return true;
		}

		/// <summary>
		/// Compares the token against the builder starting at iAt. For example, s = "ABCDEF" with
		/// token "CD" and iAt = 2 compares s[2] and s[3] and returns true. If fewer than
		/// token.Length characters remain after iAt, the result is false.
		/// </summary>
		public static bool TokenFoundAt(this StringBuilder s, string token, int iAt = 0)
		{
			var tokenLength = token.Length;
			if ((s.Length - iAt) < tokenLength)
				return false;

			for (int i = 0, j = iAt, n = tokenLength; i < n; i++, j++)
			{
				if (s[j] != token[i])
					return false;
			}
			return true;
		}

		/// <summary>
		/// Returns everything from iFrom to the end. When iFrom equals Length, the result is an
		/// empty string.
		/// </summary>
		public static string Substring(this StringBuilder s, int iFrom)
		{
			return s.ToString(iFrom, (s.Length - iFrom));
		}

		/// <summary>
		/// Linear scan from startPos. Returns the first matching index, or -1 when the character is
		/// absent.
		/// </summary>
		public static int IndexOf(this StringBuilder s, char c, int startPos = 0)
		{
			var no = s.Length;
			for (int i = startPos; i < no; i++)
			{
				if (s[i] == c)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Tries every start position up to Length - tokenLength. For s = "IFCWALL" and token
		/// "WALL", maxIndexPos is 3 and the match is found at 3. A token longer than the builder
		/// makes maxIndexPos negative, so the loop never runs and the result is -1. An empty token
		/// returns 0.
		/// </summary>
		public static int IndexOf(this StringBuilder s, string token)
		{
			var tokenLength = token.Length;
			var maxIndexPos = s.Length - tokenLength;

			for (int i = 0; i <= maxIndexPos; i++)
			{
				var matches = true;
				for (int j = 0; j < tokenLength; j++)
				{
					if (s[i + j] != token[j])
					{
						matches = false;
						break;
					}
				}
				// found first index ...
				if (matches)
					return i;
			}
			return -1;
		}

		public static int IndexOf(this StringBuilder s, char c, int iSearchStart, int searchLength)
		{
			// The search window is clamped to the builder's end. With Length 10, iSearchStart 8
			// and searchLength 5, maxRange is 10, so only indices 8 and 9 are checked.
			var maxRange = Math.Min(s.Length, iSearchStart + searchLength);
			for (int i = iSearchStart; i < maxRange; i++)
			{
				if (s[i] == c)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Builds a new upper-cased copy of the slice and leaves the source builder unchanged.
		/// Char.ToUpper follows the current culture.
		/// </summary>
		public static StringBuilder ToUpper(this StringBuilder s, int iStart, int length)
		{
			var maxRange = Math.Min(s.Length, iStart + length);
			var u = new StringBuilder(maxRange - iStart);
			for (int i = iStart; i < maxRange; i++)
			{
				u.Append(Char.ToUpper(s[i]));
			}
			return u;
		}

		/// <summary>
		/// Moves iLast left past trailing whitespace but never below iFirst. If the range is all
		/// whitespace, iLast ends at iFirst - 1, which marks an empty range.
		/// </summary>
		public static void TrimEnd(this StringBuilder text, int iFirst, ref int iLast)
		{
			for (; iFirst <= iLast && Char.IsWhiteSpace(text[iLast]); iLast--)
				;
		}

		/// <summary>
		/// Moves iFirst right past leading whitespace, stopping once it passes iLast.
		/// </summary>
		public static void TrimStart(this StringBuilder text, ref int iFirst, int iLast)
		{
			for (; iFirst <= iLast && Char.IsWhiteSpace(text[iFirst]); iFirst++)
				;
		}

		/// <summary>
		/// The start is trimmed first, and TrimEnd then uses the updated first as its lower bound.
		/// For "  AB " with first 0 and last 4, first becomes 2 and last becomes 3.
		/// </summary>
		public static void Trim(this StringBuilder text, ref int first, ref int last)
		{
			TrimStart(text, ref first, last);
			TrimEnd(text, first, ref last);
		}

		/// <summary>
		/// Usefull for trimming characters with commas, telephone numbers etc.
		/// </summary>
		public static void Trim(this StringBuilder text, ref int iFirst, ref int iLast, char letter)
		{
			// Strips repeats of one character from both ends of the range. For ",,A," with iFirst
			// 0 and iLast 3, iFirst becomes 2 and iLast becomes 2.
			for (; iFirst <= iLast && text[iFirst] == letter; iFirst++)
				;
			for (; iFirst <= iLast && text[iLast] == letter; iLast--)
				;
		}
	}
}

namespace MiviVan
{
	/// <summary>
	/// Generic class that carries an enum with an index of the underlying base type.
	/// </summary>
	[ApexResource(ClassID.IfcEnum)]
	public abstract class IfcEnum : IfcDefinedType
	{
		/// <summary>
		/// Holds the enum member as an int. Serialize passes it to the archive after the base class
		/// state.
		/// </summary>
		protected int value;

		public IfcEnum()
		{
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref this.value);
		}
	}

	[ApexResource(ClassID.IfcAreaDensityMeasure)]
	public class IfcAreaDensityMeasure : IfcReal
	{
		public const string TypeName = "IFCAREADENSITYMEASURE";
	}

	[ApexResource(ClassID.IfcCardinalPointReference)]
	public class IfcCardinalPointReference : IfcInteger
	{
		public const string TypeName = "IFCCARDINALPOINTREFERENCE";
	}

	[ApexResource(ClassID.IfcDate)]
	public class IfcDate : IfcText
	{
		public const string TypeName = "IFCDATE";
	}

	[ApexResource(ClassID.IfcDateTime)]
	public class IfcDateTime : IfcText
	{
		public const string TypeName = "IFCDATETIME";
	}

	[ApexResource(ClassID.IfcDayInWeekNumber)]
	public class IfcDayInWeekNumber : IfcInteger
	{
		public const string TypeName = "IFCDAYINWEEKNUMBER";
	}

	[ApexResource(ClassID.IfcDuration)]
	public class IfcDuration : IfcText
	{
		public const string TypeName = "IFCDURATION";
	}

	[ApexResource(ClassID.IfcLanguageId)]
	public class IfcLanguageId : IfcIdentifier
	{
		public const string TypeName = "IFCLANGUAGEID";
	}

	[ApexResource(ClassID.IfcNonNegativeLengthMeasure)]
	public class IfcNonNegativeLengthMeasure : IfcLengthMeasure
	{
		public const string TypeName = "IFCNONNEGATIVELENGTHMEASURE";
	}

	[ApexResource(ClassID.IfcSoundPowerLevelMeasure)]
	public class IfcSoundPowerLevelMeasure : IfcReal
	{
		public const string TypeName = "IFCSOUNDPOWERLEVELMEASURE";
	}

	[ApexResource(ClassID.IfcSoundPressureLevelMeasure)]
	public class IfcSoundPressureLevelMeasure : IfcReal
	{
		public const string TypeName = "IFCSOUNDPRESSURELEVELMEASURE";
	}

	[ApexResource(ClassID.IfcTemperatureRateOfChangeMeasure)]
	public class IfcTemperatureRateOfChangeMeasure : IfcReal
	{
		public const string TypeName = "IFCTEMPERATURERATEOFCHANGEMEASURE";
	}

	[ApexResource(ClassID.IfcTime)]
	public class IfcTime : IfcText
	{
		public const string TypeName = "IFCTIME";
	}

	[ApexResource(ClassID.IfcURIReference)]
	public class IfcURIReference : IfcText
	{
		public const string TypeName = "IFCURIREFERENCE";
	}
}

namespace MiviVan.IFC2x3
{
	[ApexResource(ClassID.IfcValue)]
	public class IfcValue : IfcSelect
	{
		private static Type[] parentTypes = new[]
		{
		    typeof(IfcMeasureWithUnit),
		    typeof(IfcPropertySingleValue),
		};
		/// <summary>
		/// Every instance and caller gets the same static array.
		/// </summary>
		public override Type[] ParentTypes
		{
			get
			{
				return parentTypes;
			}
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
            // This override does not call the base class. When Value exists, is not an IfcReal and
            // has at least one node, this node's children are replaced by Value's first node only.
            // In all other cases Nodes is left as it is.
            if ((Value != null) && !(Value is IfcReal) && (Value.Nodes.Length > 0))
            {
                this.Nodes = new[] { Value.Nodes[0] }; // eliminate self level, and use the declaration node directly
            }
		}
	}
}

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// Reads attributes 5 to 7 after the base class. The compress flag is not used here, and the
	/// base always receives false.
	/// </summary>
	public abstract class IfcConstructionResource : IfcResource, IConstructionManagementDomain
    {
		string resourceIdentifier;
		string resourceGroup;
        sbyte? resourceConsumption;

		/// <summary>
		/// An identifier which may be used to uniquely identify instances of the resources within a project allocation process.
		/// </summary>
		[ApexResource(320)]
		public string ResourceIdentifier { get { return resourceIdentifier; } }

		/// <summary>
		/// A usage category for the resource which may be mandatory to comply with when using this resource for some contractor's organization.
		/// </summary>
		[ApexResource(321)]
		public string ResourceGroup { get { return resourceGroup; } }

		/// <summary>
		/// A consumption type for the resource.
		/// </summary>
		[ApexResource(322)]
		public IfcResourceConsumptionEnum? ResourceConsumption
		{
            get
            {
                var resourceConsumptionValue = resourceConsumption;
                // A missing consumption stays null, and a stored sbyte is cast to the matching
                // enum member.
                return (resourceConsumptionValue == null) ? null : (IfcResourceConsumptionEnum?)resourceConsumptionValue;
            }
		}

		/// <summary>
		/// Quantity of the base units per duration of the work or cost time unit. This base quantity is used in cost and resource calculations, related to the cost schedule or resource usage time schedule, and applies to the whole object, not to any of the types.
		/// </summary>
		[ApexResource(323)]
		public IfcMeasureWithUnit BaseQuantity { get { return GetOptionalChild<IfcMeasureWithUnit>(this); } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);

			resourceIdentifier = GetOptionalValue(this, 5, "");
			resourceGroup = GetOptionalValue(this, 6, "");
			resourceConsumption = GetOptionalEnum<IfcResourceConsumptionEnum>(this, 7);
        }

        public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref this.resourceIdentifier);
			ar.Serialize(ref this.resourceGroup);
			// The nullable sbyte is passed as is, so the archive handles the missing case too.
			ar.Serialize(ref this.resourceConsumption);
		}
	}

	public abstract class IfcEdgeFeature : IfcFeatureElementSubtraction, IBuildingComponentsDomain
    {
	    double? featureLength;

		/// <summary>
		/// The length of a feature.
		/// </summary>
		[ApexResource(340)]
		public double? FeatureLength { get { return featureLength; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// Attribute 8 may be absent, which leaves featureLength null. No sub-node compression
			// happens in this class.
			featureLength = GetOptionalDouble(this, 8);
		}
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// SerializeExFloat is the path used for the nullable double fields in these classes.
			ar.SerializeExFloat(ref this.featureLength);
		}
	}

	public abstract class IfcElementComponent : IfcElement, IBuildingComponentsDomain
    {
    }
}

namespace MiviVan.IFC2x3
{
	[ApexResource(ClassID.IfcDistributionControlElement)]
	public class IfcDistributionControlElement : IfcDistributionElement
    {
        public const string TypeName = "IFCDISTRIBUTIONCONTROLELEMENT";

        string controlElementId;

		/// <summary>
		/// unique ID of the control element. Where provided, this should be used in the IfcController.ControlElementID.
		/// </summary>
		[ApexResource(340)]
        public string ControlElementId { get { return controlElementId; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);

			// The control element id is optional attribute 8 and defaults to an empty string.
			controlElementId = GetOptionalValue(this, 8, "");

            if (compress)
            {
                CompressSubNodes(this);
            }
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
            ar.Serialize(ref controlElementId);
		}

        /// <summary>
        /// Adds nothing to the base rendering.
        /// </summary>
        protected override void Render(RenderContext context)
        {
			base.Render(context);
        }
    }
}

namespace MiviVan.IFC2x3
{
	[ApexResource(ClassID.IfcRelAssignsTasks)]
	public class IfcRelAssignsTasks : IfcRelAssignsToControl
	{
		public const string TypeName = "IFCRELASSIGNSTASKS";

		[ApexResource(310)]
		public override IfcObjectDefinition[] RelatedObjects
		{
			get
			{
				// The related objects are all IfcObjectDefinition children except the trailing
				// ones that belong to other attributes. If any child is an IfcScheduleTimeControl,
				// the last two are dropped; otherwise only the last one is. With 4 children
				// including a time control, the first 2 are returned. With no children, Take gets
				// a negative count and returns an empty array.
				var nl = GetChilds<IfcObjectDefinition>(this);
				var timesForTask = from t in nl.OfType<IfcScheduleTimeControl>() select t;
				if (timesForTask.Count() > 0)
				{
					return nl.Take(nl.Count() - 2).ToArray();
				}
				else
				{
					return nl.Take(nl.Count() - 1).ToArray();
				}
			}
		}
		[ApexResource(330)]
		public IfcScheduleTimeControl TimeForTask { get { return GetOptionalChild<IfcScheduleTimeControl>(this); } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);

			if (compress)
			{
                CompressSubNodes(this);
            }
		}
        /// <summary>
        /// Serializes only the base state, because this class stores its data as child nodes, not
        /// as fields.
        /// </summary>
        public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
		}
	}

	[ApexResource(ClassID.IfcRelFlowControlElements)]
	public class IfcRelFlowControlElements : IfcRelConnects
	{
		public const string TypeName = "IFCRELFLOWCONTROLELEMENTS";

		[ApexResource(310)]
		public IfcDistributionControlElement[] RelatedControlElements { get { return GetChilds<IfcDistributionControlElement>(this); } }

		[ApexResource(311)]
		public IfcDistributionFlowElement RelatingFlowElement { get { return GetChild<IfcDistributionFlowElement>(this); } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);

			if (compress)
			{
                CompressSubNodes(this);
            }
		}
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
		}
	}

	[ApexResource(ClassID.IfcRelInteractionRequirements)]
	public class IfcRelInteractionRequirements : IfcRelConnects
	{
		public const string TypeName = "IFCRELINTERACTIONREQUIREMENTS";

		int dailyInteraction;
		double? importanceRating;

        /// <summary>
        /// Average number of interations per day.
        /// </summary>
		[ApexResource(310)]
		public int DailyInteraction { get { return dailyInteraction; } }

		[ApexResource(311)]
		public double? ImportanceRating { get { return importanceRating; } }

		[ApexResource(312)]
		public IfcSpatialStructureElement LocationOfInteraction { get { return GetOptionalChild<IfcSpatialStructureElement>(this); } }

		/// <summary>
		/// The two space programs are told apart only by their position among the IfcSpaceProgram
		/// children: index 0 is the related one and index 1 the relating one.
		/// </summary>
		[ApexResource(313)]
		public IfcSpaceProgram RelatedSpaceProgram { get { return GetChild<IfcSpaceProgram>(this, 0); } }

		[ApexResource(314)]
		public IfcSpaceProgram RelatingSpaceProgram { get { return GetChild<IfcSpaceProgram>(this, 1); } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);

			// A missing daily interaction becomes 0, so a stored 0 cannot be told apart from an
			// absent value. A missing importance rating stays null.
			dailyInteraction = GetOptionalInt(this, 4, 0);
			importanceRating = GetOptionalDouble(this, 5);

            if (compress)
            {
                CompressSubNodes(this);
            }
		}
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// The int goes through plain Serialize, while the nullable double uses
			// SerializeExFloat, in the same order as the fields were read.
			ar.Serialize(ref this.dailyInteraction);
			ar.SerializeExFloat(ref this.importanceRating);
		}
	}

	[ApexResource(ClassID.IfcRelServicesBuildings)]
	public class IfcRelServicesBuildings : IfcRelConnects
	{
		public const string TypeName = "IFCRELSERVICESBUILDINGS";

		[ApexResource(310)]
		public IfcSystem RelatingSystem { get { return GetChild<IfcSystem>(this); } }
		[ApexResource(311)]
		public IfcSpatialStructureElement[] RelatedBuildings { get { return GetChilds<IfcSpatialStructureElement>(this); } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);

			if (compress)
			{
                CompressSubNodes(this);
            }
		}
		/// <summary>
		/// Only base state is serialized, because the system and the buildings are reached through
		/// child nodes.
		/// </summary>
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
		}
	}
}
