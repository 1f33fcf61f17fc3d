/*
 * Turns an XML error body into an error code, a description and a developer message.
 */
using Newtonsoft.Json;
using System.Xml.Linq;

namespace ConnectedClientLib
{
    class ErrorResponse
    {
        public int ErrorCode { get; set; }
        public string Description { get; set; }
        public string DeveloperMessage { get; set; }

        /// <summary>
        /// The root must have errorCode, description and developerMessage children. A missing one
        /// throws NullReferenceException, and a non-integer errorCode throws FormatException.
        /// </summary>
        public static ErrorResponse FromEmsXml(string content)
        {
            var xml = XDocument.Parse(content);

            return new ErrorResponse
            {
                ErrorCode = int.Parse(xml.Root.Element("errorCode").Value),
                Description = xml.Root.Element("description").Value,
                DeveloperMessage = xml.Root.Element("developerMessage").Value
            };
        }
    }
}
