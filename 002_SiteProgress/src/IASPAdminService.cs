[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ServiceModel.ServiceContractAttribute(ConfigurationName="IASPAdminService")]
public interface IASPAdminService {
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IASPAdminService/ListUsers", ReplyAction="http://tempuri.org/IASPAdminService/ListUsersResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(ASPCloudServices.ASPFault), Action="http://tempuri.org/IASPAdminService/ListUsersASPFaultFault", Name="ASPFault", Namespace="http://schemas.datacontract.org/2004/07/ASPCloudServices")]
    ASPEntModel.Pocos.UserDTO[] ListUsers();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IASPAdminService/ListUsers", ReplyAction="http://tempuri.org/IASPAdminService/ListUsersResponse")]
    System.Threading.Tasks.Task<ASPEntModel.Pocos.UserDTO[]> ListUsersAsync();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IASPAdminService/GetUser", ReplyAction="http://tempuri.org/IASPAdminService/GetUserResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(ASPCloudServices.ASPFault), Action="http://tempuri.org/IASPAdminService/GetUserASPFaultFault", Name="ASPFault", Namespace="http://schemas.datacontract.org/2004/07/ASPCloudServices")]
    ASPEntModel.Pocos.UserDTO GetUser(int company_id, int user_id);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IASPAdminService/GetUser", ReplyAction="http://tempuri.org/IASPAdminService/GetUserResponse")]
    System.Threading.Tasks.Task<ASPEntModel.Pocos.UserDTO> GetUserAsync(int company_id, int user_id);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IASPAdminService/AddUser", ReplyAction="http://tempuri.org/IASPAdminService/AddUserResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(ASPCloudServices.ASPFault), Action="http://tempuri.org/IASPAdminService/AddUserASPFaultFault", Name="ASPFault", Namespace="http://schemas.datacontract.org/2004/07/ASPCloudServices")]
    int AddUser(ASPEntModel.Pocos.UserDTO user);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IASPAdminService/AddUser", ReplyAction="http://tempuri.org/IASPAdminService/AddUserResponse")]
    System.Threading.Tasks.Task<int> AddUserAsync(ASPEntModel.Pocos.UserDTO user);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IASPAdminService/ModifyUser", ReplyAction="http://tempuri.org/IASPAdminService/ModifyUserResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(ASPCloudServices.ASPFault), Action="http://tempuri.org/IASPAdminService/ModifyUserASPFaultFault", Name="ASPFault", Namespace="http://schemas.datacontract.org/2004/07/ASPCloudServices")]
    void ModifyUser(ASPEntModel.Pocos.UserDTO user);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IASPAdminService/ModifyUser", ReplyAction="http://tempuri.org/IASPAdminService/ModifyUserResponse")]
    System.Threading.Tasks.Task ModifyUserAsync(ASPEntModel.Pocos.UserDTO user);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IASPAdminService/DeleteUser", ReplyAction="http://tempuri.org/IASPAdminService/DeleteUserResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(ASPCloudServices.ASPFault), Action="http://tempuri.org/IASPAdminService/DeleteUserASPFaultFault", Name="ASPFault", Namespace="http://schemas.datacontract.org/2004/07/ASPCloudServices")]
    void DeleteUser(ASPEntModel.Pocos.UserDTO user);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IASPAdminService/DeleteUser", ReplyAction="http://tempuri.org/IASPAdminService/DeleteUserResponse")]
    System.Threading.Tasks.Task DeleteUserAsync(ASPEntModel.Pocos.UserDTO user);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IASPAdminService/UploadProject", ReplyAction="http://tempuri.org/IASPAdminService/UploadProjectResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(ASPCloudServices.ASPFault), Action="http://tempuri.org/IASPAdminService/UploadProjectASPFaultFault", Name="ASPFault", Namespace="http://schemas.datacontract.org/2004/07/ASPCloudServices")]
    UploadProjectResponse UploadProject(UploadProjectRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IASPAdminService/UploadProject", ReplyAction="http://tempuri.org/IASPAdminService/UploadProjectResponse")]
    System.Threading.Tasks.Task<UploadProjectResponse> UploadProjectAsync(UploadProjectRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IASPAdminService/ImportSubmittedProject", ReplyAction="http://tempuri.org/IASPAdminService/ImportSubmittedProjectResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(ASPCloudServices.ASPFault), Action="http://tempuri.org/IASPAdminService/ImportSubmittedProjectASPFaultFault", Name="ASPFault", Namespace="http://schemas.datacontract.org/2004/07/ASPCloudServices")]
    ImportSubmittedProjectResponse ImportSubmittedProject(ImportSubmittedProjectRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IASPAdminService/ImportSubmittedProject", ReplyAction="http://tempuri.org/IASPAdminService/ImportSubmittedProjectResponse")]
    System.Threading.Tasks.Task<ImportSubmittedProjectResponse> ImportSubmittedProjectAsync(ImportSubmittedProjectRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IASPAdminService/DownloadAttachment", ReplyAction="http://tempuri.org/IASPAdminService/DownloadAttachmentResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(ASPCloudServices.ASPFault), Action="http://tempuri.org/IASPAdminService/DownloadAttachmentASPFaultFault", Name="ASPFault", Namespace="http://schemas.datacontract.org/2004/07/ASPCloudServices")]
    byte[] DownloadAttachment(string FileGuid);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IASPAdminService/DownloadAttachment", ReplyAction="http://tempuri.org/IASPAdminService/DownloadAttachmentResponse")]
    System.Threading.Tasks.Task<byte[]> DownloadAttachmentAsync(string FileGuid);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IASPAdminService/OverrideProjectStatus", ReplyAction="http://tempuri.org/IASPAdminService/OverrideProjectStatusResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(ASPCloudServices.ASPFault), Action="http://tempuri.org/IASPAdminService/OverrideProjectStatusASPFaultFault", Name="ASPFault", Namespace="http://schemas.datacontract.org/2004/07/ASPCloudServices")]
    void OverrideProjectStatus(int project_id, int NewStatus);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IASPAdminService/OverrideProjectStatus", ReplyAction="http://tempuri.org/IASPAdminService/OverrideProjectStatusResponse")]
    System.Threading.Tasks.Task OverrideProjectStatusAsync(int project_id, int NewStatus);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IASPAdminService/ListProjects", ReplyAction="http://tempuri.org/IASPAdminService/ListProjectsResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(ASPCloudServices.ASPFault), Action="http://tempuri.org/IASPAdminService/ListProjectsASPFaultFault", Name="ASPFault", Namespace="http://schemas.datacontract.org/2004/07/ASPCloudServices")]
    ASPEntModel.Pocos.ProjectDTO[] ListProjects(int status);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IASPAdminService/ListProjects", ReplyAction="http://tempuri.org/IASPAdminService/ListProjectsResponse")]
    System.Threading.Tasks.Task<ASPEntModel.Pocos.ProjectDTO[]> ListProjectsAsync(int status);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IASPAdminService/RetrieveLogEntries", ReplyAction="http://tempuri.org/IASPAdminService/RetrieveLogEntriesResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(ASPCloudServices.ASPFault), Action="http://tempuri.org/IASPAdminService/RetrieveLogEntriesASPFaultFault", Name="ASPFault", Namespace="http://schemas.datacontract.org/2004/07/ASPCloudServices")]
    ASPCloudServices.ExternalLogEntry[] RetrieveLogEntries(int MinimumErrorLevel);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IASPAdminService/RetrieveLogEntries", ReplyAction="http://tempuri.org/IASPAdminService/RetrieveLogEntriesResponse")]
    System.Threading.Tasks.Task<ASPCloudServices.ExternalLogEntry[]> RetrieveLogEntriesAsync(int MinimumErrorLevel);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IASPAdminService/EchoMessage", ReplyAction="http://tempuri.org/IASPAdminService/EchoMessageResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(ASPCloudServices.ASPFault), Action="http://tempuri.org/IASPAdminService/EchoMessageASPFaultFault", Name="ASPFault", Namespace="http://schemas.datacontract.org/2004/07/ASPCloudServices")]
    string EchoMessage(string Message);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IASPAdminService/EchoMessage", ReplyAction="http://tempuri.org/IASPAdminService/EchoMessageResponse")]
    System.Threading.Tasks.Task<string> EchoMessageAsync(string Message);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IASPAdminService/ValidateUser", ReplyAction="http://tempuri.org/IASPAdminService/ValidateUserResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(ASPCloudServices.ASPFault), Action="http://tempuri.org/IASPAdminService/ValidateUserASPFaultFault", Name="ASPFault", Namespace="http://schemas.datacontract.org/2004/07/ASPCloudServices")]
    ASPEntModel.Pocos.UserDTO ValidateUser();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IASPAdminService/ValidateUser", ReplyAction="http://tempuri.org/IASPAdminService/ValidateUserResponse")]
    System.Threading.Tasks.Task<ASPEntModel.Pocos.UserDTO> ValidateUserAsync();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IASPAdminService/GetActiveProjectCount", ReplyAction="http://tempuri.org/IASPAdminService/GetActiveProjectCountResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(ASPCloudServices.ASPFault), Action="http://tempuri.org/IASPAdminService/GetActiveProjectCountASPFaultFault", Name="ASPFault", Namespace="http://schemas.datacontract.org/2004/07/ASPCloudServices")]
    int GetActiveProjectCount();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IASPAdminService/GetActiveProjectCount", ReplyAction="http://tempuri.org/IASPAdminService/GetActiveProjectCountResponse")]
    System.Threading.Tasks.Task<int> GetActiveProjectCountAsync();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IASPAdminService/GetAvailableProjectCount", ReplyAction="http://tempuri.org/IASPAdminService/GetAvailableProjectCountResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(ASPCloudServices.ASPFault), Action="http://tempuri.org/IASPAdminService/GetAvailableProjectCountASPFaultFault", Name="ASPFault", Namespace="http://schemas.datacontract.org/2004/07/ASPCloudServices")]
    int GetAvailableProjectCount();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IASPAdminService/GetAvailableProjectCount", ReplyAction="http://tempuri.org/IASPAdminService/GetAvailableProjectCountResponse")]
    System.Threading.Tasks.Task<int> GetAvailableProjectCountAsync();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IASPAdminService/CompatibleVersion", ReplyAction="http://tempuri.org/IASPAdminService/CompatibleVersionResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(ASPCloudServices.ASPFault), Action="http://tempuri.org/IASPAdminService/CompatibleVersionASPFaultFault", Name="ASPFault", Namespace="http://schemas.datacontract.org/2004/07/ASPCloudServices")]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    bool CompatibleVersion(string version);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IASPAdminService/CompatibleVersion", ReplyAction="http://tempuri.org/IASPAdminService/CompatibleVersionResponse")]
    System.Threading.Tasks.Task<bool> CompatibleVersionAsync(string version);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IASPAdminService/GetExpiryDate", ReplyAction="http://tempuri.org/IASPAdminService/GetExpiryDateResponse")]
    [System.ServiceModel.FaultContractAttribute(typeof(ASPCloudServices.ASPFault), Action="http://tempuri.org/IASPAdminService/GetExpiryDateASPFaultFault", Name="ASPFault", Namespace="http://schemas.datacontract.org/2004/07/ASPCloudServices")]
    System.Nullable<System.DateTime> GetExpiryDate();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IASPAdminService/GetExpiryDate", ReplyAction="http://tempuri.org/IASPAdminService/GetExpiryDateResponse")]
    System.Threading.Tasks.Task<System.Nullable<System.DateTime>> GetExpiryDateAsync();
}
