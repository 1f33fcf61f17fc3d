namespace ASPAdminClient.ASPAdminService
{
}

namespace ASPCloudServices
{
	/// <summary>
	/// Name and Namespace must match the service's data contract, or the fault detail is not
	/// recognised.
	/// </summary>
	[System.Runtime.Serialization.DataContractAttribute(Name = "ASPFault", Namespace = "http://schemas.datacontract.org/2004/07/ASPCloudServices")]
	public class ASPFault
	{
		[System.Runtime.Serialization.DataMemberAttribute]
		public string Message;
	}
}

namespace ASPEntModel.Pocos
{
	/// <summary>
	/// The numbers must stay in line with SiteProgress.ProjectStatus, which is cast to int.
	/// </summary>
	[System.Runtime.Serialization.DataContractAttribute(Name = "ProjectStatusState", Namespace = "http://schemas.datacontract.org/2004/07/ASPEntModel.Pocos")]
	public enum ProjectStatusState
	{
		[System.Runtime.Serialization.EnumMemberAttribute] None = 0,
		[System.Runtime.Serialization.EnumMemberAttribute] NotStarted = 1,
		[System.Runtime.Serialization.EnumMemberAttribute] InProgress = 2,
		[System.Runtime.Serialization.EnumMemberAttribute] OnHold = 3,
		[System.Runtime.Serialization.EnumMemberAttribute] Completed = 4,
		[System.Runtime.Serialization.EnumMemberAttribute] Cancelled = 5,
		[System.Runtime.Serialization.EnumMemberAttribute] Closed = 6
	}
}

/// <summary>
/// The namespace must match the service contract's namespace for the body to be read.
/// </summary>
[System.Runtime.Serialization.DataContractAttribute(Namespace = "http://tempuri.org/")]
public class UploadProjectRequestBody
{
	/// <summary>
	/// With EmitDefaultValue false, a null document is left out of the message instead of being
	/// sent as nil. The Order values fix the element order.
	/// </summary>
	[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 0)]
	public System.Xml.XmlElement XMLDocFile;

	[System.Runtime.Serialization.DataMemberAttribute(Order = 1)]
	public int user_id;
}

/// <summary>
/// There are no members because the operation returns nothing.
/// </summary>
[System.Runtime.Serialization.DataContractAttribute(Namespace = "http://tempuri.org/")]
public class UploadProjectResponseBody
{
}

/// <summary>
/// With the body unwrapped, the member's Name supplies the ImportSubmittedProject element itself.
/// </summary>
[System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
public class ImportSubmittedProjectRequest
{
	[System.ServiceModel.MessageBodyMemberAttribute(Name = "ImportSubmittedProject", Namespace = "http://tempuri.org/", Order = 0)]
	public ImportSubmittedProjectRequestBody Body;
}

[System.Runtime.Serialization.DataContractAttribute(Namespace = "http://tempuri.org/")]
public class ImportSubmittedProjectRequestBody
{
	[System.Runtime.Serialization.DataMemberAttribute(Order = 0)]
	public int project_id;
}
