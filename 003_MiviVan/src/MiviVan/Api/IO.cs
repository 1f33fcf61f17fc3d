using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.IO;
using Newtonsoft.Json;
using System.Security.Permissions;
using System.Security;
using System.Runtime.InteropServices;
using MiviVan.Api.Utilities;
using Microsoft.Win32;

namespace MiviVan.Api
{
	#region IO

	/// <summary>
	/// The IO interface provides methods to upload or download IFC and IFCX files.
	/// </summary>
	[ComVisible( true )]
	[Guid( "6E572AAA-227D-4FA9-BDC8-07A48F1C8721" )]
	[ProgId( "MiviVan.API.IO" )]
	[ClassInterface( ClassInterfaceType.None )]
    public class IO : IComIO
    {
		/// <summary>
		/// Gets or sets the security token.
		/// </summary>
		public string SecurityToken
		{
			// The token is a static value shared with Query, so setting it here affects every IO
			// and Query object.
			get { return OwinAuthenticationServices.AccessToken; }
			set { OwinAuthenticationServices.AccessToken = value; }
		}

		/// <summary>
		/// Shows a form where the user can login.  Returns true if succesfull, false if canceled.
		/// </summary>
		public bool LoginForm()
		{
			// The form is shown only when there is no token or the server does not accept the
			// current one.
			bool isLoggedIn = IsLoggedIn();

			if( !isLoggedIn )
			{
				var loginForm = new LoginForm();

				isLoggedIn = loginForm.ShowDialog() == System.Windows.Forms.DialogResult.OK;
			}

			return isLoggedIn;
		}

		/// <summary>
		/// Checks if already logged in.
		/// </summary>
		/// <returns>
		/// True  - Already logged in.
		/// False - Not logged in.
		/// </returns>
		public bool IsLoggedIn()
		{
			Query query = new Query();
			return query.IsLoggedIn();
		}

		/// <summary>
		/// Gets the security token after logging in.
		/// </summary>
		public string GetSecurityToken()
		{
			return SecurityToken;
		}

		/// <summary>
		/// Sets a security token from a previous login.  Can skip calling this function, and just call
		/// IsLoggedIn and LoginForm, which will use the global security token.
		/// </summary>
		public void SetSecurityToken( string token )
		{
			SecurityToken = token;
		}

		/// <summary>
		/// Uploads an IFC file and waits until the service has read it. Returns 1 on success, -1
		/// when access is denied and -2 for any other failure, with its message in error.
		/// </summary>
		public int UploadIFC( string fileName, string accountID, string folderID, out string projectID, out string error, ProgressEventHandler progressCallback )
		{
			projectID = null;
			error = null;

			try
			{
				UploadFileCompletedEventArgs completed = null;
				using( var done = new System.Threading.ManualResetEvent( false ) )
				{
					UploadIfcFile( fileName, new Guid( accountID ), string.IsNullOrEmpty( folderID ) ? Guid.Empty : new Guid( folderID ),
						( sender, e ) => progressCallback?.Invoke( e.ProgressPercentage ),
						( sender, e ) => { completed = e; done.Set(); } );
					done.WaitOne();
				}

				if( ( completed.Error as WebException )?.Response is HttpWebResponse response && response.StatusCode == HttpStatusCode.Unauthorized )
					throw new AccessDeniedException();
				if( completed.Error != null )
					throw completed.Error;

				projectID = GetPostFileResult<string>( completed.Result );

				// The service reads the file in the background; its progress runs up to 100.
				int progress;
				while( ( progress = GetProgress( new Guid( projectID ) ) ) < 100 )
				{
					progressCallback?.Invoke( progress );
					System.Threading.Thread.Sleep( 200 );
				}

				error = GetError( new Guid( projectID ) );
				return string.IsNullOrEmpty( error ) ? 1 : -2;
			}
			catch( AccessDeniedException ex )
			{
				error = ex.Message;
				return -1;
			}
			catch( Exception ex )
			{
				error = ex.GetBaseException().Message;
				return -2;
			}
		}


        /// <summary>
        /// Uploads an IFC file to the specified account and folder.
        /// </summary>
        /// <param name="fileName">The path of the file being uploaded.</param>
        /// <param name="accountID">The id of the account.</param>
        /// <param name="folderID">The id of the folder, or Guid.Empty for none.</param>
        public void UploadIfcFile(string fileName, Guid accountID, Guid folderID, System.Net.UploadProgressChangedEventHandler progressCallback, System.Net.UploadFileCompletedEventHandler completedCallback )
        {
            // Only the file name is sent to the server, not the local path.
            string name = System.IO.Path.GetFileName( fileName );
	        // When no folder is given, the literal "[Null]" is sent in place of a folder id.
	        string folderIDStr = folderID == Guid.Empty ? "[Null]" : folderID.ToString();
            
            // The parameters go in this order: account id, folder id, file name.
            RestServiceUtilities.PostFile("IO/UploadIfcFile", fileName, new[] { accountID.ToString(), folderIDStr, name }, progressCallback, completedCallback);
        }

		/// <summary>
		/// Gets the result of a file upload.
		/// </summary>
		/// <param name="result">The data returned by the upload.</param>
		public T GetPostFileResult<T>(byte[] result) where T : class
		{
			return RestServiceUtilities.GetPostFileResult<T>( result );
		}

		/// <summary>
		/// Get the progress of a background upload process.
		/// </summary>
		/// <param name="projectID">The id of the project.</param>
		public int GetProgress(Guid projectID)
        {
            return RestServiceUtilities.GetInt(Path.Combine("IO/GetUploadProgress", projectID.ToString()));
        }

		/// <summary>
		/// Check if a background upload process resulted in an error.
		/// </summary>
		/// <param name="projectID">The id of the project.</param>
		public string GetError(Guid projectID)
        {
            return RestServiceUtilities.Get<string>(Path.Combine("IO/GetUploadError", projectID.ToString()));
        }

        /// <summary>
        /// The buffer is a fiftieth of the stream length, kept between 40960 and 512000 bytes. For
        /// example, 10,000,000 bytes gives 200,000, and 1,000,000 bytes gives 20,000, which is
        /// raised to 40,960. The stream must support Length.
        /// </summary>
        public static int GetBufferSize(Stream str)
		{

			const int min = 40960;
			const int max = 512000;

			int bufferSize = (int) ( str.Length / 50 );

			bufferSize = Math.Max( min, bufferSize );
			bufferSize = Math.Min( max, bufferSize );

			return bufferSize;
		}

		/// <summary>
		/// Gathers batches until at least maxSize characters are collected or no command is left,
		/// so the total can exceed maxSize by one batch. restCmd carries a partial command between
		/// calls and is owned by the caller.
		/// </summary>
		public static string[] GetCommands( StreamReader reader, StringBuilder restCmd, int maxSize )
		{
			int size = 0;

			string[] cmds;

			List<string> allCmds = new List<string>();

			do
			{
				cmds = ReadIfcCommands( reader, restCmd );

				if( cmds  != null)
				{
					allCmds.AddRange( cmds );
					size += GetSize( cmds );
				}
			}
			while( cmds != null && size < maxSize);

			return allCmds.ToArray();
		}

		static int GetSize( string[] cmds )
		{
			int size = 0;

			foreach( var c in cmds )
			{
				size += c.Length;
			}

			return size;
		}


		/// <summary>
		/// Returns the commands up to and including the first line that ends in ';', or null when
		/// none was found. Lines are joined without a separator.
		/// </summary>
		public static string[] ReadIfcCommands(StreamReader reader, StringBuilder restCmd )
		{
			List<string> cmds = new List<string>();

			bool inString = false;

			while( reader.Peek() >= 0 )
			{
				string line = reader.ReadLine();

				// Exclude comments
				if( line.StartsWith( "/*" ) && line.EndsWith( "*/" ) )
				{
					continue;
				}

				try
				{
					foreach( var ch in line )
					{
						// A ';' inside quotes is data. Text after the first unquoted ';' on a line
						// is not kept.
						if( ch == ';' && !inString )
						{
							cmds.Add( restCmd.ToString() );
							restCmd.Clear();
							break;
						}

						restCmd.Append( ch );

						// A doubled quote '' toggles twice, so an escaped quote leaves the string
						// open.
						if( ch == '\'' )
						{
							inString = !inString;
						}
					}

					// A line ending in ';' adds an empty entry to the result and ends this batch.
					if( line.Length > 0 && line[ line.Length - 1 ] == ';' )
					{
						cmds.Add( "" );
						break;
					}
				}
				catch( Exception ex )
				{
					// The failing line is added to the message. The original exception is kept as
					// the inner one.
					throw new Exception( ex.Message + " [" + line + "]", ex );
				}
			}

			if( cmds.Count == 0 )
				return null;
			else
				return cmds.ToArray();
		}

        /// <summary>
        /// Query IO if a projects quick load file exists so that the IFC file doesn't have to be loaded.
        /// </summary>
        /// <param name="projectID">The id of the project.</param>
        /// <returns>
        /// True if a quick load exists.
        /// </returns>
        public bool HasQuickLoad( string projectID )
        {
            return RestServiceUtilities.GetBool("IO/HasQuickLoad/" + projectID);
        }


        /// <summary>
        /// Gets an ifcx file from IO into a memory stream.
        /// </summary>
        /// <param name="projectID">The id of the project.</param>
        /// <param name="streamOut">The memory stream where the data is returned.</param>
        public void GetProject( string projectID, MemoryStream streamOut )
        {
            RestServiceUtilities.GetStream("IO/GetProject/" + projectID, streamOut);
        }

        /// <summary>
        /// The requested format version is sent as an extra path segment after the project id.
        /// </summary>
        public void GetProjectStream( string projectID, int formatVersion, MemoryStream streamOut )
        {
            RestServiceUtilities.GetStream("IO/GetProjectStream/" + projectID + "/" + formatVersion.ToString(), streamOut);
        }


        /// <summary>
        /// Gets an ifc file from IO into a memory stream.
        /// </summary>
        /// <param name="projectID">The id of the project.</param>
        /// <param name="streamOut">The memory stream where the data is returned.</param>
        public void GetIfcFile( string projectID, MemoryStream streamOut )
        {
            RestServiceUtilities.GetStream("IO/GetIfcFile/" + projectID, streamOut);
        }


        /// <summary>
        /// Gets a quick load file from IO into a memory stream.
        /// </summary>
        /// <param name="projectID">The id of the project.</param>
        /// <param name="streamOut">The memory stream where the data is returned.</param>
        public void GetQuickLoad( string projectID, MemoryStream streamOut)
        {
            RestServiceUtilities.GetStream("IO/GetQuickLoad/" + projectID, streamOut);
        }


        /// <summary>
        /// Uploads a quick load file into IO.
        /// </summary>
        /// <param name="projectID">The id of the project.</param>
        /// <param name="stream">A stream to the file being uploaded.</param>
        public void UploadQuickLoad( string projectID, Stream stream )
        {
            RestServiceUtilities.PostStream("IO/UploadQuickLoad/" + projectID, stream);
        }


        /// <summary>
        /// Downloads a metadata file from IO.
        /// </summary>
        /// <param name="projectID">The id of the project.</param>
        /// <param name="streamOut">The memory stream where the data is returned.</param>
        public void GetMetaData( string projectID, MemoryStream streamOut )
        {
            RestServiceUtilities.GetStream("IO/GetMetaData/" + projectID, streamOut);
        }


        /// <summary>
        /// Uploads a metadata file into IO.
        /// </summary>
        /// <param name="projectID">The id of the project.</param>
        /// <param name="stream">A stream to the file being uploaded.</param>
        public void UploadMetaData( string projectID, Stream stream )
        {
            RestServiceUtilities.PostStream("IO/UploadMetaData/" + projectID, stream);
        }

    }
	#endregion
}
