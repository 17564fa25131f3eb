// Scene glue of the host: in MainScene it starts the cross-promotion download, which nothing in the
// game's scripts starts, and prints the campaigns that XMLParser reads from the answer.
using Crosspromo;
using UnityEngine;

public class CrosspromoStart : MonoBehaviour
{
    void Start()
    {
        var downloader = GetComponent<PushCampaignsXMLDownloader>();
        downloader.OnPushCampaignsXMLDownloaded += xml =>
        {
            foreach (PushCampaign campaign in XMLParser.ParsePushCampaignXML(xml))
                Debug.Log("Push campaign " + campaign.PushCampaignId + ": " + campaign.AppName + ", " + campaign.ButtonURL);
        };
        downloader.DownloadPushCampaignsXml();
    }
}
