using System.Windows.Forms;
using System.Runtime.InteropServices;
using MiviVan.Api.Utilities;
using System;
using System.IO;
using System.Security.Permissions;
using System.Security;
using System.Runtime.Serialization;

namespace MiviVan.Api
{
	/// <summary>
	/// The query interface provides methods to query the BIM data.
	/// </summary>
	[ComVisible( true )]
	[Guid( "BA233384-C617-4F68-8526-D7E0330CA020" )]
	[ProgId( "MiviVan.API.Query" )]
	[ClassInterface( ClassInterfaceType.None )]
	public class Query : IComQuery
	{
		/// <summary>
		/// Gets or sets the security token.
		/// </summary>
		public string SecurityToken
		{
			// The token lives in OwinAuthenticationServices, so it is shared with IO and with
			// every Query object.
			get { return OwinAuthenticationServices.AccessToken; }
			set { OwinAuthenticationServices.AccessToken = value; }
		}

		/// <summary>
		/// This function always returns false.
		/// </summary>
		public static bool SecurityTokenHasExpired()
		{
			return false;
		}

		/// <summary>
		/// This function always returns false.
		/// </summary>
		public static bool SecurityTokenDueToExpire( int minutes )
		{
			return false;
		}

		/// <summary>
		/// Shows a form where the user can login.  Returns true if succesfull, false if canceled.
		/// </summary>
		public bool LoginForm()
		{
			// The dialog appears only when IsLoggedIn is false. An accepted token skips the form.
			var isLoggedIn = IsLoggedIn();

			if (!isLoggedIn)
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
            // Without a token, no request is made. Otherwise the answer comes from the server, so
            // a token it rejects gives false.
            if (OwinAuthenticationServices.AccessToken == null)
            {
                return false;
            }

            return RestServiceUtilities.GetBool("Account/IsLoggedIn");
		}

		/// <summary>
		/// Gets the logged in user.
		/// </summary>
        public string GetLoggedInUser()
		{
			return RestServiceUtilities.Get<string>("Account/UserName");
		}

		/// <summary>
		/// Gets the name of the user.
		/// </summary>
		public string GetUserName( Guid id )
		{
			// The user id is sent as a request parameter.
			return RestServiceUtilities.Get<string>("Account/GetUserName", id.ToString());

		}

		/// <summary>
		/// Gets the user access level (0 = no access, 1 = read, 2 = read/write).
		/// </summary>
		public int GetUserAccess( Guid accountID)
		{
			// The result is an access level: 0 means no access, 1 read, 2 read/write.
			return RestServiceUtilities.GetInt(Path.Combine("Account/GetUserAccess", accountID.ToString()));
		}

		/// <summary>
		/// Gets the globally defined security token.
		/// </summary>
		public string GetSecurityToken()
		{
			return this.SecurityToken;
		}

		/// <summary>
		/// Sets a security token from a previous login.  Can skip calling this function, and just call
		/// IsLoggedIn and LoginForm, which will use the global security token.
		/// </summary>
		public void SetSecurityToken( string token )
		{
			this.SecurityToken = token;
		}

		/// <summary>
		/// Gets user accounts.
		/// </summary>
		public Account[] GetUserAccounts()
		{
			var accounts = RestServiceUtilities.Get<Account[]>("Account/GetUserAccounts");
			return accounts;
		}

		/// <summary>
		/// COM-friendly wrapper: it returns 1 on success, -1 when access is denied and -2 for any
		/// other exception. accounts is null on failure.
		/// </summary>
		public int GetUserAccounts( out Account[] accounts )
		{
			try
			{
				accounts = GetUserAccounts();
			}
			catch( AccessDeniedException )
			{
				accounts = null;
				return -1;
			}
			catch
			{
				accounts = null;
				return -2;
			}

			return 1;
		}

		/// <summary>
		/// Searches for projects with a specified text in the Description field for the specified account.
		/// </summary>
		/// <param name="accountID">ID of the account.</param>
		/// <param name="searchText">Text to be searched for in the project description.</param>
		public Project[] SearchProjectsByDescription(Guid accountID, string searchText)
		{
			// Null or empty text becomes the wildcard "*", so the search is never sent empty.
			searchText = ValidateSearchString( searchText );

			// The second parameter names the field searched. This class sends Description, Name or
			// File.
			string[] parameters = { accountID.ToString(), "Description", searchText };
			return RestServiceUtilities.Get<Project[]>("Query/SearchProjects", parameters);
		}

		/// <summary>
		/// Searches for projects with a specified text in the Description field for the specified account.
		/// 
		/// Wild cards:
		/// ? Any one character
		///   a?a matches aaa, aba, aca.
		/// 
		/// * Zero or more characters
		///   a* matches a, aa, aaa, aba, abb.
		/// 
		/// #   Any numeric character
		///   a#a matches a0a to a9a.
		///
		/// And it supports SQL like queries, so you can use % (==*), and _ (=?).  See:
		///   https://msdn.microsoft.com/en-us/library/ms179859.aspx
		/// </summary>
		/// <param name="accountID">ID of the account.</param>
		/// <param name="searchText">Text to be searched for in the project description.</param>
		/// <param name="projects">Found projects.</param>
		public int SearchProjectsByDescription(string accountID, string searchText, out Project[] projects)
		{
			// Same return codes as GetUserAccounts. A malformed accountID makes the Guid
			// constructor throw FormatException, which is reported as -2.
			try
			{
				projects = this.SearchProjectsByDescription( new Guid( accountID ), searchText );
			}
			catch( AccessDeniedException )
			{
				projects = null;
				return -1;
			}
			catch
			{
				projects = null;
				return -2;
			}

			return 1;
		}

		/// <summary>
		/// Searches for projects with a specified text in the Name field for the specified account.
		/// 
		/// Wild cards:
		/// ? Any one character
		///   a?a matches aaa, aba, aca.
		/// 
		/// * Zero or more characters
		///   a* matches a, aa, aaa, aba, abb.
		/// 
		/// #   Any numeric character
		///   a#a matches a0a to a9a.
		///
		/// And it supports SQL like queries, so you can use % (==*), and _ (=?).  See:
		///   https://msdn.microsoft.com/en-us/library/ms179859.aspx
		/// </summary>
		/// <param name="accountID">ID of the account.</param>
		/// <param name="searchText">Text to be searched for in the project name.</param>
		public Project[] SearchProjectsByName(Guid accountID, string searchText)
		{
			searchText = ValidateSearchString( searchText );

			string[] parameters = { accountID.ToString(), "Name", searchText };
			return RestServiceUtilities.Get<Project[]>("Query/SearchProjects", parameters);
		}

		/// <summary>
		/// Searches for projects with a specified text in the Name field for the specified account.
		/// 
		/// Wild cards:
		/// ? Any one character
		///   a?a matches aaa, aba, aca.
		/// 
		/// * Zero or more characters
		///   a* matches a, aa, aaa, aba, abb.
		/// 
		/// #   Any numeric character
		///   a#a matches a0a to a9a.
		///
		/// And it supports SQL like queries, so you can use % (==*), and _ (=?).  See:
		///   https://msdn.microsoft.com/en-us/library/ms179859.aspx
		/// </summary>
		/// <param name="accountID">ID of the account.</param>
		/// <param name="searchText">Text to be searched for in the project name.</param>
		/// <param name="projects">Found projects.</param>
		public int SearchProjectsByName(string accountID, string searchText, out Project[] projects)
		{
			// A malformed accountID gives -2. Denied access gives -1. projects is null in both
			// cases.
			try
			{
				projects = this.SearchProjectsByName( new Guid( accountID ), searchText );
			}
			catch( AccessDeniedException )
			{
				projects = null;
				return -1;
			}
			catch
			{
				projects = null;
				return -2;
			}

			return 1;
		}

		/// <summary>
		/// Searches for projects with a specified text in the file name for the specified account.
		/// 
		/// Wild cards:
		/// ? Any one character
		///   a?a matches aaa, aba, aca.
		/// 
		/// * Zero or more characters
		///   a* matches a, aa, aaa, aba, abb.
		/// 
		/// #   Any numeric character
		///   a#a matches a0a to a9a.
		///
		/// And it supports SQL like queries, so you can use % (==*), and _ (=?).  See:
		///   https://msdn.microsoft.com/en-us/library/ms179859.aspx
		/// </summary>
		/// <param name="accountID">ID of the account.</param>
		/// <param name="searchText">Text to be searched for in the filename.</param>
		public Project[] SearchProjectsByFileName(Guid accountID, string searchText)
		{
			searchText = ValidateSearchString( searchText );

			string[] parameters = { accountID.ToString(), "File", searchText };
			return RestServiceUtilities.Get<Project[]>("Query/SearchProjects", parameters);
		}

		/// <summary>
		/// Searches for projects with a specified text in the file name for the specified account.
		/// 
		/// Wild cards:
		/// ? Any one character
		///   a?a matches aaa, aba, aca.
		/// 
		/// * Zero or more characters
		///   a* matches a, aa, aaa, aba, abb.
		/// 
		/// #   Any numeric character
		///   a#a matches a0a to a9a.
		///
		/// And it supports SQL like queries, so you can use % (==*), and _ (=?).  See:
		///   https://msdn.microsoft.com/en-us/library/ms179859.aspx
		/// </summary>
		/// <param name="accountID">ID of the account.</param>
		/// <param name="searchText">Text to be searched for in the filename.</param>
		/// <param name="projects">Found projects.</param>
		public int SearchProjectsByFileName(string accountID, string searchText, out Project[] projects)
		{
			// A malformed accountID gives -2. Denied access gives -1. projects is null in both
			// cases.
			try
			{
				projects = this.SearchProjectsByFileName( new Guid( accountID ), searchText );
			}
			catch( AccessDeniedException )
			{
				projects = null;
				return -1;
			}
			catch
			{
				projects = null;
				return -2;
			}

			return 1;
		}

        /// <summary>
        /// Gets an array of all projects that was uploaded to the root folder of the specified account.
        /// </summary>
        /// <param name="accountID">ID of the account that the projects were uploaded to.</param>
        public Project[] GetAllProjects(Guid accountID)
        {
            // Guid.Empty is sent as "[Null]" rather than as a Guid string. The other project
            // queries send the id unchanged.
            string account = (accountID == Guid.Empty ? "[Null]" : accountID.ToString());
            return RestServiceUtilities.Get<Project[]>("Query/GetAllProjects", account);
        }


		/// <summary>
		/// Gets an array of projects that was uploaded to the specified account.
		/// </summary>
		/// <param name="accountID">ID of the account that the project was uploaded to.</param>
		public Project[] GetProjects( Guid accountID )
		{
			return RestServiceUtilities.Get<Project[]>("Query/GetProjects", accountID.ToString());
		}

		/// <summary>
		/// Gets an array of projects that was uploaded to the specified account and folder.
		/// </summary>
		/// <param name="accountID">ID of the account that the project was uploaded to.</param>
		/// <param name="folderID">ID of the folder that the project was uploaded to.</param>
		public Project[] GetProjects(Guid accountID, Guid folderID )
		{
		    // The folder variant uses its own endpoint, with the account id followed by the folder
		    // id.
		    string[] parameters = { accountID.ToString(), folderID.ToString() };
			return RestServiceUtilities.Get<Project[]>("Query/GetFolderProjects", parameters);
		}

		/// <summary>
		/// Gets the projects revisions.
		/// </summary>
		public Project[] GetRevisions( Guid projectID )
		{
			return RestServiceUtilities.Get<Project[]>("Query/GetRevisions", projectID.ToString());
		}

		/// <summary>
		/// Gets the projects version.
		/// </summary>
		public int GetProjectVersion( Guid projectID )
		{
			return RestServiceUtilities.GetInt(Path.Combine("Query/GetProjectVersion", projectID.ToString()));
		}

		/// <summary>
		/// Gets an array of projects that was uploaded to the specified account.
		/// </summary>
		/// <param name="accountID">ID of the account that the project was uploaded to.</param>
		/// <param name="projects">Found projects.</param>
		public int GetProjects( string accountID, out Project[] projects )
		{
			// A malformed accountID gives -2. Denied access gives -1. projects is null on both.
			try
			{
				projects = this.GetProjects( new Guid( accountID ) );
			}
			catch( AccessDeniedException )
			{
				projects = null;
				return -1;
			}
			catch
			{
				projects = null;
				return -2;
			}

			return 1;
		}

		/// <summary>
		/// Gets a project from the specified ID.
		/// </summary>
		public System.Nullable<Project> GetProject(Guid projectID)
		{
		    return RestServiceUtilities.GetProject(Path.Combine("Query/GetProject", projectID.ToString()));
		}

		/// <summary>
		/// Gets a project from the specified ID.
		/// </summary>
		public int GetProject( string projectID, out Project project )
		{
			// project starts as a default struct, so it is assigned on every path. It stays
			// default when the result is 0 (no project), -1 or -2.
			project = new Project();

			try
			{
				Nullable<Project> value = GetProject( new Guid( projectID ) );
				if( value.HasValue )
				{
					project = value.Value;
				}
				else
				{
					return 0;
				}
			}
			catch( AccessDeniedException )
			{
				return -1;
			}
			catch
			{
				return -2;
			}

			return 1;
		}

		/// <summary>
		/// Gets a list of the groups defined in the specified project.
		/// </summary>
		/// <param name="projectID">Specifies the project which is to be returned.</param>
		public Group[] GetGroups( Guid projectID )
		{
		    return RestServiceUtilities.Get<Group[]>("Query/GetGroups", projectID.ToString());
		}


		/// <summary>
		/// Gets a list of the classifications defined in the specified project.
		/// </summary>
		/// <param name="projectID">Specifies the project which is to be returned.</param>
		public Classification[] GetClassifications( Guid projectID )
		{
			return RestServiceUtilities.Get<Classification[]>("Query/GetClassifications", projectID.ToString());
		}


		/// <summary>
		/// Gets an array of all products in the specified project.
		/// </summary>
		/// <param name="projectID">Specifies the project which is to be returned.</param>
		public int GetAllProducts( string projectID, out Product[] products )
		{
		    // Only ProjectID is set on the filter. The -1 and -2 codes come from GetProducts.
		    var filter = new ProductFilter {ProjectID = projectID};
			return this.GetProducts( filter, out products );
		}

		/// <summary>
		/// Gets all the products based on the filter.
		/// </summary>
		public Product[] GetProducts(ProductFilter filter)
		{
			// The filter is posted as the request body rather than sent as path parameters.
			return RestServiceUtilities.Post<Product[]>("Query/GetProducts", filter);
		}

        /// <summary>
        /// Returns 1 on success, -1 when access is denied and -2 for any other exception. products
        /// is null on failure.
        /// </summary>
        public int GetProducts(ProductFilter filter, out Product[] products)
        {
            try
            {
                products = this.GetProducts(filter);
            }
            catch (AccessDeniedException)
            {
                products = null;
                return -1;
            }
            catch
            {
                products = null;
                return -2;
            }

            return 1;
        }

		/// <summary>
		/// Gets an array of sub-products for the specified project and product.
		/// </summary>
		/// <param name="projectID">Specifies the project that the product belongs to.</param>
		/// <param name="productID">Specifies the product where the sub-products will be returned from.</param>
		public Product[] GetSubProducts( Guid projectID, Guid productID )
		{
		    var parameters = new [] {projectID.ToString(), productID.ToString()};
			return RestServiceUtilities.Get<Product[]>("Query/GetSubProducts", parameters);
		}

		/// <summary>
		/// Gets an array of sub-products for the specified project and product.
		/// </summary>
		/// <param name="projectID">Specifies the project which is to be returned.</param>
		public int GetSubProducts( string projectID, string productID, out Product[] products )
		{
			// Either id being malformed gives -2. Denied access gives -1. products is null in both
			// cases.
			try
			{
				products = this.GetSubProducts( new Guid( projectID ), new Guid( productID ) );
			}
			catch( AccessDeniedException )
			{
				products = null;
				return -1;
			}
			catch
			{
				products = null;
				return -2;
			}

			return 1;
		}

		/// <summary>
		/// Gets an array of products without sub-products for the specified project.
		/// This function is much faster than GetProducts.
		/// </summary>
		/// <param name="projectID">Specifies the project which is to be returned.</param>
		public ProductSummary[] GetProductSummary( Guid projectID )
		{
			return RestServiceUtilities.Get<ProductSummary[]>("Query/GetProductSummary", projectID.ToString());
		}


		/// <summary>
		/// Gets an array of products without sub-products for the specified project.
		/// This function is much faster than GetProducts.
		/// </summary>
		/// <param name="projectID">Specifies the project which is to be returned.</param>
		public int GetProductSummary( string projectID, out ProductSummary[] products )
		{
			// A malformed projectID gives -2. Denied access gives -1. products is null in both
			// cases.
			try
			{
				products = this.GetProductSummary( new Guid( projectID ) );
			}
			catch( AccessDeniedException )
			{
				products = null;
				return -1;
			}
			catch
			{
				products = null;
				return -2;
			}

			return 1;
		}


		/// <summary>
		/// Gets a list of the locations defined in the specified project.
		/// </summary>
		/// <param name="projectID">Specifies the project which is to be returned.</param>
		public Location[] GetLocations( Guid projectID )
		{
			return RestServiceUtilities.Get<Location[]>("Query/GetLocations", projectID.ToString());
		}


		/// <summary>
		/// Gets a list of the tasks defined in the specified project.
		/// </summary>
		/// <param name="projectID">Specifies the project which is to be returned.</param>
		public Task[] GetTasks( Guid projectID )
		{
			return RestServiceUtilities.Get<Task[]>("Query/GetTasks", projectID.ToString());
		}


		/// <summary>
		/// Gets the cost schedules.
		/// </summary>
		public CostSchedule[] GetCostSchedules( Guid projectID )
		{
			return RestServiceUtilities.Get<CostSchedule[]>("Query/GetCostSchedules", projectID.ToString());
		}


		/// <summary>
		/// Gets the cost items for the specified project.
		/// </summary>
		public CostItem[] GetCostItems( Guid projectID )
		{
			return RestServiceUtilities.Get<CostItem[]>("Query/GetCostItems", projectID.ToString());
		}


		/// <summary>
		/// Executes a query with mixed types in, and mixed types out.
		/// </summary>
		/// <param name="projectID">Specifies the project which is to be returned.</param>
		public IfcRootQuery[] GetIfcRootObjects( string projectID, IfcRootQuery[] query )
		{
			// projectID goes into the path as given. The query array is posted as the body.
			return RestServiceUtilities.Post<IfcRootQuery[]>("Query/GetIfcRootObjects/" + projectID, query);
		}

		/// <summary>
		/// Executes a query with mixed types in, and mixed types out.
		/// </summary>
		/// <param name="projectID">Specifies the project which is to be returned.</param>
		public int GetIfcRootObjects( [In] string projectID, [In] IfcRootQuery[] query, [Out]out IfcRootQuery[] queryResult )
		{
			// projectID is not parsed as a Guid here, so a malformed id fails only through the
			// server call. queryResult is null on -1 or -2.
			try
			{
				queryResult = this.GetIfcRootObjects( projectID, query );
			}
			catch( AccessDeniedException )
			{
				queryResult = null;
				return -1;
			}
			catch
			{
				queryResult = null;
				return -2;
			}

			return 1;
		}


		/// <summary>
		/// Gets a list of all propertysets in the specified project..
		/// </summary>
		/// <param name="projectID">Specifies the project which is to be returned.</param>
		public PropertySet[] GetPropertySets( Guid projectID )
		{
			return RestServiceUtilities.Get<PropertySet[]>("Query/GetPropertySets", projectID.ToString());
		}

		/// <summary>
		/// Gets a list of all propertysets in the specified project..
		/// </summary>
		/// <param name="projectID">Specifies the project which is to be returned.</param>
		public int GetPropertySets( [In] string projectID, [Out] out PropertySet[] sets )
		{
			// A malformed projectID gives -2. Denied access gives -1. sets is null in both cases.
			try
			{
				sets = GetPropertySets( new Guid( projectID ) );
			}
			catch( AccessDeniedException )
			{
				sets = null;
				return -1;
			}
			catch
			{
				sets = null;
				return -2;
			}

			return 1;
		}


		/// <summary>
		/// Null or empty text becomes "*". Whitespace-only text is passed through unchanged.
		/// </summary>
		private string ValidateSearchString( string searchText )
		{
			if( searchText == null || searchText.Length <= 0 )
				return "*";
			else
				return searchText;
		}
	}

	/// <summary>
	/// Serialized with an empty namespace. Order fixes the element order for ID, Name, Properties
	/// and Products.
	/// </summary>
	[ComVisible( true )]
	[Guid( "E693C989-8569-4DF7-ADF2-702B50214561" )]
	[DataContract( Name = "PropertySet", Namespace = "" )]
	[Serializable]
	public struct PropertySet
	{
		[MarshalAs( UnmanagedType.BStr )]
		[DataMember( Name = "ID", Order = 1 )]
		public string ID;

		[MarshalAs( UnmanagedType.BStr )]
		[DataMember( Name = "Name", Order = 2 )]
		public string Name;

		[MarshalAs( UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_RECORD )]
		[DataMember( Name = "Properties", Order = 3 )]
		public PropertyValue[] Properties;

		[MarshalAs( UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR )]
		[DataMember( Name = "Products", Order = 4 )]
		public string[] Products;

		public override string ToString()
		{
			// Shows "-" when the set has no name.
			return Name ?? "-";
		}
	}

	[ComVisible( true )]
	[Guid( "389B29A6-5E67-46DD-B9D1-EFCBA6044A50" )]
	[DataContract( Name = "PropertyValue", Namespace = "" )]
	[Serializable]
	public struct PropertyValue
	{
		[MarshalAs( UnmanagedType.BStr )]
		[DataMember( Name = "Name", Order = 1 )]
		public string Name;

		[MarshalAs( UnmanagedType.BStr )]
		[DataMember( Name = "Description", Order = 2 )]
		public string Description;

		/// <summary>
		/// An object marshalled as UnmanagedType.Struct reaches COM as a VARIANT.
		/// </summary>
		[MarshalAs( UnmanagedType.Struct )]
		[DataMember( Name = "Value", Order = 3 )]
		public object Value;

		[MarshalAs( UnmanagedType.Struct )]
		[DataMember( Name = "Unit", Order = 4 )]
		public Unit Unit;

		[MarshalAs( UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_RECORD )]
		[DataMember( Name = "SubProperties", Order = 5 )]
		public PropertyValue[] SubProperties;

		public override string ToString()
		{
			// For example, a property named Height with value 3.5 prints "Height = 3.5". An
			// unnamed one prints "- = 3.5".
			return (Name ?? "-") + $" = {Value}";
		}
	}
}
