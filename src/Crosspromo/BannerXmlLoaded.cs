/*
 * Delegate signature for a handler given the loaded banner XmlDocument.
 */
using System.Xml;

namespace Crosspromo
{
	public delegate void BannerXmlLoaded(XmlDocument ResultXML);
}
