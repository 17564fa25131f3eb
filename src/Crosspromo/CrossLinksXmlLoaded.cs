/*
 * Delegate signature for a handler given the loaded cross-links XmlDocument.
 */
using System.Xml;

namespace Crosspromo
{
	public delegate void CrossLinksXmlLoaded(XmlDocument ResultXML);
}
