using System;
using System.Collections.Generic;

namespace vc.cppcli.attributes.f
{
	[System.AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = true)]
	internal class CppInlineNamespaceAttribute : System.Attribute
	{
		public CppInlineNamespaceAttribute(string value)
		{
		}
	}
}

namespace msclr.interop
{
	internal class context_node_base
	{
		public context_node_base()
		{
		}

		public static bool _Needs_Context = true;
	}

	internal unsafe class AnsiStringContextNode : context_node_base, System.IDisposable
	{
		private sbyte* _ptr;

		private void ReleaseOnDispose()
		{
			Module1.FreeNative(_ptr);
		}

		private void ReleaseOnFinalize()
		{
			Module1.FreeNative(_ptr);
		}

		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				Module1.FreeNative(_ptr);
			}
			else
			{
				ReleaseOnFinalize();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}

	internal class WideStringContextNode : context_node_base, System.IDisposable
	{
		private System.IntPtr _ip;

		public unsafe WideStringContextNode(char** _to_object, string _from_object)
		{
			System.IntPtr handle = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(_from_object);
			_ip = handle;
			*_to_object = (char*)_ip.ToPointer();
		}

		private void ReleaseOnDispose()
		{
			ReleaseOnFinalize();
		}

		private void ReleaseOnFinalize()
		{
			if (_ip != System.IntPtr.Zero)
			{
				System.Runtime.InteropServices.Marshal.FreeHGlobal(_ip);
			}
		}

		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(bool disposing)
		{
			ReleaseOnFinalize();
		}

		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}

	internal class marshal_context : System.IDisposable
	{
		internal readonly System.Collections.Generic.LinkedList<object> _clean_up_list = new System.Collections.Generic.LinkedList<object>();

		public marshal_context()
		{
		}

		private void ReleaseAll()
		{
			foreach (object item in _clean_up_list)
			{
				System.IDisposable disposable = item as System.IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				ReleaseAll();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}

		public class ContextHelperA
		{
			public ContextHelperA()
			{
			}
		}

		public class ContextHelperB
		{
			public ContextHelperB()
			{
			}
		}

		public class ContextHelperC
		{
			public ContextHelperC()
			{
			}
		}
	}
}

namespace ATL
{
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8)]
	[System.Runtime.CompilerServices.NativeCppClass]
	internal unsafe struct NativeHandle
	{
		private long _data;

		[System.Runtime.CompilerServices.SpecialName]
		public static void Delete(NativeHandle* handle)
		{
			Module1.DeleteNativeHandle(handle);
		}
	}
}

namespace SiteProgress
{
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 64)]
	[System.Runtime.CompilerServices.NativeCppClass]
	public unsafe struct ASPEvidenceItem
	{
		private long _data;

		[System.Runtime.CompilerServices.SpecialName]
		public static void Delete(ASPEvidenceItem* item)
		{
			Module1.DeleteEvidenceItem(item);
		}
	}

	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 256)]
	[System.Runtime.CompilerServices.NativeCppClass]
	public unsafe struct ASPProject
	{
		private long _data;

		[System.Runtime.CompilerServices.SpecialName]
		public static void Delete(ASPProject* project)
		{
			Module1.DeleteProject(project);
		}
	}
}

namespace msclr.interop
{
	internal class EmptyContextNode : context_node_base
	{
		public EmptyContextNode()
		{
		}

		public static new bool _Needs_Context = false;
	}
}

namespace SiteProgressB2C
{
	public class AttachmentInfoManaged
	{
		public System.Guid CompanyGuid;
		public string BlobName;
	}

	public class EvidenceItemsManaged
	{
		public System.Guid CompanyGuid;
		public System.Guid SPMProjectUID;
		public readonly List<EvidenceItemTaskManaged> Tasks = new List<EvidenceItemTaskManaged>();
	}

	public class EvidenceItemTaskManaged
	{
		public int TaskId;
		public string TaskName;
		public int TaskIndex;
		public readonly List<SiteProgressEvidenceItemStore> Items = new List<SiteProgressEvidenceItemStore>();
	}

	public class SiteProgressEvidenceItemStore
	{
		public string ItemName;
		public int SortIndex;
		public string PhotoBlobRef;
		public string PhotoApprovedBy;
		public System.ValueType PhotoApprovedDateTime;
	}

	public class EvidenceTemplateManaged
	{
		public System.Guid CompanyGuid;
		public readonly List<EvidenceTemplateEntryManaged> Entries = new List<EvidenceTemplateEntryManaged>();
	}

	public class EvidenceTemplateEntryManaged
	{
		public string TaskName;
		public readonly List<EvidenceTemplateItemManaged> Items = new List<EvidenceTemplateItemManaged>();
	}

	public class EvidenceTemplateItemManaged
	{
		public string ItemName;
		public short SortIndex;
	}

	public class LicenceDataManaged
	{
		public int SerialNumber;
		public int ActiveProjectCount;
		public int AvailableProjectCount;
		public System.DateTime ExpiryDate;
	}

	public class LogEntryManaged
	{
		public System.DateTime DateStamp;
		public string Title;
		public string Details;
	}

	public class OverrideProjectStatusCheckCurrentManaged
	{
		public System.Guid CompanyGuid;
		public int ProjectId;
		public int NewStatus;
		public int CurrentStatus;
	}

	public class OverrideProjectStatusManaged
	{
		public System.Guid CompanyGuid;
		public int ProjectId;
		public int Status;
	}

	public class ProjectManaged
	{
		public System.Guid CompanyGuid;
		public int Id;
		public string CreatedBy;
		public System.DateTime CreatedDate;
		public int CustomerSerial;
		public System.DateTime LastEdited;
		public bool LockedToUser;
		public string Name;
		public string ProjectGuid;
		public int Status;
		public System.Nullable<System.DateTime> SubmittedDate;
		public int UserID;
		public string ExportDate;
	}

	public class ReportConfigManaged
	{
		public System.Guid CompanyGuid;
		public System.Guid SPMProjectUid;
		public string Title;
		public string PlotNumber;
		public string ProjectId;
		public string ProjectAddress;
		public string CompanyName;
		public string CompanyAddress;
		public string ContactName;
		public string ContactNumber;
		public string FrontCoverImageFilename;
		public string FrontCoverImageBlobName;
	}

	public class ReportInfoManaged
	{
		public System.Guid CompanyGuid;
		public System.Guid SPMProjectUID;
		public string ParentTaskName;
		public readonly List<int> TaskUIDs = new List<int>();
	}

	public class RestoreProjectBackupManaged
	{
		public System.Guid CompanyGuid;
		public int ProjectId;
	}

	public class SiteProgressCode
	{
		public int ObjectID;
		public string Name;
	}

	public class SiteProgressEvidenceItem
	{
		public string Name;
		public int SortIndex;
		public string PhotoBlobRef;
		public SiteProgressEvidencePhotoReviewStatus PhotoReviewStatus;
		public string PhotoReviewedBy;
		public string PhotoRejectionReason;
		public Nullable<System.DateTime> PhotoReviewedDateTime;
	}

	public class SiteProgressNote
	{
		public int Order;
		public string Name;
	}

	public class SiteProgressProject
	{
		public readonly List<SiteProgressCode> Codes = new List<SiteProgressCode>();
		public readonly List<SiteProgressNote> Notes = new List<SiteProgressNote>();
		public string ProjGuid;
		public readonly List<SiteProgressTask> Tasks = new List<SiteProgressTask>();
		public readonly List<SiteProgressStatusColour> StatusColours = new List<SiteProgressStatusColour>();
		public readonly List<SiteProgressTimeUnit> TimeUnits = new List<SiteProgressTimeUnit>();
		public readonly List<UDFValue> TaskUDFs = new List<UDFValue>();
		public string SPMUniqueID;
		public string DisplayName;
		public string ProjectName;
		public string ProjectPath;
		public bool EditableDuration;
		public bool ActualDurationEditable;
		public bool ActualsEditable;
		public bool DisplayDateAndTime;
		public bool ShowForecastDates;
		public bool DisplayPreviousNotes;
		public bool ProgressMethod;
		public bool RemDuration;
		public bool AutoComplete;
		public bool ShowStatusColours;
		public System.DateTime ExportDate;
		public int ExportDuration;
		public bool UseOPC;
		public bool ProgressViaDurationRemaining;
		public bool AllowNewTasks;
		public bool EnterpriseProject;
		public string ServerName;
		public int DatasourceID;
		public int ServerProjectID;
		public int SubProjectID;
		public int FreeTextNotes;
		public bool HasTicksheet;
		public bool HasTurnaround;
	}

	public class SiteProgressStatusColour
	{
		public string Name;
		public int RGB;
	}

	public class SiteProgressTask
	{
		public readonly List<SiteProgressTaskPhoto> Photos = new List<SiteProgressTaskPhoto>();
		public readonly List<UDFValue> UDFValues = new List<UDFValue>();
		public readonly List<SiteProgressTaskNote> PreviousTaskNotes = new List<SiteProgressTaskNote>();
		public readonly List<SiteProgressTaskNote> TaskNotes = new List<SiteProgressTaskNote>();
		public readonly List<SiteProgressTaskActivity> TaskActivities = new List<SiteProgressTaskActivity>();
		public int ObjectID;
		public int BarID;
		public int ChartID;
		public int BuildStage;
		public string LastCompletedBuildStage;
		public double LatestProgress;
		public double PlannedPercent;
		public double PreviousPercent;
		public string Notes;
		public Nullable<System.DateTime> ActualStart;
		public Nullable<System.DateTime> ActualEnd;
		public System.DateTime PlannedStart;
		public System.DateTime PlannedEnd;
		public int PlannedDuration;
		public int PlannedDurationUnit;
		public int RemainingDuration;
		public int RemainingDurationUnit;
		public int PreviousRemainingDuration;
		public int ActualDuration;
		public int ActualDurationUnit;
		public int TotalDuration;
		public string ParentPath;
		public string ParentNaturalOrder;
		public string WBN;
		public string UniqueID;
		public bool Edited;
		public bool NewTask;
		public string TaskName;
		public bool TicksheetTask;
		public SiteProgressTaskDueStatus DueStatus;
		public readonly List<SiteProgressEvidenceItem> EvidenceItems = new List<SiteProgressEvidenceItem>();
		public bool Milestone;
		public int ExportOrderID;
		public bool UserDuration;
		public Nullable<System.DateTime> ForecastStart;
		public bool UseQuantities;
		public double TotalQuantity;
		public double PreviousQuantity;
		public double LatestQuantity;
		public double PlannedQuantity;
		public string QuantityUnit;
	}

	public class SiteProgressTaskActivity
	{
		public int ObjectID;
		public int Order;
		public string Name;
		public double PreviousPercent;
		public double PercentComplete;
		public double Weight;
	}

	public class SiteProgressTaskNote
	{
		public string Title;
		public string Details;
		public System.DateTime Date;
	}

	public class SiteProgressTaskPhoto
	{
		public string Title;
		public string PhotoBlobRef;
		public System.DateTime Date;
	}

	public class SiteProgressTimeUnit
	{
		public int ObjectID;
		public string Name;
		public int Seconds;
	}

	public class UDFValue
	{
		public int UDFID;
		public string Name;
		public int DataType;
		public bool Editable;
		public string Value;
	}

	///<summary>User account info</summary>
	public class UserInfoManaged
	{
		///<summary>Containing company guid</summary>
		public System.Guid CompanyGuid;
		///<summary>Unique id</summary>
		public int Id;
		///<summary>ID of the containing company</summary>
		public int CompanyId;
		///<summary>Colour to display for this user in app</summary>
		public int Colour;
		///<summary>User name</summary>
		public string Name;
		public string Password;
		///<summary>User email address</summary>
		public string Email;
		public bool IsAdmin;
		public bool IsPublisher;
	}
}

namespace ASPEntModel.Pocos
{
	[System.Runtime.Serialization.DataContractAttribute(Name = "ProjectDTO", Namespace = "http://schemas.datacontract.org/2004/07/ASPEntModel.Pocos")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute]
	public class ProjectDTO : System.Runtime.Serialization.IExtensibleDataObject
	{
		private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
		private string CreatedByField;
		private System.DateTime CreatedDateField;
		private int CustomerSerialField;
		private int IdField;
		private System.DateTime LastEditedField;
		private bool LockedToUserField;
		private string NameField;
		private bool OwnedField;
		private string ProjectGuidField;
		private ASPEntModel.Pocos.ProjectStatusState StatusField;
		private System.DateTime SubmittedDateField;
		private int UserIDField;

		public System.Runtime.Serialization.ExtensionDataObject ExtensionData
		{
			get { return extensionDataField; }
			set { extensionDataField = value; }
		}

		[System.Runtime.Serialization.DataMemberAttribute]
		public string CreatedBy
		{
			get { return CreatedByField; }
			set { CreatedByField = value; }
		}

		[System.Runtime.Serialization.DataMemberAttribute]
		public System.DateTime CreatedDate
		{
			get { return CreatedDateField; }
			set { CreatedDateField = value; }
		}

		[System.Runtime.Serialization.DataMemberAttribute]
		public int CustomerSerial
		{
			get { return CustomerSerialField; }
			set { CustomerSerialField = value; }
		}

		[System.Runtime.Serialization.DataMemberAttribute]
		public int Id
		{
			get { return IdField; }
			set { IdField = value; }
		}

		[System.Runtime.Serialization.DataMemberAttribute]
		public System.DateTime LastEdited
		{
			get { return LastEditedField; }
			set { LastEditedField = value; }
		}

		[System.Runtime.Serialization.DataMemberAttribute]
		public bool LockedToUser
		{
			get { return LockedToUserField; }
			set { LockedToUserField = value; }
		}

		[System.Runtime.Serialization.DataMemberAttribute]
		public string Name
		{
			get { return NameField; }
			set { NameField = value; }
		}

		[System.Runtime.Serialization.DataMemberAttribute]
		public bool Owned
		{
			get { return OwnedField; }
			set { OwnedField = value; }
		}

		[System.Runtime.Serialization.DataMemberAttribute]
		public string ProjectGuid
		{
			get { return ProjectGuidField; }
			set { ProjectGuidField = value; }
		}

		[System.Runtime.Serialization.DataMemberAttribute]
		public ASPEntModel.Pocos.ProjectStatusState Status
		{
			get { return StatusField; }
			set { StatusField = value; }
		}

		[System.Runtime.Serialization.DataMemberAttribute]
		public System.DateTime SubmittedDate
		{
			get { return SubmittedDateField; }
			set { SubmittedDateField = value; }
		}

		[System.Runtime.Serialization.DataMemberAttribute]
		public int UserID
		{
			get { return UserIDField; }
			set { UserIDField = value; }
		}
	}

	[System.Runtime.Serialization.DataContractAttribute(Name = "UserDTO", Namespace = "http://schemas.datacontract.org/2004/07/ASPEntModel.Pocos")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute]
	public class UserDTO : System.Runtime.Serialization.IExtensibleDataObject
	{
		private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
		private string CodeLibNameField;
		private int ColourField;
		private int CustomerSerialField;
		private string EmailField;
		private int IdField;
		private bool IsAdminField;
		private bool IsPublisherField;
		private string NameField;
		private string PasswordField;

		public System.Runtime.Serialization.ExtensionDataObject ExtensionData
		{
			get { return extensionDataField; }
			set { extensionDataField = value; }
		}

		[System.Runtime.Serialization.DataMemberAttribute]
		public string CodeLibName
		{
			get { return CodeLibNameField; }
			set { CodeLibNameField = value; }
		}

		[System.Runtime.Serialization.DataMemberAttribute]
		public int Colour
		{
			get { return ColourField; }
			set { ColourField = value; }
		}

		[System.Runtime.Serialization.DataMemberAttribute]
		public int CustomerSerial
		{
			get { return CustomerSerialField; }
			set { CustomerSerialField = value; }
		}

		[System.Runtime.Serialization.DataMemberAttribute]
		public string Email
		{
			get { return EmailField; }
			set { EmailField = value; }
		}

		[System.Runtime.Serialization.DataMemberAttribute]
		public int Id
		{
			get { return IdField; }
			set { IdField = value; }
		}

		[System.Runtime.Serialization.DataMemberAttribute]
		public bool IsAdmin
		{
			get { return IsAdminField; }
			set { IsAdminField = value; }
		}

		[System.Runtime.Serialization.DataMemberAttribute]
		public bool IsPublisher
		{
			get { return IsPublisherField; }
			set { IsPublisherField = value; }
		}

		[System.Runtime.Serialization.DataMemberAttribute]
		public string Name
		{
			get { return NameField; }
			set { NameField = value; }
		}

		[System.Runtime.Serialization.DataMemberAttribute]
		public string Password
		{
			get { return PasswordField; }
			set { PasswordField = value; }
		}
	}
}

namespace ASPCloudServices
{
	[System.Runtime.Serialization.DataContractAttribute(Name = "ExternalLogEntry", Namespace = "http://schemas.datacontract.org/2004/07/ASPCloudServices")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[System.Diagnostics.DebuggerStepThroughAttribute]
	public class ExternalLogEntry : System.Runtime.Serialization.IExtensibleDataObject
	{
		private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
		private System.DateTime DateStampField;
		private string DetailsField;
		private string TitleField;
		private System.Diagnostics.TraceEventType TypeField;

		public System.Runtime.Serialization.ExtensionDataObject ExtensionData
		{
			get { return extensionDataField; }
			set { extensionDataField = value; }
		}

		[System.Runtime.Serialization.DataMemberAttribute]
		public System.DateTime DateStamp
		{
			get { return DateStampField; }
			set { DateStampField = value; }
		}

		[System.Runtime.Serialization.DataMemberAttribute]
		public string Details
		{
			get { return DetailsField; }
			set { DetailsField = value; }
		}

		[System.Runtime.Serialization.DataMemberAttribute]
		public string Title
		{
			get { return TitleField; }
			set { TitleField = value; }
		}

		[System.Runtime.Serialization.DataMemberAttribute]
		public System.Diagnostics.TraceEventType Type
		{
			get { return TypeField; }
			set { TypeField = value; }
		}
	}
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.Diagnostics.DebuggerStepThroughAttribute]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
public class UploadProjectRequest
{
	[System.ServiceModel.MessageBodyMemberAttribute(Name = "UploadProject", Namespace = "http://tempuri.org/", Order = 0)]
	public UploadProjectRequestBody Body;

	public UploadProjectRequest(UploadProjectRequestBody Body)
	{
		this.Body = Body;
	}

	public UploadProjectRequest()
	{
	}
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.Diagnostics.DebuggerStepThroughAttribute]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
public class UploadProjectResponse
{
	[System.ServiceModel.MessageBodyMemberAttribute(Name = "UploadProjectResponse", Namespace = "http://tempuri.org/", Order = 0)]
	public UploadProjectResponseBody Body;

	public UploadProjectResponse(UploadProjectResponseBody Body)
	{
		this.Body = Body;
	}

	public UploadProjectResponse()
	{
	}
}

[System.Runtime.Serialization.DataContractAttribute(Namespace = "http://tempuri.org/")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.Diagnostics.DebuggerStepThroughAttribute]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
public class ImportSubmittedProjectResponseBody
{
	[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 0)]
	public System.Xml.XmlElement ImportSubmittedProjectResult;

	public ImportSubmittedProjectResponseBody(System.Xml.XmlElement ImportSubmittedProjectResult)
	{
		this.ImportSubmittedProjectResult = ImportSubmittedProjectResult;
	}

	public ImportSubmittedProjectResponseBody()
	{
	}
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.Diagnostics.DebuggerStepThroughAttribute]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
public class ImportSubmittedProjectResponse
{
	[System.ServiceModel.MessageBodyMemberAttribute(Name = "ImportSubmittedProjectResponse", Namespace = "http://tempuri.org/", Order = 0)]
	public ImportSubmittedProjectResponseBody Body;

	public ImportSubmittedProjectResponse(ImportSubmittedProjectResponseBody Body)
	{
		this.Body = Body;
	}

	public ImportSubmittedProjectResponse()
	{
	}
}
