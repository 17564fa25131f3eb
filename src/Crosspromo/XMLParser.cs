/*
 * Turns downloaded XML documents into promo objects. Each parser takes the document's second
 * top-level node and maps each of its child elements to a PushCampaign or a CrossLink, or keeps
 * the last child as the Banner. Child fields are looked up by element name. An XmlException is
 * logged instead of thrown, and whatever was built up to that point is returned.
 */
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
                // Index 1 skips the first top-level node. In a document that opens with an XML
                // declaration, that first node is the declaration and index 1 is the root element.
                var nodes = PushCampaignXML.ChildNodes[1];
                foreach (XmlNode node in nodes)
                {
                    var PC = new PushCampaign();
                    PC.AppName = node["AppName"].InnerText;
                    PC.ButtonText = node["ButtonText"].InnerText;
                    PC.ButtonURL = node["ButtonURL"].InnerText;
                    PC.ImageURL = node["ImageURL"].InnerText;
                    PC.PromoText = node["PromoText"].InnerText;
                    PC.PushCampaignId = node["Id"].InnerText;
                    PC.ShowCount = int.Parse(node["ShowCount"].InnerText);

                    PushCampaignsList.Add(PC);
                }
            }
            catch (XmlException exception)
            {
                Debug.Log(exception);
            }
            return PushCampaignsList;
        }

        public static List<CrossLink> ParseCrossLinksXML(XmlDocument CrossLinksXML)
        {
            var CrossLinksList = new List<CrossLink>();
            try
            {
                var nodes = CrossLinksXML.ChildNodes[1];
                foreach (XmlNode node in nodes)
                {
                    var CL = new CrossLink();
                    CL.AppName = node["AppName"].InnerText;
                    CL.BundleName = node["BundleName"].InnerText;
                    CL.ButtonText = node["ButtonText"].InnerText;
                    CL.ButtonURL = node["ButtonURL"].InnerText;
                    CL.ImageURL = node["ImageURL"].InnerText;
                    CL.PromoText = node["PromoText"].InnerText;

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
				var nodes = BannerXML.ChildNodes[1];
				foreach (XmlNode node in nodes)
				{
					
					// Each pass replaces the banner, so with several children only the last one's
					// URLs are returned. With no children, the default Banner created above is
					// returned.
					banner = new Banner { ButtonURL = node["ButtonURL"].InnerText, ImageURL = node["ImageURL"].InnerText};
				}
			}
			catch (XmlException exception)
			{
				Debug.Log(exception);
			}
			return banner;
		}
    }
}
