/*
 * Carries the result of fetching identity providers: the provider list and any error. Both are set
 * once in the constructor and are only read afterwards.
 */
using System;
using System.Collections.Generic;

namespace MiviVan.Api.Utilities
{
	internal class GetIdentityProviderListEventArgs : EventArgs
	{
		Exception _error;
		IEnumerable<IdentityProviderInformation> _identityProviders;

		internal GetIdentityProviderListEventArgs( IEnumerable<IdentityProviderInformation> identityProviders, Exception e )
		{
			_error = e;
			_identityProviders = identityProviders;
		}

		internal Exception Error
		{
			get
			{
				return _error;
			}
		}

		internal IEnumerable<IdentityProviderInformation> Result
		{
			get
			{
				return _identityProviders;
			}

		}
	}
}
