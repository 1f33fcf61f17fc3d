using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceModel;

namespace Apex.AspIO
	{
	/// <remarks/>
	[GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[DebuggerStepThroughAttribute()]
	public partial class AspIOClient : System.ServiceModel.ClientBase<Apex.AspIO.IAspIO>, Apex.AspIO.IAspIO
		{

		///<remarks/>
		public AspIOClient()
			{
			}
		
		///<remarks/>
		public AspIOClient(string endpointConfigurationName) : 
				base(endpointConfigurationName)
			{
			}
		
		///<remarks/>
		public AspIOClient(string endpointConfigurationName, string remoteAddress) : 
				base(endpointConfigurationName, remoteAddress)
			{
			}
		
		///<remarks/>
		public AspIOClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
				base(endpointConfigurationName, remoteAddress)
			{
			}
		
		///<remarks/>
		public AspIOClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
				base(binding, remoteAddress)
			{
			}

		#region	IAspIO methods
		///<remarks/>
		public void BeginImportIfc(System.Guid accountID, System.Guid folderID, string fileName)
			{
			base.Channel.BeginImportIfc(accountID, folderID, fileName);
			}
		
		///<remarks/>
		public void ImportIfc(string[] commands)
			{
			base.Channel.ImportIfc(commands);
			}

		///<remarks/>
		public System.Guid EndImportIfc()
			{
			return base.Channel.EndImportIfc();
			}
		#endregion	IAspIO methods
		}
	}
