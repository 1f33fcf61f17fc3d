namespace SiteProgress
{
	/// <summary>Same numbers as the service's ProjectStatusState; None lists every project.</summary>
	public enum ProjectStatus
	{
		None = 0,
		NotStarted = 1,
		InProgress = 2,
		OnHold = 3,
		Completed = 4,
		Cancelled = 5,
		Closed = 6
	}

	public enum SiteProgressVersion
	{
		Version_2_3
	}

	public enum SiteProgressConnectionState
	{
		NOT_CONNECTED_SITEPROGRESS,
		CONNECTED_SITEPROGRESS,
		INCOMPATIBLE_VERSION_SITEPROGRESS
	}

	/// <summary>Bits of the company's enabled-feature mask.</summary>
	[System.Flags]
	public enum FeatureFlags
	{
		EvidenceItems = 1,
		Reports = 2,
		Federation = 4
	}

	public enum MirilioSiteProgressHeaderAllowedUse
	{
		ALL
	}

	public enum MirilioSiteProgressDetailsStatus
	{
		Exported,
		Submitted
	}

	/// <summary>The due states that the status colours (NotDue, Due, Overdue) are shown for.</summary>
	public enum MirilioSiteProgressTaskDueStatus
	{
		NotDue,
		Due,
		Overdue
	}

	public class MirilioSiteProgressDetailsFreeTextNotes
	{
		[System.Xml.Serialization.XmlTextAttribute]
		public int Value;
	}
}

namespace SiteProgressB2C
{
	public enum SiteProgressTaskDueStatus
	{
		NotDue,
		Due,
		Overdue
	}

	public enum SiteProgressEvidencePhotoReviewStatus
	{
		NotReviewed,
		Approved,
		Rejected
	}
}
