using Apex;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using MiviVan.IFC2x3;

namespace MiviVan.Api
{
	public class IfcEdit
	{
		public enum Action { Delete, Insert, Update };

		[Flags]
		public enum Flags { IgnoreDeleteNotFound = 1, IgnoreUpdateNotFound = 2, InsertUpdateNotFound = 4, MyDataOnly = 8 }

		/// <summary>
		/// These numbers are returned to callers as IfcError.Code, so existing values keep their
		/// meaning.
		/// </summary>
		public enum ErrorCode
		{
			EntityNotFound = 1,
            EntityNotHandled = 2,
			DeleteNotFound = 3,
			UpdateNotFound = 4,
			PropertyNotFound = 5,
			PropertyValueError = 6,
			ApplicationInfoMissing = 7,
			GuidError = 8,
			GlobalIdExists = 9,
			IfcVersionError = 10,
			TimeoutError = 11,
			EnumError = 12,
			IfcSelectInsertNotSupported = 13,
			GlobalIdNotFound = 14,
			IsCheckedOut = 15,
			ServiceError = 16,
			VersionMismatch = 17,
			OwnerAccessError = 18,
		}

		public event ProgressEventHandler ProgressUpdate;

		private List<IfcError> errors;
		private IfcFileSchema.gs schema;
		private Application application;
		private IfcFileData dataNode;
		private IfcFileRelations relationsNode;
		private IfcFileObjects objectsNode;
		private IfcFileProperties propertiesNode;
		private IfcFileShared sharedNode;
		private IfcNode ownerHistory;
		private Exception exception;
		private Dictionary<string, Type> entityTypes;
		private Dictionary<Guid, IfcNode> nodeDictionary;
		private int flags;

        public bool ConvertJSonObjects { get; set; } = true;

		public bool CheckExistingOnInsert { get; set; } = true;

		public DataRow AccountRow { get; set; }


		public DataRow UserRow { get; set; }

		public Exception Exception
		{
			get
			{
				return exception;
			}
		}

		public IfcFileSchema.gs Schema
		{
			get
			{
				return schema;
			}
		}

		public Dictionary<Guid, IfcNode> NodeDictionary
		{
			get
			{
				return nodeDictionary;
			}
		}

		public IfcEdit(IfcFileSchema.gs schema, Application application)
		{
			this.schema = schema;
			this.application = application;
			nodeDictionary = new Dictionary<Guid, IfcNode>(GuidHasher.Instance);
			errors = new List<IfcError>();
		}

		public IfcError[] EditObjects(IfcNode rootNode, IfcRootEdit[] rootEdits, int flags)
		{
			// The flags are stored on the instance so that the delete, insert and update helpers
			// read the same set for the whole batch.
			this.flags = flags;

			// clear errors
			errors.Clear();

			// convert JObject to type returned
			if (ConvertJSonObjects) { rootEdits = ConvertJObjects(rootEdits); }

			// check we have the applicatin info
			if (String.IsNullOrEmpty(application.Name) && String.IsNullOrEmpty(application.Organization))
			{
				errors.Add(new IfcError { Code = (int)ErrorCode.ApplicationInfoMissing });
				return errors.ToArray();
			}
			
			// check we've a valid schema
			if (schema == IfcFileSchema.gs.Unknown)
			{
				errors.Add(new IfcError { Code = (int)ErrorCode.IfcVersionError });
				return errors.ToArray();
			}

			// encode application strings
			application.Identifier = IfcStringConverter.Encode(application.Identifier);
			application.Name = IfcStringConverter.Encode(application.Name);
			application.Organization = IfcStringConverter.Encode(application.Organization);
			application.OrganizationIdentifier = IfcStringConverter.Encode(application.OrganizationIdentifier);
			application.Version = IfcStringConverter.Encode(application.Version);

			// find the data node
			dataNode = FindFirst<IfcFileData>(rootNode);

			// find the relations node
			relationsNode = FindFirst<IfcFileRelations>(rootNode);

			// find the properties node
			propertiesNode = FindFirst<IfcFileProperties>(rootNode);

			// find the objects node
			objectsNode = FindFirst<IfcFileObjects>(rootNode);

			// find the shared file node
			sharedNode = CreateNodeIfNotExists<IfcFileShared>(dataNode);

			// create owner history
			ownerHistory = CreateOwnerHistory();

			// get entity types
			entityTypes = GetTypes(rootEdits, schema);

			// get relevant data nodes
			var typeToNodeDictionary = GetTypeNodes(entityTypes, dataNode);

			// iterate edits
			var validEdits = rootEdits.Where(e => !errors.Select(error => error.Entity).Contains(e.Entity)).ToArray();

			int progress = 0;
			foreach (var edit in validEdits)
			{
				// get the type of entity
				var type = entityTypes[edit.Entity];

				// get the node to add the object to
				var typeNode = typeToNodeDictionary[type];

				// check if the action is delete
				if (edit.Action == (int) Action.Delete) { DeleteObject(edit, typeNode); }
				else if (edit.Action == (int) Action.Update) { UpdateObject(edit, type, typeNode); }
				else if (edit.Action == (int) Action.Insert) { InsertObject(edit, type, typeNode); }

				progress++;

				// The progress value is a percentage of the valid edits only, raised after each
				// edit. For example, 3 done out of 4 reports 75.
				ProgressUpdate?.Invoke((100f * progress) / validEdits.Length);
			}

			return errors.ToArray();
		}

		/// <summary>
		/// When deserialising the JSON, v18 named properties object[] are being initialised as JObject
		/// Convert back to IfcRootProperty...
		/// </summary>
		/// <param name="rootEdits"></param>
		/// <returns></returns>
		IfcRootEdit[] ConvertJObjects(IfcRootEdit[] rootEdits)
		{
			foreach (var rootEdit in rootEdits)
			{
				if (rootEdit.Properties == null) { continue; }

				// properties are IfcRootProperty if used
				for (int i = 0; i < rootEdit.Properties.Length; i++)
				{
					var property = rootEdit.Properties[i];

					if (property.Value != null && property.Value.OfType<Newtonsoft.Json.Linq.JObject>().Count() > 0)
					{
						property.Value = ConvertJObject(property.Value);
					}
				}
			}

			return rootEdits;
		}

		object[] ConvertJObject(object[] values)
		{
			for (int i = 0; i < values.Length; i++)
			{
				var item = values[i];


				if (item is Newtonsoft.Json.Linq.JObject)
				{
					var type = (((Newtonsoft.Json.Linq.JObject)item)["__type"]).ToString();

					// type is IfcRootProperty, convert
					if (type == "IfcRootProperty")
					{
						var property = ((Newtonsoft.Json.Linq.JObject)item).ToObject<IfcRootProperty>();

						// recursively convert child IfcRootProperty
						if (property.Value != null && property.Value.OfType<Newtonsoft.Json.Linq.JObject>().Count() > 0)
						{
							property.Value = ConvertJObject(property.Value);
						}

						values[i] = property;
					}

					// type is IfcRootEdit, convert
					else if (type == "IfcRootEdit")
					{
						var edit = ((Newtonsoft.Json.Linq.JObject)item).ToObject<IfcRootEdit>();

						if (ConvertJSonObjects)
						{
							values[i] = ConvertJObjects(new IfcRootEdit[] { edit }).First();
						}
						else
						{
							values[i] = edit;
						}
					}
				}
			}

			return values;
		}

		/// <summary>
		/// Create a new node
		/// </summary>
		/// <param name="type"></param>
		/// <param name="parentNode"></param>
		/// <param name="dataNode"></param>
		/// <returns></returns>
		public static IfcNode CreateNode(Type type, IfcNode parentNode, IfcFileData dataNode)
		{
			// Each new node takes the next number, one above the highest number used so far. For
			// example, MaxIDNumber 41 gives this node 42 and leaves MaxIDNumber at 42, which keeps
			// the numbers unique within the file.
			var node = (IfcNode)Activator.CreateInstance(type);

			node.IDNumber = ++dataNode.MaxIDNumber;
			parentNode.AddNodes(node);

			return node;
		}

		/// <summary>
		/// Create a new Owner History object for the application
		/// </summary>
		/// <returns></returns>
		IfcNode CreateOwnerHistory()
		{
			switch (schema)
			{
				case IfcFileSchema.gs.IFC2X3:
					return CreateIfc2x3OwnerHistory();
				case IfcFileSchema.gs.IFC4:
				case IfcFileSchema.gs.IFC4X1:
				case IfcFileSchema.gs.IFC4X2:
				case IfcFileSchema.gs.IFC4x3_RC1:
				case IfcFileSchema.gs.IFC4x3_RC2:
				case IfcFileSchema.gs.IFC4x3_RC2Update:
				case IfcFileSchema.gs.IFC4x3_RC3:
				case IfcFileSchema.gs.IFC4x3_RC4:
					return CreateIfc4OwnerHistory();

				default:
					return null;
			}
		}

		/// <summary>
		/// Create a new IFC2X3 Owner History object for the application
		/// </summary>
		/// <returns></returns>
		IfcNode CreateIfc2x3OwnerHistory()
		{
			IfcNode ownerHistory = null;

			var ownerHistoryContainer = GetTypeContainer<IfcOwnerHistory>(sharedNode);
			var personAndOrgContainer = GetTypeContainer<IfcPersonAndOrganization>(sharedNode);

			var appOrg = GetIfc2x3ApplicationOrganization(GetTypeContainer<IfcOrganization>(sharedNode));
			var app = GetIfc2x3Application(GetTypeContainer<IfcApplication>(sharedNode), appOrg);
			var person = GetIfc2x3Person(GetTypeContainer<IfcPerson>(sharedNode));
			var personOrg = GetIfc2x3PersonOrganization(GetTypeContainer<IfcOrganization>(sharedNode));
			// Person and organization are compared by reference, so an existing pair matches only
			// when both nodes come from the same containers.
			var personAndOrg = personAndOrgContainer.Nodes.OfType<IfcPersonAndOrganization>().Where(p => p.ThePerson == person && p.TheOrganization == personOrg).FirstOrDefault();

			if (personAndOrg == null)
			{
				personAndOrg = new IfcPersonAndOrganization { IDNumber = ++dataNode.MaxIDNumber };
				personAndOrg.AddNodes(new IfcReference(person), new IfcReference(personOrg));

				personAndOrgContainer.AddNodes(personAndOrg);
			}

			// An existing owner history is reused for the same user and application pair. This is
			// what lets IsMyObject recognise objects stamped in earlier batches.
			ownerHistory = ownerHistoryContainer.Nodes.OfType<IfcOwnerHistory>().Where(p => p.OwningUser == personAndOrg && p.OwningApplication == app).FirstOrDefault();

			if (ownerHistory == null)
			{
				ownerHistory = new IfcOwnerHistory
				{
					CreationDate = GetIfcTimeStamp(),
				};
				ownerHistory.IDNumber = ++dataNode.MaxIDNumber;

				ownerHistory.AddNodes(new IfcReference(personAndOrg), new IfcReference(app));

				ownerHistoryContainer.AddNodes(ownerHistory);
			}

			((IfcOwnerHistory)ownerHistory).LastModifiedDate = GetIfcTimeStamp();

			return ownerHistory;
		}

		IfcApplication GetIfc2x3Application(IfcFileGroupingByClass container, IfcOrganization organization)
		{
			// The application is matched on name, identifier and version together, so a different
			// version gets its own application node.
			var app = container.Nodes.OfType<IfcApplication>().Where(a => a.ApplicationFullName == application.Name && a.ApplicationIdentifier == application.Identifier && a.Version == application.Version).FirstOrDefault();

			if (app == null)
			{
				app = new IfcApplication
				{
					ApplicationFullName = application.Name,
					ApplicationIdentifier = application.Identifier,
					Version = application.Version
				};
				app.IDNumber = ++dataNode.MaxIDNumber;

				app.AddNodes(new IfcReference(organization));

				container.AddNodes(app);
			}

			return app;
		}

		IfcOrganization GetIfc2x3ApplicationOrganization(IfcFileGroupingByClass container)
		{
			// In IFC2X3 the application organization is matched on name only; the IFC4 lookup also
			// matches the identifier.
			var organization = container.Nodes.OfType<IfcOrganization>().Where(o => o.Name == application.Organization).FirstOrDefault();

			if (organization == null)
			{
				organization = new IfcOrganization
				{
					Name = application.Organization,
					Description = application.Organization,
					Nodes = new INode[]
					{
						new IfcTelecomAddress
						{
							WWWHomePageURL = application.WWWHomePageURL
						}
					}
				};

				organization.IDNumber = ++dataNode.MaxIDNumber;
				container.AddNodes(organization);
			}

			return organization;
		}

		IfcPerson GetIfc2x3Person(IfcFileGroupingByClass container)
		{
			IfcPerson person = null;

			if (UserRow != null)
			{
				// The person is matched by the user row ID as a string.
				person = container.Nodes.OfType<IfcPerson>().Where(p => p.Id == UserRow["ID"].ToString()).FirstOrDefault();

				if (person == null)
				{
					var phoneNumbers = new List<string>();
					if (UserRow["Phone"] != DBNull.Value) { phoneNumbers.Add(UserRow["Phone"].ToString()); }
					if (UserRow["Mobile"] != DBNull.Value) { phoneNumbers.Add(UserRow["Mobile"].ToString()); }

					person = new IfcPerson
					{
						Id = UserRow["ID"].ToString(),
						GivenName = UserRow["FirstName"].ToString(),
						FamilyName = UserRow["LastName"].ToString(),
						Nodes = new INode[]
						{
							new IfcTelecomAddress
							{
								TelephoneNumbers = new string[]{UserRow["Phone"].ToString(), UserRow["Mobile"].ToString()},
								ElectronicMailAddresses = new string[]{UserRow["Email"].ToString()}
							}
						}
					};
					person.IDNumber = ++dataNode.MaxIDNumber;

					container.AddNodes(person);
				}
			}
			else
			{
				// Without a user row, a placeholder person is created here without searching the
				// container first.
				person = new IfcPerson { Id = "<Unknown>" };
				person.IDNumber = ++dataNode.MaxIDNumber;

				container.AddNodes(person);
			}

			return person;
		}

		IfcOrganization GetIfc2x3PersonOrganization(IfcFileGroupingByClass container)
		{
			IfcOrganization organization = null;

			if (AccountRow != null)
			{
				organization = container.Nodes.OfType<IfcOrganization>().Where(o => o.Id == AccountRow["ID"].ToString()).FirstOrDefault();

				if (organization == null)
				{
					string country = "";
					try
					{
						// Country is read as a culture or region number. Any conversion failure
						// leaves the country as an empty string.
						if (AccountRow["Country"] != DBNull.Value)
						{
							country = new RegionInfo((int)AccountRow["Country"]).DisplayName;
						}
					}
					catch { }

					organization = new IfcOrganization
					{
						Id = AccountRow["ID"].ToString(),
						Name = AccountRow["Name"].ToString(),
						Description = AccountRow["CompanyName"].ToString(),
						Nodes = new INode[]
						{
							new IfcPostalAddress 
							{
								AddressLines = new string[]{AccountRow["Address1"].ToString(), AccountRow["Address2"].ToString()},
								Town = AccountRow["Town"].ToString(),
								Region = AccountRow["Area"].ToString(),
								PostalCode = AccountRow["PostCode"].ToString(),
								Country = country
							},
							new IfcTelecomAddress
							{
								 TelephoneNumbers = new string[]{AccountRow["Phone"].ToString()},
								 WWWHomePageURL = AccountRow["WebSiteUrl"].ToString()
							}
						}
					};
					organization.IDNumber = ++dataNode.MaxIDNumber;

					container.AddNodes(organization);
				}
			}
			else
			{
				// Without an account row, a placeholder organization is created here without
				// searching the container first.
				organization = new IfcOrganization { Name = "<Unknown>" };
				organization.IDNumber = ++dataNode.MaxIDNumber;

				container.AddNodes(organization);
			}

			return organization;
		}

		/// <summary>
		/// Create a new IFC4 Owner History object for the application
		/// </summary>
		/// <returns></returns>
		IfcNode CreateIfc4OwnerHistory()
		{
			IfcNode ownerHistory = null;

			var ownerHistoryContainer = GetTypeContainer<MiviVan.IFC4.IfcOwnerHistory>(sharedNode);
			var personAndOrgContainer = GetTypeContainer<MiviVan.IFC4.IfcPersonAndOrganization>(sharedNode);

			var appOrg = GetIfc4ApplicationOrganization(GetTypeContainer<MiviVan.IFC4.IfcOrganization>(sharedNode));
			var app = GetIfc4Application(GetTypeContainer<MiviVan.IFC4.IfcApplication>(sharedNode), appOrg);
			var person = GetIfc4Person(GetTypeContainer<MiviVan.IFC4.IfcPerson>(sharedNode));
			var personOrg = GetIfc4PersonOrganization(GetTypeContainer<MiviVan.IFC4.IfcOrganization>(sharedNode));
			var personAndOrg = personAndOrgContainer.Nodes.OfType<MiviVan.IFC4.IfcPersonAndOrganization>().Where(p => p.ThePerson == person && p.TheOrganization == personOrg).FirstOrDefault();

			if (personAndOrg == null)
			{
				personAndOrg = new MiviVan.IFC4.IfcPersonAndOrganization { IDNumber = ++dataNode.MaxIDNumber };
				personAndOrg.AddNodes(new IfcReference(person), new IfcReference(personOrg));

				personAndOrgContainer.AddNodes(personAndOrg);
			}

			ownerHistory = ownerHistoryContainer.Nodes.OfType<MiviVan.IFC4.IfcOwnerHistory>().Where(p => p.OwningUser == personAndOrg && p.OwningApplication == app).FirstOrDefault();

			if (ownerHistory == null)
			{
				ownerHistory = new MiviVan.IFC4.IfcOwnerHistory
				{
					CreationDate = GetIfcTimeStamp(),
				};
				ownerHistory.IDNumber = ++dataNode.MaxIDNumber;

				ownerHistory.AddNodes(new IfcReference(personAndOrg), new IfcReference(app));

				ownerHistoryContainer.AddNodes(ownerHistory);
			}

			((MiviVan.IFC4.IfcOwnerHistory)ownerHistory).LastModifiedDate = GetIfcTimeStamp();

			return ownerHistory;
		}

		MiviVan.IFC4.IfcApplication GetIfc4Application(IfcFileGroupingByClass container, MiviVan.IFC4.IfcOrganization organization)
		{
			var app = container.Nodes.OfType<MiviVan.IFC4.IfcApplication>().Where(a => a.ApplicationFullName == application.Name && a.ApplicationIdentifier == application.Identifier && a.Version == application.Version).FirstOrDefault();

			if (app == null)
			{
				app = new MiviVan.IFC4.IfcApplication
				{
					ApplicationFullName = application.Name,
					ApplicationIdentifier = application.Identifier,
					Version = application.Version
				};
				app.IDNumber = ++dataNode.MaxIDNumber;

				app.AddNodes(new IfcReference(organization));

				container.AddNodes(app);
			}

			return app;
		}

		MiviVan.IFC4.IfcOrganization GetIfc4ApplicationOrganization(IfcFileGroupingByClass container)
		{
			var organization = container.Nodes.OfType<MiviVan.IFC4.IfcOrganization>().Where
			(o => 
				o.Identification == application.OrganizationIdentifier && 
				o.Name == application.Organization
			).FirstOrDefault();

			if (organization == null)
			{
				organization = new MiviVan.IFC4.IfcOrganization
				{
					Identification = application.OrganizationIdentifier,
					Name = application.Organization,
					Description = application.Organization,
					Nodes = new INode[]
					{
						new MiviVan.IFC4.IfcTelecomAddress
						{
							WWWHomePageURL = application.WWWHomePageURL
						}
					}
				};

				organization.IDNumber = ++dataNode.MaxIDNumber;
				container.AddNodes(organization);
			}

			return organization;
		}

		MiviVan.IFC4.IfcPerson GetIfc4Person(IfcFileGroupingByClass container)
		{
			MiviVan.IFC4.IfcPerson person = null;

			if (UserRow != null)
			{
				person = container.Nodes.OfType<MiviVan.IFC4.IfcPerson>().Where(p => p.Identification == UserRow["ID"].ToString()).FirstOrDefault();

				if (person == null)
				{
					var phoneNumbers = new List<string>();
					if (UserRow["Phone"] != DBNull.Value) { phoneNumbers.Add(UserRow["Phone"].ToString()); }
					if (UserRow["Mobile"] != DBNull.Value) { phoneNumbers.Add(UserRow["Mobile"].ToString()); }

					person = new MiviVan.IFC4.IfcPerson
					{
						Identification = UserRow["ID"].ToString(),
						GivenName = UserRow["FirstName"].ToString(),
						FamilyName = UserRow["LastName"].ToString(),
						Nodes = new INode[]
						{
							new MiviVan.IFC4.IfcTelecomAddress
							{
								TelephoneNumbers = new string[]{UserRow["Phone"].ToString(), UserRow["Mobile"].ToString()},
								ElectronicMailAddresses = new string[]{UserRow["Email"].ToString()}
							}
						}
					};
					person.IDNumber = ++dataNode.MaxIDNumber;

					container.AddNodes(person);
				}
			}
			else
			{
				person = new MiviVan.IFC4.IfcPerson { Identification = "<Unknown>"};
				person.IDNumber = ++dataNode.MaxIDNumber;

				container.AddNodes(person);
			}

			return person;
		}

		MiviVan.IFC4.IfcOrganization GetIfc4PersonOrganization(IfcFileGroupingByClass container)
		{
			MiviVan.IFC4.IfcOrganization organization = null;

			if (AccountRow != null)
			{
				organization = container.Nodes.OfType<MiviVan.IFC4.IfcOrganization>().Where(o => o.Identification == AccountRow["ID"].ToString()).FirstOrDefault();

				if (organization == null)
				{
					string country = "";
					try
					{
						if (AccountRow["Country"] != DBNull.Value)
						{
							country = new RegionInfo((int)AccountRow["Country"]).DisplayName;
						}
					}
					catch { }

					organization = new MiviVan.IFC4.IfcOrganization
					{
						Identification = AccountRow["ID"].ToString(),
						Name = AccountRow["Name"].ToString(),
						Description = AccountRow["CompanyName"].ToString(),
						Nodes = new INode[]
						{
							new MiviVan.IFC4.IfcPostalAddress
							{
								AddressLines = new string[]{AccountRow["Address1"].ToString(), AccountRow["Address2"].ToString()},
								Town = AccountRow["Town"].ToString(),
								Region = AccountRow["Area"].ToString(),
								PostalCode = AccountRow["PostCode"].ToString(),
								Country = country
							},
							new MiviVan.IFC4.IfcTelecomAddress
							{
								 TelephoneNumbers = new string[]{AccountRow["Phone"].ToString()},
								 WWWHomePageURL = AccountRow["WebSiteUrl"].ToString()
							}
						}
					};
					organization.IDNumber = ++dataNode.MaxIDNumber;

					container.AddNodes(organization);
				}
			}
			else
			{
				organization = new MiviVan.IFC4.IfcOrganization { Name = "<Unknown>" };
				organization.IDNumber = ++dataNode.MaxIDNumber;

				container.AddNodes(organization);
			}

			return organization;
		}

		public int GetIfcTimeStamp()
		{
			// Seconds since the Unix epoch in UTC, truncated to Int32. For example, 00:01:00 UTC
			// on the epoch day gives 60.
			return (Int32)(DateTime.Now.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds;
		}

		/// <summary>
		/// Return The child node of type T
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <returns></returns>
		public IfcFileGroupingByClass GetTypeContainer<T>(IfcNode node, bool createIfNotExist = true)
		{
			var container = node.Nodes.OfType<IfcFileGroupingByClass>().Where(n => n.ContainsType == typeof(T)).FirstOrDefault();

			if (container == null && createIfNotExist)
			{
				container = new IfcFileGroupingByClass { ContainsType = typeof(T) };
				node.AddNodes(container);
			}

			return container;
		}

		/// <summary>
		/// Depth-first search by GUID. Every IIfcGlobalID child met along the way is cached, so
		/// later lookups for those GUIDs skip the tree walk. A GUID already cached is not added
		/// twice.
		/// </summary>
		public IfcNode FindGlobalID(IfcNode node, Guid id)
		{
			// check if the object is already in the dictionary keyed on GUID
			if (nodeDictionary.ContainsKey(id)) { return nodeDictionary[id]; }

			// find the object
			else if (node.Nodes != null && node.Nodes.Length > 0)
			{
				// First, try to find the object child node
				var nodes = node.Nodes.OfType<IIfcGlobalID>().ToArray();

				// add missing nodes to the dictionary
				nodes.Where(n => !nodeDictionary.ContainsKey(n.GlobalId)).ToList().ForEach(n => nodeDictionary.Add(n.GlobalId, (IfcNode)n));

				// check if the guid is in the set of nodes
				var foundItem = nodes.FirstOrDefault(n => n.GlobalId == id) as IfcNode;

				if (foundItem == null)
				{
					// search the child nodes
					foreach (IfcNode childNode in node.Nodes.OfType<IfcNode>())
					{
						foundItem = FindGlobalID(childNode, id);
						if (foundItem != null)
						{
							return foundItem;
						}
					}
				}
				else
				{
					return foundItem;
				}
			}

			return null;
		}

		/// <summary>
		/// Get the first node of type T, searches subnodes for first match
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <returns></returns>
		public static T FindFirst<T>(IfcNode node) where T : IfcNode
		{
			// check passed node
			if (node is T) { return (T)node; }

			else if (node.Nodes != null)
			{
				var foundNode = node.Nodes.OfType<T>().FirstOrDefault();

				// search child nodes...
				if (foundNode == null)
				{
					foreach (IfcNode childNode in node.Nodes.OfType<IfcNode>())
					{
						foundNode = FindFirst<T>(childNode);
						if (foundNode != null)
						{
							return foundNode;
						}
					}
				}
				else
				{
					return foundNode;
				}
			}

			return null;
		}

		/// <summary>
		/// A valid GUID deletes that one object. A missing or unparsable GlobalId deletes every
		/// object in the type container.
		/// </summary>
		void DeleteObject(IfcRootEdit edit, IfcNode typeNode)
		{
			// Check if there is a node of the specified type
			if (typeNode.Nodes != null)
			{
				// Try to convert the new object's GlobalID to a Guid
				Guid newID = Guid.Empty;
				if (Guid.TryParse(edit.GlobalId, out newID))
				{
					// Check if an object with the same GlobalID already exists in the destination
					var updateNode = FindGlobalID(typeNode, newID);

					// If the object does not exist, exit the function
					if (updateNode != null)
					{
						// check if the object owner history was changed, check authorisation
						if ((flags & (int)Flags.MyDataOnly) > 0)
						{
							bool isMyObject = IsMyObject(updateNode);
							if (!isMyObject)
							{
								errors.Add(new IfcError
								{
									Code = (int)ErrorCode.OwnerAccessError,
									Entity = edit.Entity,
									GlobalId = edit.GlobalId
								});

								return;
							}
						}

						// Remove the object
						typeNode.RemoveNodes(updateNode);
					}

					// Check for insert or update flags
					else if ((flags & (int)Flags.IgnoreDeleteNotFound) == 0)
					{
						// Object not found
						errors.Add(new IfcError
						{
							Code = (int)ErrorCode.DeleteNotFound,
							Entity = edit.Entity,
							GlobalId = edit.GlobalId
						});
					}
				}
				// check if there is no global ID given
				else if ((flags & (int)Flags.MyDataOnly) > 0)
				{
					// keep objects owned by others, remove the rest
					var otherNodes = typeNode.Nodes.OfType<IfcNode>().Where(n => !IsMyObject(n)).Cast<INode>().ToArray();

					if (otherNodes.Length > 0)
					{
						errors.Add(new IfcError
						{
							Code = (int)ErrorCode.OwnerAccessError,
							Entity = edit.Entity,
							GlobalId = edit.GlobalId
						});
					}

					typeNode.Nodes = otherNodes;
				}
				else
				{
					// Without MyDataOnly, the whole container is emptied.
					typeNode.Nodes = new INode[] { };
				}
			}
			else
			{
				// something went wrong
				errors.Add(new IfcError
				{
					Code = (int)ErrorCode.DeleteNotFound,
					Entity = edit.Entity,
					GlobalId = edit.GlobalId
				});
			}
		}

		void InsertObject(IfcRootEdit edit, Type type, IfcNode typeNode)
		{
			// check if there is a node of the specified type
			if (typeNode.Nodes != null)
			{
				// Try to convert the new object's GlobalID to a Guid
				Guid newID = Guid.Empty;
				if (Guid.TryParse(edit.GlobalId, out newID))
				{
					// Check if an object with the same GlobalID already exists in the destination
					IfcNode findNode = null;

					// With the check off, the GUID must be new to this run's cache, because
					// Dictionary.Add throws on a key already present.
					if (CheckExistingOnInsert) { findNode = this.FindGlobalID(typeNode, newID); }

					// If the object does not exist, create it
					if (findNode == null)
					{
						// Create the object
						var newNode = (IfcNode)Activator.CreateInstance(type);

						// Set the newly created object's GlobalID to the value specified in the XML document
						((IIfcGlobalID)newNode).GlobalId = newID;

						// add the new node to the cache
						nodeDictionary.Add(newID, newNode);

						// Within the import file, each object needs a unique ID (IDNumber)
						// Find the point in the Step file where this object belongs. THen determine
						// what the next unique Step ID is and assign it to this object.
						newNode.IDNumber = ++dataNode.MaxIDNumber;

						// add an owner history object
						newNode.AddNodes(new IfcReference(ownerHistory));

						// Insert the new object
						typeNode.AddNodes(newNode);

						// update the property values (no updating as insert new)
						UpdateProperties(edit, type, newNode, false);
					}

					// GlobalID already exists within the Step file
					else
					{
						// Error - GlobalId exists
						errors.Add(new IfcError
						{
							Code = (int)ErrorCode.GlobalIdExists,
							Entity = edit.Entity,
							GlobalId = edit.GlobalId
						});
					}
				}

				// GlobalID could not be converted to a Guid. Properly formatted GUIDs are 32 characters
				else
				{
					// Error - Possibly wrong GlobalId or the object uses a different type of unique ID
					errors.Add(new IfcError
					{
						Code = (int)ErrorCode.GuidError,
						Entity = edit.Entity,
						GlobalId = edit.GlobalId
					});
				}
			}																// no node of the specified type
			else
			{
				// add an error 
				errors.Add(new IfcError
				{
					Code = (int)ErrorCode.UpdateNotFound,
					Entity = edit.Entity,
					GlobalId = edit.GlobalId
				});
			}
		}

		void UpdateObject(IfcRootEdit edit, Type type, IfcNode typeNode)
		{
			// Check if there is a node of the specified type
			if (typeNode.Nodes != null)
			{
				// Try to convert the updated object's GlobalID to a Guid
				Guid newID = Guid.Empty;
				if (Guid.TryParse(edit.GlobalId, out newID))
				{
					// Check if an object with the same GlobalID already exists in the destination
					IfcNode updateNode = FindGlobalID(typeNode, newID);

					// If the object already exists, proceed with the update
					if (updateNode != null)
					{
						// check if the object owner history was changed, check authorisation
						if ((flags & (int)Flags.MyDataOnly) > 0)
						{
							bool isMyObject = IsMyObject(updateNode);
							if (!isMyObject)
							{
								errors.Add(new IfcError
								{
									Code = (int)ErrorCode.OwnerAccessError,
									Entity = edit.Entity,
									GlobalId = edit.GlobalId
								});

								return;
							}
						}

						// Update the properties specified in the XML document
						UpdateProperties(edit, type, updateNode, true);

						ReplaceOwnerHistory(updateNode);
					}

					// The node does not exist, process according to the value of the InsertUpdateNotFound flag
					else if ((flags & (int)Flags.InsertUpdateNotFound) > 0)
					{
						// Insert the object
						InsertObject(edit, type, typeNode);
					}

					// Update failed because the object is not present in the destination and the InsertUpdateNotFound flag is not set
					else if ((flags & (int)Flags.IgnoreUpdateNotFound) == 0)
					{
						// Error - Update object not found
						errors.Add(new IfcError
						{
							Code = (int)ErrorCode.UpdateNotFound,
							Entity = edit.Entity,
							GlobalId = edit.GlobalId
						});
					}
				}

				// no global ID, update all properties passed...
				else
				{
					// With no usable GUID, the same property values are applied to every object of
					// this type. An owned-by-others object is reported and skipped, and the rest
					// are still updated.
					foreach (IfcNode updateNode in typeNode.Nodes.OfType<IfcNode>())
					{
						// check the object owner, when limited to own data
						if ((flags & (int)Flags.MyDataOnly) > 0 && !IsMyObject(updateNode))
						{
							errors.Add(new IfcError
							{
								Code = (int)ErrorCode.OwnerAccessError,
								Entity = edit.Entity,
								GlobalId = edit.GlobalId
							});

							continue;
						}

						// Update the properties specified in the XML document
						UpdateProperties(edit, type, updateNode, true);
					}
				}
			}
			else
			{
				// add an error 
				errors.Add(new IfcError
				{
					Code = (int)ErrorCode.UpdateNotFound,
					Entity = edit.Entity,
					GlobalId = edit.GlobalId
				});
			}
		}

		/// <summary>
		/// Nodes without an OwnerHistory property count as the caller's own. Otherwise ownership is
		/// reference equality with this run's owner history.
		/// </summary>
		bool IsMyObject(IfcNode node)
		{
			var ownerHistoryNode = GetPropertyNode(node, "OwnerHistory", BindingFlags.Instance | BindingFlags.Public);

			// check if not required on nodes
			if (ownerHistoryNode == null) { return true; }

			return ownerHistoryNode == ownerHistory;
		}

		IfcNode GetPropertyNode(IfcNode node, string propertyName, BindingFlags flags=BindingFlags.Instance | BindingFlags.Public)
		{
			var propInfo = node.IFCPropertyFromType(propertyName, flags);

			if (propInfo != null)
			{
				return propInfo.GetValue(node, null) as IfcNode;
			}

			return null;
		}

		/// <summary>
		/// Replace any IfcOwnerHistory references with this apps owner history
		/// </summary>
		/// <param name="updateNode"></param>
		void ReplaceOwnerHistory(IfcNode updateNode)
		{
			// Both inline owner history nodes and references to one are replaced with a reference
			// to this run's owner history.
			for (int i = 0; i < updateNode.Nodes.Length; i++)
			{
				if (updateNode.Nodes[i].GetType() == ownerHistory.GetType())
				{
					updateNode.Nodes[i] = new IfcReference(ownerHistory);
				}
				else if (updateNode.Nodes[i] is IfcReference && ((IfcReference)updateNode.Nodes[i]).Ref.GetType() == ownerHistory.GetType())
				{
					updateNode.Nodes[i] = new IfcReference(ownerHistory);
				}
			}
		}

		struct PropertyOrder
		{
			public int Order;
			public PropertyInfo PropertyInfo;
			public object[] Value;
		}

		/// <summary>
		/// Several public properties can share a name across schema variants, for example one
		/// declared on a base class and one on a derived class. Only candidates whose
		/// ApexResourceAttribute applies to the current schema are kept. Each candidate carries its
		/// attribute ID as the order.
		/// </summary>
		PropertyOrder[] GetIfcProperties(Type type, IfcRootEdit edit)
		{
			// where multiple signatures exist, order is used to discover the IFC property to present as eg IFC2X3 does not have signature IfcPropertySetDefinition.IfcRelDefines and IFC4 does

			// list for cross checking orders
			var list = new List<PropertyOrder>();

			// for each property passed, get the component
			foreach (var property in edit.Properties)
			{
				// find all properties with name
				var props = type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.Name == property.Name);
				if (props == null || props.Count() == 0)
				{
					// error - property not found
					errors.Add(new IfcError()
					{
						Code = (int)ErrorCode.PropertyNotFound,
						Entity = edit.Entity,
						Property = property.Name
					});
				}
				else
				{
					foreach(var prop in props)
					{
						var attribs = prop.GetCustomAttributes(typeof(ApexResourceAttribute), false);

						if (attribs.Length > 0)
						{
							var attrib = (ApexResourceAttribute)attribs[0];
							if (attrib.IsIFCAttribute(schema))
							{
								// The raw edit value travels with the property; it is normalised
								// later in SetPropertyValue.
								list.Add(new PropertyOrder { Order = attrib.ID, PropertyInfo = prop, Value = property.Value });
							}
							// check if there are other already found properties with the same name, if none, add error
							else if (list.Where(p => p.PropertyInfo.Name == prop.Name).Count() == 0)
							{
								// error - property not found
								errors.Add(new IfcError()
								{
									Code = (int)ErrorCode.PropertyNotFound,
									Entity = edit.Entity,
									Property = property.Name
								});
							}
						}
					}

					// remove any lower ID duplicates
					foreach(var duplicate in list.GroupBy(p => p.PropertyInfo.Name).Where(g => g.Count() > 1).Select(g => g.Key))
					{
						var removal = list.OrderBy(o => o.Order).Where(p => p.PropertyInfo.Name == duplicate).FirstOrDefault();
						list.Remove(removal);
					}
				}
			}

			// return properties orderded
			return list.OrderBy(o => o.Order).ToArray();
		}

		void UpdateProperties(IfcRootEdit edit, Type type, IfcNode node, bool update)
		{
			// iterate the properties specified on the XML document
			if (edit.Properties != null)
			{
				// Each property is applied independently, so one failure does not stop the others.
				// Only the last exception is kept.
				foreach (var property in GetIfcProperties(type, edit))
				{
					try
					{
						// Set the value of the IFC property component to the value specified in the XML document
						SetPropertyValue(node, property.PropertyInfo, property.Value, update);
					}
					catch (Exception ex)
					{
						exception = ex;

						// Error - Unable to set the value of the IFC property component
						errors.Add(new IfcError()
						{
							Code = (int)ErrorCode.PropertyValueError,
							Entity = edit.Entity,
							Property = property.PropertyInfo.Name
						});
					}
				}
			}
		}

		/// <summary>
		/// A one-element array is unwrapped to its element, so [x] becomes x. An array holding more
		/// than one IfcRootProperty becomes a typed IfcRootProperty[], and any other items are
		/// dropped. The same applies to more than one IfcRootEdit. Anything else is returned
		/// unchanged, including a mixed array with only one item of each kind.
		/// </summary>
		object ValidatePropertyValue(object propValue)
		{
			// fix array objects
			if (propValue is object[])
			{
				if (((object[])propValue).Length == 1)
				{
					propValue = ((object[])propValue).First();
				}
				else if (((object[])propValue).OfType<IfcRootProperty>().Count() > 1)
				{
					propValue = ((object[])propValue).OfType<IfcRootProperty>().ToArray();
				}
				else if (((object[])propValue).OfType<IfcRootEdit>().Count() > 1)
				{
					propValue = ((object[])propValue).OfType<IfcRootEdit>().ToArray();
				}
			}

			return propValue;
		}

		/// <summary>
		/// The branches below are tested in order, and the first match wins. GUID references come
		/// before IfcSelect, IfcSelect before plain IfcNode, and single values before arrays. A
		/// type matching several tests is handled by the earliest one.
		/// </summary>
		public void SetPropertyValue(IfcNode node, PropertyInfo propInfo, object propValue, bool update)
		{
			var currentValue = propInfo.GetValue(node, null);

			var propType = Nullable.GetUnderlyingType(propInfo.PropertyType);

			// fix array objects
			propValue = ValidatePropertyValue(propValue);

			// Reference to an Ifc Node
			if (typeof(IIfcGlobalID).IsAssignableFrom(propInfo.PropertyType))
			{
				// object not passed
				if (propValue is IfcRootProperty[])
				{
					// pass the ID's to the updates
					UpdateChildNode(node, currentValue, propInfo.PropertyType, (IfcRootProperty[])propValue, update);
				}
				else if (propValue is IfcRootProperty)
				{
					// pass the ID's to the updates
					UpdateChildNode(node, currentValue, propInfo.PropertyType, new IfcRootProperty[] { (IfcRootProperty)propValue }, update);
				}
				else
				{
					// pass the ID's to the updates
					UpdateNodeReferenceFromGuid(node, currentValue, propInfo.PropertyType, new Guid[] { Guid.Parse(propValue.ToString()) }, update);
				}
			}

			// Node concrete class implementing IfcSelect, set value...
			else if (typeof(IfcSelect).IsAssignableFrom(propInfo.PropertyType))
			{
				// property is array and object passed
				if (currentValue != null && propValue is IfcRootProperty[])
				{
					// When a select already holds a node, nested property edits are applied to the
					// node inside the select, not to the select wrapper.
					SetPropertyValue(((IfcSelect)(currentValue)).Value, propInfo, propValue, update);
				}
				else if (currentValue != null && propValue is IfcRootProperty)
				{
					SetPropertyValue(((IfcSelect)(currentValue)).Value, propInfo, new[] { (IfcRootProperty)propValue }, update);
				}

				// new object passed, insert
				else if (propValue is IfcRootEdit)
				{
					InsertSelectObject(node, propInfo.PropertyType, (IfcRootEdit)propValue, update);
				}

				// a node to set value on
				else if (propValue is IfcNode)
				{
					UpdateNodeSelectFromNode(node, (IfcSelect)currentValue, propInfo.PropertyType, (propValue as IfcNode));
				}

				// set the IFC object reference to the IFC object defined by using the combination of its type and Guid
				else
				{
					UpdateNodeSelectFromGuid(node, (IfcSelect)currentValue, propInfo.PropertyType, Guid.Parse(propValue.ToString()));
				}
			}

			// Node array containing concrete class implementing IfcSelect
			else if (typeof(IfcSelect[]).IsAssignableFrom(propInfo.PropertyType))
			{
				// new object passed, insert
				if (propValue is IfcRootEdit)
				{
					InsertSelectObject(node, propInfo.PropertyType.GetElementType(), (IfcRootEdit)propValue, update);
				}

				// a node to set value on
				else if (propValue is IfcNode)
				{
					UpdateNodeSelectFromNode(node, null, propInfo.PropertyType.GetElementType(), (propValue as IfcNode));
				}
				else if (propValue is object[])
				{
					InsertNodeSelectArrayFromGuids(node, propInfo.PropertyType.GetElementType(), (propValue as object[]));
				}

				// set the IFC object reference to the IFC object defined by using the combination of its type and Guid
				else
				{
					UpdateNodeSelectFromGuid(node, null, propInfo.PropertyType.GetElementType(), Guid.Parse(propValue.ToString()));
				}
			}

			// Node implementing IfcNode, update...
			else if (typeof(IfcNode).IsAssignableFrom(propInfo.PropertyType) && propValue is IfcRootProperty[])
			{
				UpdateChildNode(node, currentValue, propInfo.PropertyType, (IfcRootProperty[])propValue, update);
			}
			else if (typeof(IfcNode).IsAssignableFrom(propInfo.PropertyType) && propValue is IfcRootProperty)
			{
				UpdateChildNode(node, currentValue, propInfo.PropertyType, new IfcRootProperty[] { (IfcRootProperty)propValue }, update);
			}

			// Node implementing IfcNode, insert new child node...
			else if (typeof(IfcNode).IsAssignableFrom(propInfo.PropertyType) && propValue is IfcRootEdit && !update)
			{
				InsertChildNode(node, propInfo.PropertyType, (IfcRootEdit)propValue);
			}

			// Node array containing concrete class implementing IfcNode, update...
			else if (typeof(IfcNode[]).IsAssignableFrom(propInfo.PropertyType) && propValue is IfcRootProperty[])
			{
				UpdateChildNodeArray(node, currentValue, propInfo.PropertyType, (IfcRootProperty[])propValue, update);
			}
			else if (typeof(IfcNode[]).IsAssignableFrom(propInfo.PropertyType) && propValue is IfcRootProperty)
			{
				UpdateChildNodeArray(node, currentValue, propInfo.PropertyType, new IfcRootProperty[] { (IfcRootProperty)propValue }, update);
			}

			// array of IfcNode, insert new...
			else if (typeof(IfcNode[]).IsAssignableFrom(propInfo.PropertyType) && propValue is IfcRootEdit && !update)
			{
				InsertChildNode(node, propInfo.PropertyType, (IfcRootEdit)propValue);
			}

			// array of IfcNode, insert new...
			else if (typeof(IfcNode[]).IsAssignableFrom(propInfo.PropertyType) && propValue is IfcRootEdit[] && !update)
			{
				foreach (var childObject in ((IfcRootEdit[])propValue))
				{
					InsertChildNode(node, propInfo.PropertyType, childObject);
				}
			}

			// Node array containing references
			else if (typeof(IIfcGlobalID[]).IsAssignableFrom(propInfo.PropertyType))
			{
				// Get the GUIDs from the XML
				if (propValue is string[])
				{
					var ids = ((string[])propValue).Select(s => Guid.Parse(s)).ToArray();

					// Update the references for this property
					UpdateNodeReferenceFromGuid(node, currentValue, propInfo.PropertyType, ids, update);
				}

				// Get the GUIDs from the XML
				else if (propValue is object[])
				{
					var ids = ((object[])propValue).Select(s => Guid.Parse(s.ToString())).ToArray();

					// Update the references for this property
					UpdateNodeReferenceFromGuid(node, currentValue, propInfo.PropertyType, ids, update);
				}

				// try to insert...
				else if (propValue is string || propValue != null)
				{
					// Update the references for this property
					UpdateNodeReferenceFromGuid(node, currentValue, propInfo.PropertyType, new Guid[] { new Guid(propValue.ToString()) }, update);
				}
				else
				{
					// Error - Unable to set the value of the IFC property component
					errors.Add(new IfcError()
					{
						Code = (int)ErrorCode.PropertyValueError,
						Entity = propInfo.PropertyType.Name,
						Property = propInfo.Name + "=" + (propValue != null ? propValue.ToString() : null)
					});
				}
			}

			// Node array containing references
			else if (propInfo.PropertyType.IsEnum || (propType != null && propType.IsEnum))
			{
				// Update the references for this property
				try
				{
					Object theValue = null;
					if(propType != null)
					{
						theValue = Enum.Parse(propType, propValue.ToString());
					}
					else
					{
						theValue = Enum.Parse(propInfo.PropertyType, propValue.ToString());
					}
						
					propInfo.SetValue(node, theValue, null);
				}
				catch
				{
					// Error - Unable to set the value of the IFC property component
					errors.Add(new IfcError()
					{
						Code = (int)ErrorCode.EnumError,
						Entity = propInfo.PropertyType.Name,
						Property = propInfo.Name + "=" + (propValue != null ? propValue.ToString() : null)
					});
				}
			}

			// A basic .NET type
			else
			{
				// convert from decimal
				if (propInfo.PropertyType == typeof(byte) && propValue is int)
				{
					// convert from JSon int
					propValue = Convert.ToByte(propValue);
				}
				else if (propInfo.PropertyType == typeof(float) && propValue is decimal)
				{
					// convert from JSon decimal
					propValue = Convert.ToSingle(propValue);
				}
				else if (propInfo.PropertyType == typeof(float) && propValue is double)
				{
					// special case where IfcReal double passed (still needs to be a float for IfcReal.Value)
					if(node is IfcReal && propInfo.Name == "Value")
					{
						((IfcReal)node).Value = (double)propValue;
						return;
					}
					else
					{
						// convert from JSon decimal
						propValue = Convert.ToSingle(propValue);
					}
				}
				else if (propInfo.PropertyType == typeof(int) && (propValue is float || propValue is double || propValue is decimal || propValue is long))
				{
					// convert from JSon decimal
					propValue = Convert.ToInt32(propValue);
				}
				else if (propInfo.PropertyType == typeof(string))
				{
					// node IFC compliant string
					propValue = IfcStringConverter.Encode(propValue.ToString());
				}
				// set the value as a basic .NET type
				propInfo.SetValue(node, propValue, null);
			}
		}

		/// <summary>
		/// GetNodeReferencesFromGuid returns null as soon as one GUID is missing. In that case the
		/// property is left untouched, so the references are all-or-nothing.
		/// </summary>
		void UpdateNodeReferenceFromGuid(IfcNode parentNode, object value, Type propertyType, Guid[] ids, bool update)
		{
			// First, find the nodes referenced by the Guids
			var objects = GetNodeReferencesFromGuid(propertyType, ids);

			if (objects != null)
			{
				if (objects.Length > 0)
				{
					// Update the value of the property based on its new value
					// Policy here is to delete any objects from the array and append
					// to the end

					int insertIndex = -1;

					// Clear nodes referening objects in the property array
					if (update)
					{
						if (value is IIfcGlobalID) { insertIndex = ClearNodeReferences(parentNode, new IIfcGlobalID[] { (IIfcGlobalID)value }); }
						else if (value is IIfcGlobalID[]) { insertIndex = ClearNodeReferences(parentNode, (IIfcGlobalID[])value); }
					}

					// Insert new objects
					if (insertIndex < 0)
					{
						parentNode.AddNodes(objects.Select(r => new IfcReference((IfcNode)r)).ToArray());
					}
					else
					{
						parentNode.InsertNodes(insertIndex, objects.Select(r => new IfcReference((IfcNode)r)).ToArray());
					}
				}
			}
		}

		void InsertSelectObject(IfcNode parentNode, Type propertyType, IfcRootEdit selectObject, bool update)
		{
			// Create the select node
			var selectNode = (IfcSelect)Activator.CreateInstance(propertyType);
			selectNode.IDNumber = ++dataNode.MaxIDNumber;

			// Create appropriate object as determined by type attribute in the XML file
			Type type = entityTypes[selectObject.Entity];
			IfcNode childNode = (IfcNode)Activator.CreateInstance(type);
			childNode.IDNumber = ++dataNode.MaxIDNumber;

			selectNode.AddNodes(childNode);

			// edit the child node now
			UpdateProperties(selectObject, type, childNode, update);

			// add as a unit reference, if required
			if (selectNode is IIfcUnit) { AddAsUnitReference(parentNode, selectNode); }
			else { parentNode.AddNodes(selectNode); }
		}

		/// <summary>
		/// Insert a new IFC child object
		/// </summary>
		/// <param name="parentNode"></param>
		/// <param name="propertyType"></param>
		/// <param name="childObject"></param>
		void InsertChildNode(IfcNode parentNode, Type propertyType, IfcRootEdit childObject)
		{
			// Create appropriate object as determined by type attribute in the XML file
			Type type = entityTypes[childObject.Entity];
			var childNode = (IfcNode)Activator.CreateInstance(type);
			childNode.IDNumber = ++dataNode.MaxIDNumber;

			// edit the child node now
			UpdateProperties(childObject, type, childNode, false);

			// add the new node
			parentNode.AddNodes(childNode);
		}

		void InsertNodeSelectArrayFromGuids(IfcNode parentNode, Type propertyType, object[] idArray)
		{
			// iterate the Ids of existing objects
			foreach (var id in(((object[])idArray).Select(i => new Guid(i.ToString()))))
			{
				var objects = GetNodeReferencesFromGuid(propertyType, new[] { id });

				if (objects != null && objects.Length == 1)
				{
					var node = (IfcSelect)Activator.CreateInstance(propertyType);
					node.IDNumber = ++dataNode.MaxIDNumber;
					parentNode.AddNodes(node);
					node.AddNodes(new IfcReference((IfcNode)objects[0]));
				}
			}
		}

		void UpdateNodeSelectFromGuid(IfcNode parentNode, IfcSelect value, Type propertyType, Guid id)
		{
			var objects = GetNodeReferencesFromGuid(propertyType, new Guid[] { id });

			if (objects != null && objects.Length == 1)
			{
				// create / clear the current value
				if (value == null)
				{
					value = (IfcSelect)Activator.CreateInstance(propertyType);
					value.IDNumber = ++dataNode.MaxIDNumber;

					// add the new union node
					parentNode.AddNodes(value);
				}
				else
				{
					// update
					value.Nodes = new INode[] { };
				}

				value.AddNodes(new IfcReference((IfcNode)objects[0]));
			}
		}

		void UpdateNodeSelectFromNode(IfcNode parentNode, IfcSelect value, Type propertyType, IfcNode node)
		{
			// create / clear the current value
			if (value == null)
			{
				value = (IfcSelect)Activator.CreateInstance(propertyType);
				value.IDNumber = ++dataNode.MaxIDNumber;

				// add the new union node
				parentNode.AddNodes(value);
			}
			else
			{
				// update
				value.Nodes = new INode[] { };
			}

			value.AddNodes(new IfcReference(node));
		}

		/// <summary>
		/// The search root follows the property type. Relationships are searched under the
		/// relations node, property definitions under the properties node, and everything else
		/// under the objects node. If the chosen node is absent, the GUID counts as not found.
		/// </summary>
		IIfcGlobalID[] GetNodeReferencesFromGuid(Type propertyType, Guid[] ids)
		{
			var objects = new List<IIfcGlobalID>();
			foreach (var guid in ids)
			{
				IIfcGlobalID theObject = null;

				// Find the node referenced by the GUID
				// Object is a relationship
				if (typeof(IIfcRelationship).IsAssignableFrom(propertyType) && relationsNode != null)
				{
					theObject = FindGlobalID(relationsNode, guid) as IIfcGlobalID;
				}
				// Object is a property definition
				else if (typeof(IIfcPropertyDefinition).IsAssignableFrom(propertyType) && propertiesNode != null)
				{
					// find the object using GUID
					theObject = FindGlobalID(propertiesNode, guid) as IIfcGlobalID;
				}
				// Object is an object definition
				else if (objectsNode != null)
				{
					// find the object using GUID
					theObject = FindGlobalID(objectsNode, guid) as IIfcGlobalID;
				}

				// check if object found
				if (theObject != null)
				{
					objects.Add(theObject);
				}
				else
				{
					// error - reference to global ID not found
					errors.Add(new IfcError()
					{
						Code = (int)ErrorCode.GlobalIdNotFound,
						Entity = propertyType.Name,
						GlobalId = guid.ToString()
					});

					return null;
				}
			}

			return objects.ToArray();
		}

		/// <summary>
		/// Clears the node references from the passed node
		/// </summary>
		/// <param name="objects"></param>
		/// <returns></returns>
		int ClearNodeReferences(IfcNode node, IIfcGlobalID[] objects)
		{
			int lowestIndex = -1;

			if (node.Nodes != null && objects.Length != 0)
			{
				// Determine the location of each nodes referred to by the passed array
				var refs = node.Nodes.OfType<IfcReference>().ToArray().Where(r => r.Ref is IIfcGlobalID).ToArray().Where(r => objects.Cast<IfcNode>().Contains(r.Ref)).ToArray();

				// remove the referenced tags
				foreach (var r in refs)
				{
					// determine the location of the combined references stored in the node array
					if (lowestIndex < 0)
					{
						lowestIndex = Array.IndexOf(node.Nodes, r);
					}
					else
					{
						lowestIndex = Math.Min(lowestIndex, Array.IndexOf(node.Nodes, r));
					}
				}

				// Remove all nodes refering to the nodes in the array
				if (refs.Length > 0)
				{
					node.RemoveNodes(refs);
				}
			}

			return lowestIndex;
		}

		/// <summary>
		/// Update all child nodes passed as an array
		/// </summary>
		/// <param name="parentNode"></param>
		/// <param name="value"></param>
		/// <param name="propertyType"></param>
		/// <param name="properties"></param>
		void UpdateChildNodeArray(IfcNode parentNode, object value, Type propertyType, IfcRootProperty[] properties, bool update)
		{
			// List for the child nodes
			var childNodes = new List<INode>();

			// get the array of child nodes
			var existingNodes = value as IfcNode[];

			var childType = propertyType.GetElementType();

			// loop through the IFC objects in the XML document
			for (int i = 0; i < properties.Length; i++)
			{
				var theProperty = properties[i];

				// either insert a new array object or update an existing one
				if (existingNodes == null || existingNodes.Length==0)
				{
					var newItem = (IfcNode)Activator.CreateInstance(childType);
					newItem.IDNumber = ++dataNode.MaxIDNumber;
					childNodes.Add(newItem);
				}
				else
				{
					// With existing nodes, properties beyond their count are ignored. For example,
					// 2 existing nodes and 3 properties apply only the first 2.
					if(i >= existingNodes.Length)
					{
						break;
					}

					childNodes.Add(existingNodes[i]);
				}

				// try to get an IFC property
				var prop = childType.GetProperty(theProperty.Name);
				if(prop != null)
				{
					// Finally, set the property value
					SetPropertyValue((IfcNode)childNodes[i], prop, theProperty.Value, update);
				}
				else
				{
					// Error - Unable to find the child node context
					errors.Add(new IfcError()
					{
						Code = (int)ErrorCode.PropertyNotFound,
						Entity = propertyType.Name,
						Property = theProperty.Name
					});
				}
			}

			// if the child nodes are existing nodes, then remove
			if (existingNodes != null)
			{
				parentNode.RemoveNodes(existingNodes);
			}

			// add the new child nodes
			parentNode.AddNodes(childNodes.ToArray());
		}

		/// <summary>
		/// Update all child nodes as neested properties
		/// </summary>
		/// <param name="parentNode"></param>
		/// <param name="value"></param>
		/// <param name="propertyType"></param>
		/// <param name="properties"></param>
		IfcNode UpdateChildNode(IfcNode parentNode, object value, Type propertyType, IfcRootProperty[] properties, bool update)
		{
			// loop through the IFC objects in the XML document
			int i = 0;
			var childNode = value as IfcNode;
			var isNewNode = false;

			// first, check if there is an existing value, if not, create new
			if (childNode == null)
			{
				childNode = (IfcNode)Activator.CreateInstance(propertyType);
				childNode.IDNumber = ++dataNode.MaxIDNumber;
				isNewNode = true;
			}

			i = 0;
			foreach (var theProperty in properties)
			{
				// try to get the property by name 
				var prop = propertyType.GetProperty(theProperty.Name);
				if(prop != null)
				{
					// Finally, set the property value
					SetPropertyValue(childNode, prop, theProperty.Value, update);
				}
				else
				{
					// Error - Unable to find the child node context
					errors.Add(new IfcError()
					{
						Code = (int)ErrorCode.PropertyNotFound,
						Entity = propertyType.Name,
						Property = theProperty.Name
					});
				}

				i++;
			}

			// Now, if its a new node, add
			if (isNewNode)
			{
				parentNode.AddNodes(childNode);
			}

			return childNode;
		}

		void AddAsUnitReference(IfcNode parentNode, IfcSelect unitNode)
		{
			IfcNode unitContainer = null;

			switch (schema)
			{
				// IFC2X3 unit references always throw here. From SetPropertyValue this ends as a
				// PropertyValueError.
				case IfcFileSchema.gs.IFC2X3:
					unitContainer = GetTypeContainer<IfcUnitAssignment>(sharedNode);
					throw new Exception("IFC2X3 AddAsUnitReference Not Supported Yet...");

				case IfcFileSchema.gs.IFC4:
				case IfcFileSchema.gs.IFC4X1:
				case IfcFileSchema.gs.IFC4X2:
				case IfcFileSchema.gs.IFC4x3_RC1:
				case IfcFileSchema.gs.IFC4x3_RC2:
				case IfcFileSchema.gs.IFC4x3_RC2Update:
				case IfcFileSchema.gs.IFC4x3_RC3:
				case IfcFileSchema.gs.IFC4x3_RC4:

					// Get the container
					unitContainer = GetTypeContainer<MiviVan.IFC4.IfcUnitAssignment>(sharedNode);

					// Get the unit assignment
					var unitAssignment = FindFirst<MiviVan.IFC4.IfcUnitAssignment>(unitContainer);
					if (unitAssignment == null)
					{
						// create a new unit assignment
						unitAssignment = new MiviVan.IFC4.IfcUnitAssignment { IDNumber = ++dataNode.MaxIDNumber };
						unitContainer.AddNodes(unitAssignment);
					}

					// check if we've added a currency, special case as only one currency per model
					if (unitNode.Value is MiviVan.IFC4.IfcMonetaryUnit)
					{
						// get the unit from the collection of units having the same currency
						var monetaryUnit = (unitNode.Value as MiviVan.IFC4.IfcMonetaryUnit);
						var duplicateCurrenyNode = unitAssignment.Units.Where(u => u.Value is MiviVan.IFC4.IfcMonetaryUnit && ((MiviVan.IFC4.IfcMonetaryUnit)u.Value).Currency == monetaryUnit.Currency).FirstOrDefault();

						if(duplicateCurrenyNode != null)
						{
							unitNode = duplicateCurrenyNode;
						}
						else
						{
							unitAssignment.AddNodes(unitNode);
						}
					}
					else
					{
						unitAssignment.AddNodes(unitNode);
					}

					break;
			}

			// Note: Unlike the other IFC objects, IfcUnits are always referenced by the IfcUnitAssignment object. they are never directly parented. We don't want to reference the IfcUnit object here,
			// But instead "new" an IfcReference type... Everything else still gets the same
			parentNode.AddNodes(new IfcReference(unitNode));
		}

		/// <summary>
		/// Maps each entity type to the container that its top-level objects live in. Products get
		/// an extra per-class grouping, while actors, groups, controls, processes and resources sit
		/// directly in their category node. Types that do not implement IIfcGlobalID get no entry.
		/// </summary>
		Dictionary<Type, IfcNode> GetTypeNodes(Dictionary<string, Type> types, IfcNode dataNode)
		{
			// find the containers
			var fileGroupings = new Dictionary<Type, IfcNode>();

			foreach (var t in types.Keys)
			{
				var defaultGroupingByClass = true;                                      // Having to create all the IfcFileGroupingByClass node seems to break IFC Architect. Seems to function without :( 
				var type = types[t];

				if (typeof(IIfcGlobalID).IsAssignableFrom(type))
				{
					IfcNode node = dataNode;

					if (typeof(IIfcProduct).IsAssignableFrom(type))
					{
						node = CreateNodeIfNotExists<IfcFileObjects>(node);
						node = CreateNodeIfNotExists<IfcFileProducts>(node);
					}
					else if (typeof(IIfcActor).IsAssignableFrom(type))
					{
						node = CreateNodeIfNotExists<IfcFileObjects>(node);
						node = CreateNodeIfNotExists<IfcFileActors>(node);
						defaultGroupingByClass = false;
					}
					else if (typeof(IIfcGroup).IsAssignableFrom(type))
					{
						node = CreateNodeIfNotExists<IfcFileObjects>(node);
						node = CreateNodeIfNotExists<IfcFileGroups>(node);
						defaultGroupingByClass = false;
					}
					else if (typeof(IIfcControl).IsAssignableFrom(type))
					{
						node = CreateNodeIfNotExists<IfcFileObjects>(node);
						node = CreateNodeIfNotExists<IfcFileControls>(node);
						defaultGroupingByClass = false;
					}
					else if (typeof(IIfcProcess).IsAssignableFrom(type))
					{
						node = CreateNodeIfNotExists<IfcFileObjects>(node);
						node = CreateNodeIfNotExists<IfcFileProcesses>(node);
						defaultGroupingByClass = false;
					}
					else if (typeof(IIfcResource).IsAssignableFrom(type))
					{
						node = CreateNodeIfNotExists<IfcFileObjects>(node);
						node = CreateNodeIfNotExists<IfcFileResources>(node);
						defaultGroupingByClass = false;
					}
					else if (typeof(IIfcRelationship).IsAssignableFrom(type))
					{
						node = CreateNodeIfNotExists<IfcFileRelations>(node);
					}
					else if (typeof(IIfcPropertyDefinition).IsAssignableFrom(type))
					{
						node = CreateNodeIfNotExists<IfcFileProperties>(node);
					}
					else
					{
						// Object not handled; append error
						errors.Add(new IfcError()
						{
							Code = (int)ErrorCode.EntityNotHandled,
							Entity = t
						});
						continue;
					}

					if (defaultGroupingByClass)
					{
						node = CreateGroupingByClass(node, type);
					}

					fileGroupings.Add(type, node);
				}
			}

			return fileGroupings;
		}

		/// <summary>
		/// Return first node of T locating it in the child nodes of parentNode, or by adding it at the first level of the Apex node tree
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <returns></returns>
		public T CreateNodeIfNotExists<T>(IfcNode parentNode) where T : IfcNode
		{
			var node = FindFirst<T>(parentNode);

			if (node == null)
			{
				node = (T)Activator.CreateInstance(typeof(T));
				parentNode.AddNodes(node);
			}

			return node;
		}

		static IfcNode CreateGroupingByClass(IfcNode parentNode, Type type)
		{
			IfcNode grouping = null;

			// check for grouping by class
			if (parentNode.Nodes != null)
			{
				grouping = parentNode.Nodes.OfType<IfcFileGroupingByClass>().Where(n => n.ContainsType == type).FirstOrDefault();
			}

			// create grouping, if required
			if (grouping == null)
			{
				if (parentNode is IfcFileProducts) { grouping = new IfcFileProducts { ContainsType = type }; }
				else { grouping = new IfcFileGroupingByClass { ContainsType = type }; }
				parentNode.AddNodes(grouping);
			}

			return grouping;
		}

		/// <summary>
		/// Resolves each top-level entity name and each nested entity name to a schema type, once
		/// per name.
		/// </summary>
		Dictionary<string, Type> GetTypes(IfcRootEdit[] rootEdits, IfcFileSchema.gs schema)
		{
			var list = new Dictionary<string, Type>();

			// get all the types with entity names
			foreach (var rootEdit in rootEdits)
			{
				// working object entity name
				if (!list.ContainsKey(rootEdit.Entity))
				{
					var type = GetEntityType(rootEdit.Entity);
					if (type == null)
					{
						// Error - Unhandled IFC type or Invalid Type
						errors.Add(new IfcError()
						{
							Code = (int)ErrorCode.EntityNotFound,
							Entity = rootEdit.Entity
						});
					}
					else
					{
						list.Add(rootEdit.Entity, type);
					}
				}
				// we've a named properties array
				if (rootEdit.Properties != null)
				{
					// get the sub entity types
					var subEntities = GetSubEntities(rootEdit.Properties.Cast<object>().ToArray());
					foreach (var subEntity in subEntities)
					{
						// working object entity name
						if (!list.ContainsKey(subEntity))
						{
							var type = GetEntityType(subEntity);
							if (type == null)
							{
								// Error - Unhandled IFC type or Invalid Type
								errors.Add(new IfcError()
								{
									Code = (int)ErrorCode.EntityNotFound,
									Entity = rootEdit.Entity
								});
							}
							else
							{
								list.Add(subEntity, type);
							}
						}
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Walks nested properties depth-first and collects each nested entity name once. The
		/// shared list carries the results through the recursion.
		/// </summary>
		string[] GetSubEntities(object[] properties, List<string> entities = null)
		{
			if (entities == null)
			{
				entities = new List<string>();
			}

			if (properties != null)
			{
				// sub properties
				foreach (var subProp in properties.OfType<IfcRootProperty>())
				{
					GetSubEntities(subProp.Value, entities);
				}

				// objects
				foreach (var subProp in properties.OfType<IfcRootEdit>())
				{
					if (!entities.Contains(subProp.Entity))
					{
						entities.Add(subProp.Entity);
					}

					GetSubEntities(subProp.Properties?.Cast<object>().ToArray(), entities);
				}
			}
			return entities.ToArray();
		}

		Type GetEntityType(string entity)
		{
			return IfcNode.TypeByName(entity, schema, true, false);
		}

		/// <summary>
		/// Delete an object from a parent denoted by type of child grouping
		/// </summary>
		/// <typeparam name="T1"></typeparam>
		/// <typeparam name="T2"></typeparam>
		/// <param name="root"></param>
		/// <param name="globalID"></param>
		/// <returns></returns>
		public static bool DeleteNode<T1, T2>(Apex.Node root, Guid globalID) where T1 : class
		{
			// tenderer node
			Node parentNode = IfcQuery.GetIfcNodes<T1>(root, true).FirstOrDefault() as Node;
			if (parentNode != null)
			{
				// get any direct appended nodes 
				Node findNode = parentNode.Nodes.OfType<IIfcGlobalID>().Where(n => n.GlobalId == globalID).FirstOrDefault() as Node;

				// check for grouping node by class 
				if (findNode == null)
				{
					foreach (IfcFileGroupingByClass groupingByClass in parentNode.Nodes.OfType<IfcFileGroupingByClass>())
					{
						// if we have a file containing grouping for all classes of the parent, iterate
						if (groupingByClass.ContainsType == null)
						{
							// iterate and find the type we want to remove, remove...
							foreach(IfcFileGroupingByClass typeGroupingByClass in groupingByClass.Nodes.OfType<IfcFileGroupingByClass>())
							{
								if(typeGroupingByClass.ContainsType != null && typeGroupingByClass.ContainsType == typeof(T2))
								{
									findNode = typeGroupingByClass.Nodes.OfType<IIfcGlobalID>().Where(n => n.GlobalId == globalID).FirstOrDefault() as Node;
									parentNode = typeGroupingByClass;
									break;
								}
							}
						}
						// else the parent is the type, and also has grouping
						else if (groupingByClass.ContainsType == typeof(T2))
						{
							findNode = groupingByClass.Nodes.OfType<IIfcGlobalID>().Where(n => n.GlobalId == globalID).FirstOrDefault() as Node;
							parentNode = groupingByClass;
							break;
						}
					}
				}

				// check if node found
				if (findNode != null)
				{
					parentNode.RemoveNodes(findNode);
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Delete an object from a parent denoted by string type
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="root"></param>
		/// <param name="type"></param>
		/// <param name="globalID"></param>
		/// <returns></returns>
		public static bool DeleteNode<T>(Apex.Node root, string type, Guid globalID) where T : class
		{
			// tenderer node
			Node parentNode = IfcQuery.GetIfcNodes<T>(root, true).FirstOrDefault() as Node;
			if (parentNode != null)
			{
				// get any direct appended nodes 
				Node findNode = parentNode.Nodes.OfType<IIfcGlobalID>().Where(n => n.GlobalId == globalID).FirstOrDefault() as Node;

				// check for grouping node by class 
				if (findNode == null)
				{
					foreach (IfcFileGroupingByClass groupingByClass in parentNode.Nodes.OfType<IfcFileGroupingByClass>())
					{
						// if we have a file containing grouping for all classes of the parent, iterate
						if (groupingByClass.ContainsType == null)
						{
							// iterate and find the type we want to remove, remove...
							foreach (IfcFileGroupingByClass typeGroupingByClass in groupingByClass.Nodes.OfType<IfcFileGroupingByClass>())
							{
								if (typeGroupingByClass.ContainsType != null && typeGroupingByClass.ContainsType.Name == type)
								{
									findNode = typeGroupingByClass.Nodes.OfType<IIfcGlobalID>().Where(n => n.GlobalId == globalID).FirstOrDefault() as Node;
									parentNode = typeGroupingByClass;
									break;
								}
							}
						}
						// else the parent is the type, and also has grouping
						else if (groupingByClass.ContainsType.Name == type)
						{
							findNode = groupingByClass.Nodes.OfType<IIfcGlobalID>().Where(n => n.GlobalId == globalID).FirstOrDefault() as Node;
							parentNode = groupingByClass;
							break;
						}
					}
				}

				// check if node found
				if (findNode != null)
				{
					parentNode.RemoveNodes(findNode);
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Delete multiple objects from a parent denoted by string type
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="root"></param>
		/// <param name="type"></param>
		/// <param name="globalIDs"></param>
		/// <returns></returns>
		public static bool DeleteNodes<T>(Apex.Node root, string type, Guid[] globalIDs) where T : class
		{
			// tenderer node
			Node parentNode = IfcQuery.GetIfcNodes<T>(root, true).FirstOrDefault() as Node;
			if (parentNode != null)
			{
				// get any direct appended nodes 
				IIfcGlobalID[] findNodes = parentNode.Nodes.OfType<IIfcGlobalID>().Where(n => globalIDs.Contains(n.GlobalId)).ToArray();

				// check for grouping node by class 
				if (!findNodes.Any())
				{
					foreach (IfcFileGroupingByClass groupingByClass in parentNode.Nodes.OfType<IfcFileGroupingByClass>())
					{
						// if we have a file containing grouping for all classes of the parent, iterate
						if (groupingByClass.ContainsType == null)
						{
							// iterate and find the type we want to remove, remove...
							foreach (IfcFileGroupingByClass typeGroupingByClass in groupingByClass.Nodes.OfType<IfcFileGroupingByClass>())
							{
								if (typeGroupingByClass.ContainsType != null && typeGroupingByClass.ContainsType.Name == type)
								{
									findNodes = typeGroupingByClass.Nodes.OfType<IIfcGlobalID>().Where(n => globalIDs.Contains(n.GlobalId)).ToArray();
									parentNode = typeGroupingByClass;
									break;
								}
							}
						}
						// else the parent is the type, and also has grouping
						else if (groupingByClass.ContainsType.Name == type)
						{
							findNodes = groupingByClass.Nodes.OfType<IIfcGlobalID>().Where(n => globalIDs.Contains(n.GlobalId)).ToArray();
							parentNode = groupingByClass;
							break;
						}
					}
				}

				// check if node found
				if (findNodes.Any())
				{
					parentNode.RemoveNodes(findNodes.Cast<INode>());
					return true;
				}
			}

			return false;
		}
	}
}
