/*
 * A WebClient whose requests never time out, because each request it creates gets a Timeout of -1,
 * meaning infinite.
 */
using System;
using System.Net;
using System.Security.Permissions;
using System.Security;


namespace MiviVan.Api.Utilities
{

	internal class RestWebClient : WebClient
	{
		protected override WebRequest GetWebRequest( Uri uri )
		{
			var w = base.GetWebRequest( uri );
			w.Timeout = -1;

			return w;
		}
	}
}
