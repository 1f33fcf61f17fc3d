/*
 * Turns one feature claim for a named user and customer into a licenseSession XML body that always
 * requests a single unit.
 */
using System.Xml.Linq;

namespace ConnectedClientLib.Models
{
    public class ConnectedFeatureModel
    {
        public string CustomerIdentifier { get; set; }

        public string NamedUser { get; set; }

        public string FeatureName { get; set; }

        public string FeatureVersion { get; set; }

        public string ToClaimBodyXml()
        {
            XDocument doc = new XDocument(
            new XDeclaration("1.0", "UTF-8", "yes"),
            new XElement("licenseSession",
                    new XElement("user", NamedUser),
                    new XElement("customer", CustomerIdentifier),
                    new XElement("featureNode",
                        new XElement("featureVersion", FeatureVersion),
                        new XElement("featureName", FeatureName)
                        ),
                    new XElement("unitsRequired", 1)
                )
            );

            // XDocument.ToString omits the declaration, so the text starts at licenseSession. Null
            // properties become empty elements.
            return doc.ToString();
        }
    }
}
