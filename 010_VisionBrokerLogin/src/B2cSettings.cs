using System;
using Azure;
using Azure.Data.Tables;

namespace VisionBrokerLogin
{
    /// <summary>
    /// Fields are copied by hand from a TableEntity, so property names must match the column names
    /// read there.
    /// </summary>
    public class B2cSettings :ITableEntity
    {

        public string PartitionKey { get; set; }

        /// <summary>
        /// Gets or sets the row key.
        /// </summary>
        /// <value>The row key.</value>
        public string RowKey { get; set; }

        /// <summary>
        /// Gets or sets the timestamp.
        /// </summary>
        /// <value>The timestamp.</value>
        public DateTimeOffset? Timestamp { get; set; }

        /// <summary>
        /// Gets or sets the ETag.
        /// </summary>
        /// <value>The ETag.</value>
        public ETag ETag { get; set; }

        public string? TenantID { get; set; }

        public string? AppID { get; set; }

        public string? SignInPolicy { get; set; }

        public string? Redirect { get; set; }

        /// <summary>
        /// Nothing in the table read fills this or VisionApiEndpoint; they stay null.
        /// </summary>
        public string? SPMApiEndpoint { get; set; }

        public string? VisionApiEndpoint { get; set; }

        public string? Scopes { get; set; }


        public string Authority()
        {
            // Redirect is used as the host, for example "host/tfp/tenant/policy" under https.
            return $"https://{this.Redirect}/tfp/{this.TenantID}/{this.SignInPolicy}";
        }

        private bool IsValid()
        {
            return !string.IsNullOrEmpty(this.AppID);                 
        }

        public string[] ApiScopes 
        {
            get
            {
                // The whole Scopes value is one scope; a null column yields a single empty string,
                // not an empty array.
                return new[] { this.Scopes ?? "" };
            }
        }
    }
}
