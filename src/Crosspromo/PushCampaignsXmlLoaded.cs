/*
 * Delegate signature for a handler given the loaded push-campaigns XmlDocument.
 */
using System.Xml;

namespace Crosspromo
{
	public delegate void PushCampaignsXmlLoaded(XmlDocument ResultXML);
}
