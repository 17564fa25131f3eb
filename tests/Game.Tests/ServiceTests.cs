/*
 * Tests the cross-promotion client and the ad and main-thread helpers. The crosspromo tests take
 * the PushCampaignXMLOut.php file under the stubs folder, found by walking up from the test
 * binaries. They serve it either over a local HttpListener that the menu downloads from, or pass
 * it straight to XMLParser. The ad tests read the engine's log of Appodeal calls, and the
 * main-thread test queues tasks from a worker thread and then advances frames one at a time.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Xml;
using Crosspromo;
using Xunit;
using Engine = UnityEngine.Engine;

public class CrosspromoTests
{
    private static string StubFile()
    {
        // Climbs parent folders until one contains stubs, so the lookup works at any depth of
        // build output.
        var dir = new DirectoryInfo(System.AppContext.BaseDirectory);
        while (!Directory.Exists(Path.Combine(dir.FullName, "stubs")))
            dir = dir.Parent;
        return Path.Combine(dir.FullName, "stubs", "crosspromo", "PushCampaignXMLOut.php");
    }

    private static XmlDocument Xml(string text)
    {
        var doc = new XmlDocument();
        // Adds an XML declaration in front of the fragment before parsing it.
        doc.LoadXml("<?xml version=\"1.0\"?>" + text);
        return doc;
    }

    [Fact]
    public void TheMenuDownloadsAndParsesThePromoServersCampaigns()
    {
        var listener = new HttpListener();
        listener.Prefixes.Add("http://localhost:18081/");
        listener.Start();
        string asked = null;
        // Serves exactly one request: records its path and query, answers with the file's bytes
        // and closes the response.
        var server = new Thread(() =>
        {
            HttpListenerContext context = listener.GetContext();
            asked = context.Request.Url.PathAndQuery;
            byte[] body = File.ReadAllBytes(StubFile());
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        });
        server.Start();
        string before = Main.ServerURL;
        // Points the client at the local listener. The finally block restores the URL and stops
        // the listener even if the menu fails.
        Main.ServerURL = "http://localhost:18081/";
        try
        {
            TestGame.Start("MainScene");
            // A tenth of a second lets the menu send its request and log the parsed campaigns.
            TestGame.Run("wait 0.1");
        }
        finally
        {
            Main.ServerURL = before;
            listener.Stop();
        }

        // The request carries language, platform and bundle name as query parameters, and both
        // campaigns in the file are logged.
        Assert.Equal("/PushCampaignXMLOut.php?language=English&platform=Unknown&bundlename=com.examplestudio.seabattle", asked);
        Assert.Equal(2, Engine.Lines.Count(l => l.StartsWith("Push campaign ")));
        Assert.Contains("Push campaign 2: Lighthouse Keeper, market://details?id=com.examplestudio.lighthouse", Engine.Lines);
    }

    [Fact]
    public void ParserReadsEachEntryAndNoneFromAnEmptyDocument()
    {
        var doc = new XmlDocument();
        doc.Load(StubFile());
        List<PushCampaign> campaigns = XMLParser.ParsePushCampaignXML(doc);
        Assert.Equal(new[] { "1", "2" }, campaigns.Select(c => c.PushCampaignId));
        // The file holds campaigns 1 and 2 in order, and the first has a ShowCount of 3.
        Assert.Equal(3, campaigns[0].ShowCount);

        CrossLink link = XMLParser.ParseCrossLinksXML(Xml("<Links><Link><AppName>A</AppName><BundleName>b</BundleName>"
            + "<ButtonText>t</ButtonText><ButtonURL>u</ButtonURL><ImageURL>i</ImageURL><PromoText>p</PromoText></Link></Links>")).Single();
        Assert.Equal("b", link.BundleName);

        Banner banner = XMLParser.ParseBannerXML(Xml("<Banners><Banner><ButtonURL>first</ButtonURL><ImageURL>1</ImageURL></Banner>"
            + "<Banner><ButtonURL>last</ButtonURL><ImageURL>2</ImageURL></Banner></Banners>"));
        // With two banners, the parser returns the last one.
        Assert.Equal("last", banner.ButtonURL);

        // An empty root yields an empty list rather than an error.
        Assert.Empty(XMLParser.ParsePushCampaignXML(Xml("<PushCampaigns/>")));
        Assert.Empty(XMLParser.ParseCrossLinksXML(Xml("<Links/>")));
    }
}

public class AdTests
{
    [Fact]
    public void AMissionShowsAnInterstitialThenTheBanner()
    {
        TestMatch.Placement();
        // The call with argument 1 is logged before the call with 16.
        int interstitial = Engine.Lines.IndexOf("Appodeal.show(1)");
        Assert.True(interstitial >= 0);
        Assert.True(Engine.Lines.IndexOf("Appodeal.show(16)") > interstitial);
    }

    [Fact]
    public void EscapeClosesTheNewestAdElseRaisesBack()
    {
        TestGame.Start("MainScene");
        int back = 0;
        TestGame.Find<ButtonController>().BackButtonPressed += () => back++;

        TestGame.Run("key Escape");
        Assert.Equal(1, back);

        // With a banner shown, Escape hides it instead of raising BackButtonPressed.
        AppodealAds.Unity.Api.Appodeal.show(16);
        TestGame.Run("key Escape");
        Assert.Equal(1, back);
        Assert.Contains("Appodeal.hide(16)", Engine.Lines);

        // After the short wait, Escape raises the event again.
        TestGame.Run("wait 0.1", "key Escape");
        Assert.Equal(2, back);
    }
}

public class MainThreadTests
{
    [Fact]
    public void TasksFromAnotherThreadRunOneAFrameInOrder()
    {
        TestMatch.Placement();
        var done = new List<int>();
        // The tasks are queued from another thread. Join makes sure all three are queued before
        // the first frame runs.
        var worker = new Thread(() =>
        {
            MainThreadExecuter.AddTask(new Task(() => done.Add(1)));
            MainThreadExecuter.AddTask(new Task<int>(n => done.Add(n), 2));
            // Computes 1 * 3 and passes the result, 3, to the callback.
            MainThreadExecuter.AddTask(new Task<int, int>(n => n * 3, 1, n => done.Add(n)));
        });
        worker.Start();
        worker.Join();

        // Each frame runs one task, so the first frame adds only 1 and two more frames add 2 and 3
        // in order.
        Engine.Frame();
        Assert.Equal(new[] { 1 }, done);
        Engine.Frame();
        Engine.Frame();
        Assert.Equal(new[] { 1, 2, 3 }, done);
    }
}
