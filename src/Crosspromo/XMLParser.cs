using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace Crosspromo
{
    public static class XMLParser
    {
        public static List<PushCampaign> ParsePushCampaignXML(XmlDocument PushCampaignXML)
        {
            var PushCampaignsList = new List<PushCampaign>();
            try
            {
                // Takes the second top-level node, which assumes the document starts with an XML
                // declaration followed by the root element.
                var nodes = PushCampaignXML.ChildNodes[1];
                foreach (var node in nodes)
                {
                    var PC = new PushCampaign();
                    var node1 = (XmlNode) node;
                    // A missing child element makes the indexer return null and throws
                    // NullReferenceException, which the XmlException handler does not catch.
                    PC.AppName = node1["AppName"].InnerText;
                    PC.ButtonText = node1["ButtonText"].InnerText;
                    PC.ButtonURL = node1["ButtonURL"].InnerText;
                    PC.ImageURL = node1["ImageURL"].InnerText;
                    PC.PromoText = node1["PromoText"].InnerText;
                    PC.PushCampaignId = node1["Id"].InnerText;
                    // A non-numeric ShowCount throws FormatException, which also escapes this
                    // method.
                    PC.ShowCount = int.Parse(node1["ShowCount"].InnerText);

                    PushCampaignsList.Add(PC);
                }
            }
            catch (XmlException exception)
            {
                Debug.Log(exception);
            }
            // Returns an empty list when the root has no children or the XML is rejected.
            return PushCampaignsList;
        }

        public static List<CrossLink> ParseCrossLinksXML(XmlDocument CrossLinksXML)
        {
            var CrossLinksList = new List<CrossLink>();
            try
            {
                // Same layout rule as push campaigns: the declaration comes first, then the root.
                var nodes = CrossLinksXML.ChildNodes[1];
                foreach (var node in nodes)
                {
                    var CL = new CrossLink();
                    var node1 = (XmlNode)node;
                    CL.AppName = node1["AppName"].InnerText;
                    CL.BundleName = node1["BundleName"].InnerText;
                    CL.ButtonText = node1["ButtonText"].InnerText;
                    CL.ButtonURL = node1["ButtonURL"].InnerText;
                    CL.ImageURL = node1["ImageURL"].InnerText;
                    CL.PromoText = node1["PromoText"].InnerText;

                    CrossLinksList.Add(CL);
                }
            }
            catch (XmlException exception)
            {
                Debug.Log(exception);
            }
            return CrossLinksList;
        }

		public static Banner ParseBannerXML(XmlDocument BannerXML)
		{
			var banner = new Banner ();
			try
			{
				// Only the last child node is kept; each iteration replaces the banner.
				var nodes = BannerXML.ChildNodes[1];
				foreach (var node in nodes)
				{
					
					var node1 = (XmlNode)node;
					banner = new Banner { ButtonURL = node1["ButtonURL"].InnerText, ImageURL = node1["ImageURL"].InnerText};
				}
			}
			catch (XmlException exception)
			{
				Debug.Log(exception);
			}
			// With no child nodes the default Banner is returned, with unset URLs.
			return banner;
		}
    }
}
