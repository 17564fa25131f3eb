/*
 * Fetches push-campaign XML from the server and passes it on. DownloadPushCampaignsXml resets the
 * stored document and starts a coroutine that waits for the WWW request, parses the response into
 * that document and raises OnPushCampaignsXMLDownloaded with it. Subscribers must attach before
 * the response arrives. A parse error logs the raw response and the event is not raised.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Xml;

namespace Crosspromo
{
	public class PushCampaignsXMLDownloader : MonoBehaviour
	{
		public event PushCampaignsXmlLoaded OnPushCampaignsXMLDownloaded;
		
		
		public XmlDocument DownloadedPushCampaignsXml;

		public string GeneratePushCampaignXMLDownloadURl()
		{
			var url = Main.ServerURL+"PushCampaignXMLOut.php?language="+Application.systemLanguage
			          +"&platform="+Main.platform+"&bundlename="+Main.bundleId;
			Debugger.Log("Создан URL для загрузки XML данных \"Пуш кампаний\": " + url);
			return url;
		}
		
		public void DownloadPushCampaignsXml()
		{
			DownloadedPushCampaignsXml = new XmlDocument();
			StartCoroutine( DownloadPushCampaignsXml(GeneratePushCampaignXMLDownloadURl()) );
		}
		
		private IEnumerator DownloadPushCampaignsXml(string Url)
		{
			var XmlFile = new WWW (Url);
			yield return XmlFile;
			try 
			{
			
				DownloadedPushCampaignsXml.LoadXml(XmlFile.text);

				OnPushCampaignsXMLDownloaded(DownloadedPushCampaignsXml);
				
			} catch (XmlException Exception) {
				print(XmlFile.text);
				Debug.Log(Exception.Message);
			}
		
		}
	}
}
