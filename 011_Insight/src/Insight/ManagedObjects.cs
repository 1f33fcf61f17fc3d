/*
 * Plain field holders that carry programme, check-in, version, file, hierarchy, library and
 * container data between the cloud calls and the rest of the program. Only the comparer has
 * behaviour: it orders UDE values by their order field. List fields are readonly and start out
 * empty, so callers add items instead of assigning a new list.
 */
using System;
using System.Collections.Generic;

namespace Insight
{
	public class UDFInfoManaged
	{
		public string udfName;
		public string udfValue;
	}

	/// <summary>
	/// The order field alone sets the sort position; id and name play no part in
	/// UdeValueOrderComparer.
	/// </summary>
	public class UdeValueInfoManaged
	{
		public int id;
		public string name;
		public int order;
	}

	public class RevisionClassificationInfoManaged
	{
		public bool enabled;
		public string name;
		public bool defaultValueIsInvalid;
		public int defaultValueId;
		/// <summary>
		/// Holds the choices for a classification; sort them with UdeValueOrderComparer to get them
		/// in order field order.
		/// </summary>
		public readonly List<UdeValueInfoManaged> values = new List<UdeValueInfoManaged>();
	}

	public class ProgrammeInfoManaged
	{
		public string programmeName;
		public string programmeType;
		public Guid programmeGuid;
		public Guid companyGuid;
		public int latestVersion;
		public int status;
		public Guid programmeBlobGuid;
		public bool canCheckinCheckout;
		public string sasUrl;
		public Guid baselineBlobGuid;
		public string programmeVersionDisplayName;
		public string checkedOutTo;
		public bool canSubmit;
		public bool canCollaborate;
		public string comment;
		public int errorStatus;
		public int progressStatus;
		/// <summary>
		/// Null means no date, which a default DateTime could not express.
		/// </summary>
		public DateTime? ProgressDate;
		public string checkedOutServer;
		public int serverDatasourceID;
		public bool checkedOutToCollabServer;
		public bool visionManagedBaselines;
		public int qualityCheckBehaviour;
		public int HierarchyID;
		public bool assignedToMe;

		/// <summary>
		/// The list is created with the object and cannot be replaced, so it is never null, though
		/// its contents can change.
		/// </summary>
		public readonly List<UDFInfoManaged> udfInfo = new List<UDFInfoManaged>();
	}

	public class CheckInInfoManaged
	{
		public Guid companyGuid;
		public Guid programmeGuid;
		public Guid programmeBlobGuid;
		public Guid baselineBlobGuid;
		public string name;
		public string description;
		public DateTime? progressDate;
		public string checkInAttachmentName;
		public Guid checkInAttachmentBlobRef;
		/// <summary>
		/// Both values are nullable, so a check-in can go without a quality value or a
		/// classification.
		/// </summary>
		public double? qualityValue;
		public int? classificationValue;
	}

	public class FileBlobManaged
	{
		public string name;
		public Guid fileBlobRef;
		public Guid owningProgrammeGuid;
		public Guid companyGuid;
	}

	public class ProgrammeTypeInfoManaged
	{
		public string TypeName;
		public Guid ProgrammeGuid;
	}

	public class BaselineVersionInfoManaged
	{
		public string Name;
		public string Description;
		public DateTime CreationDate;
	}

	public class ProgrammeVersionInfoManaged
	{
		public bool Baseline;
		public string DisplayName;
		public Guid BlobGuid;
		public int CreatedBy;
		public DateTime CreationDate;
		public DateTime? ProgressDate;
		/// <summary>
		/// Nullable like the check-in's classificationValue, so a version may have no
		/// classification.
		/// </summary>
		public int? ClassificationValueId;
	}

	public class ProgrammeStatusInfoManaged
	{
		public int latestVersion;
		public int status;
		public string checkedOutTo;
		public int errorStatus;
		public int progressStatus;
		public string latestRevisionName;
		public bool checkInNameAndDescriptionAreMandatory;
		public bool checkInCanIncludeAttachments;
	}

	public class IfcFileMetaManaged
	{
		public string name;
		public Guid blobGuid;
	}

	public class ProgrammeActionInfoManaged
	{
		public int ActionID;
		public string ActionName;
		// Action Setup Flags
		public bool SetVersionDescription;			// Set the Version Description
		public bool SetVersionNameOnly;			// Set the Version Description without the Formatted Comment, only applicable if SetVersionDescription is true.
		public bool SetProgressDate;				// Set the Progress Date for the Programme/Revision
		public bool SetVersionComment;				// Set the Comment for the Programme/Revision
		public bool SetCommentAttachment;			// Set the Comment Attachment
		public bool ContinueWarning;				// Warning that we we continue the Action
	}

	public class ProgrammeActionDataManaged
	{
		public Guid programmeGuid;
		public Guid companyGuid;
		public int ActionID;
		public string VersionName;
		public string VersionDescription;
		public string Comment;
		public string AttachmentName;
		public Guid AttachmentBlobRef;
		/// <summary>
		/// Null means no progress period date was given.
		/// </summary>
		public DateTime? ProgressPeriodDate;
		public bool DisplayCompletionCheckBox;		// Display the Completion Date Checkbox.
	}

	public class PreviousBaselineInfoManaged
	{
		public Guid ProgrammeGuid;
		public string ProgrammeType;
		public Guid BaselineBlobGuid;
		public string Name;
		public string Description;
		public int Version;
		public DateTime CreationDate;
	}

	public class ProgrammeCommentDataManaged
	{
		public Guid programmeGuid;
		public Guid companyGuid;
		public string Comment;
		public DateTime CommentDate;
		public string CommentAttachmentName;
		public Guid CommentAttachmentBlobRef;
		public bool DisplayCompletionCheckBox;
	}

	public class QualityCheckDataManaged
	{
		/// <summary>
		/// The metric data is kept as raw JSON text; nothing here parses or checks it.
		/// </summary>
		public string metricJSONData;
		public double passBoundary;
		public double failBoundary;
		public int qualityCheckBehaviour;
	}

	public class FileDataManaged
	{
		public string name;
		public Guid blobGuid;
		public DateTime? fileDate;
		public int fileType;
	}

	public class HierarchyItemManaged
	{
		/// <summary>
		/// These are plain integers; nothing here checks that a ParentID matches another item's ID.
		/// </summary>
		public int ParentID;
		public int ID;
		public string Name;
	}

	public class ProjectHierarchyDataManaged
	{
		public string Name;
		/// <summary>
		/// Starts empty and cannot be replaced, like the other readonly lists.
		/// </summary>
		public readonly List<HierarchyItemManaged> Items = new List<HierarchyItemManaged>();
	}

	public class GlobalLibraryDataManaged
	{
		public bool GlobalLibrariesEnabled;
		public Guid GlobalLibraryBlob;
		public DateTime LastUpdated;
		public bool GlobalCalendars;
		public bool GlobalCodeLibraries;
		public bool GlobalProgressPeriods;
		public bool GlobalQualityChecks;
		public bool GlobalPermanentResources;
		public bool GlobalConsumableResources;
	}

	public class ContainerInfoManaged
	{
		public string PartitionKey;
		public string RowKey;
		public Guid ProgrammeGuid;
		/// <summary>
		/// Unlike the other dates here, this is a DateTimeOffset and keeps its UTC offset.
		/// </summary>
		public DateTimeOffset? Timestamp;
		public int Status;
		public string ContainerName;
		public string SubscriptionId;
		public string ErrorStatus;
		public string FQDN;
		public DateTime ContainerStart;
		public string ProgrammeName;
		public string ProgrammeType;
		public string CreatingUser;
		/// <summary>
		/// Nullable, unlike the int serverDatasourceID in ProgrammeInfoManaged.
		/// </summary>
		public int? DatasourceID;
	}

	internal class UdeValueOrderComparer : IComparer<UdeValueInfoManaged>
	{
		/// <summary>
		/// Orders by ascending order value. For orders 3 and 1, 3.CompareTo(1) is positive, so b
		/// comes first. Equal orders return 0, and a null argument throws.
		/// </summary>
		public virtual int Compare(UdeValueInfoManaged a, UdeValueInfoManaged b)
		{
			return a.order.CompareTo(b.order);
		}
	}

	internal class InsightIfcFileUploader
	{
	}
}
