/*
 * Tests the ad path from VAST text to on-screen state. VastParser turns a document into VastData,
 * and VastAdDataCollection merges wrapper and inline results to pick a media file and gather
 * tracking URLs. The loading screen, lobby loader and ad placement are driven by advancing time
 * with Frame or Host.Run and Step, then reading back text, the requested scene or object state.
 * The shared InLine and Wrapper documents feed several tests, so editing either one changes what
 * those tests expect.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Vertebrae.Interface;
using Vertebrae.Internal;
using Xunit;

/// <summary>Section A of the jobs: the ad loading screen, the lobby loader and the ad SDK parts.</summary>
public class AdTests : SceneTest
{
	/// <summary>
	/// Shared inline ad: two start events with different URLs, one rewind event, and two mp4 files,
	/// the second without a scalable attribute; the parse test and the chain test both rely on
	/// these exact values.
	/// </summary>
	const string InLine = @"<VAST version=""3.0""><Ad id=""1""><InLine>
<AdSystem>Studio</AdSystem><AdTitle>Trailer</AdTitle>
<Error>http://ads.test/error</Error><Impression>http://ads.test/imp1</Impression><Impression>http://ads.test/imp2</Impression>
<Creatives><Creative><Linear skipoffset=""5"">
<Duration>00:00:30</Duration>
<TrackingEvents>
<Tracking event=""start"">http://ads.test/start</Tracking>
<Tracking event=""start"">http://ads.test/start-again</Tracking>
<Tracking event=""thirdQuartile"">http://ads.test/q3</Tracking>
<Tracking event=""rewind"">http://ads.test/rewind</Tracking>
</TrackingEvents>
<VideoClicks><ClickThrough>http://ads.test/site</ClickThrough><ClickTracking>http://ads.test/click</ClickTracking></VideoClicks>
<MediaFiles>
<MediaFile delivery=""progressive"" type=""video/mp4"" bitrate=""500"" width=""640"" height=""360"" scalable=""true"">http://ads.test/low.mp4</MediaFile>
<MediaFile delivery=""progressive"" type=""video/mp4"" bitrate=""1200"" width=""1920"" height=""1080"">http://ads.test/high.mp4</MediaFile>
</MediaFiles>
</Linear></Creative></Creatives>
</InLine></Ad></VAST>";

	[Fact]
	public void ParsesAnInLineDocument()
	{
		VastData ad = VastParser.Parse(InLine);

		Assert.Equal(VastAdType.InLine, ad.adType);
		Assert.Equal("Studio", ad.adSystem);
		Assert.Equal("Trailer", ad.adTitle);
		Assert.Equal(new[] { "http://ads.test/error" }, ad.errorUris);
		Assert.Equal(new[] { "http://ads.test/imp1", "http://ads.test/imp2" }, ad.impressionUris);
		// Two entries, not four: the second start URL is dropped so the first one stays, and the
		// rewind event is not kept.
		Assert.Equal(2, ad.trackingUris.Count);
		Assert.Equal("http://ads.test/start", ad.trackingUris[VastEventType.Start]);
		Assert.Equal("http://ads.test/q3", ad.trackingUris[VastEventType.ThirdQuartile]);
		Assert.Equal(new[] { "http://ads.test/click" }, ad.clickTrackingUris);
		Assert.Equal("http://ads.test/site", ad.clickThroughUri);
		VastMediaFile low = ad.mediaFiles[0], high = ad.mediaFiles[1];
		Assert.Equal(2, ad.mediaFiles.Count);
		// 30.0 is the seconds of Duration 00:00:30 and 5f is skipoffset="5", both given on the
		// Linear that holds the files.
		Assert.Equal(new object[] { "http://ads.test/low.mp4", "progressive", "video/mp4", 500, 640, 360, true, 30.0, 5f },
			new object[] { low.mediaURI, low.delivery, low.type, low.bitrate, low.width, low.height, low.scalable, low.duration.TotalSeconds, low.skipOffset });
		Assert.Equal(new object[] { 1200, 1920, false }, new object[] { high.bitrate, high.width, high.scalable });
	}

	[Fact]
	public void EachLinearCreativeGivesOnlyItsOwnTrackingAndClicks()
	{
		VastData ad = VastParser.Parse(@"<VAST version=""3.0""><Ad><InLine><Creatives>
<Creative><CompanionAds><Companion><TrackingEvents><Tracking event=""creativeView"">http://ads.test/banner-view</Tracking></TrackingEvents></Companion></CompanionAds></Creative>
<Creative><Linear><TrackingEvents><Tracking event=""creativeView"">http://ads.test/view</Tracking></TrackingEvents>
<VideoClicks><ClickThrough>http://ads.test/site1</ClickThrough><ClickTracking>http://ads.test/click1</ClickTracking></VideoClicks></Linear></Creative>
<Creative><Linear><VideoClicks><ClickThrough>http://ads.test/site2</ClickThrough><ClickTracking>http://ads.test/click2</ClickTracking></VideoClicks></Linear></Creative>
</Creatives></InLine></Ad></VAST>");

		// The companion's creativeView is not taken, and the first Linear's tracking survives
		// because the second Linear has none.
		Assert.Equal("http://ads.test/view", ad.trackingUris[VastEventType.CreativeView]);
		// Clicks come only from the last Linear: click1 is not kept alongside click2, and its
		// site1 is replaced by site2.
		Assert.Equal(new[] { "http://ads.test/click2" }, ad.clickTrackingUris);
		Assert.Equal("http://ads.test/site2", ad.clickThroughUri);
	}

	[Fact]
	public void AdLoadingScreenShowsProgress()
	{
		Load_Ad screen = Scenes.Text("Bar").gameObject.AddComponent<Load_Ad>();
		screen.loadMsg = Scenes.Text("LoadMsg").gameObject;
		screen.slowMsg = new GameObject("SlowMsg");
		screen.slowMsg.SetActive(false);
		GlobalVariables.adProgress = 1;
		GlobalVariables.adTotal = 2;

		Frame();
		// With one of two ads loaded, the message reads this text and the bar has 17 marks; when
		// loading completes it has 33.
		Assert.Equal("Loading 360° Ad..", Text("LoadMsg"));
		Assert.Equal(new string('|', 17), Text("Bar"));

		GlobalVariables.adProgress = 2;
		// The slow message stays hidden through 49.9 seconds and shows after 0.2 more, so its
		// limit lies within that span.
		Host.Run(49.9f, Step);
		Assert.Equal("Ready", Text("LoadMsg"));
		Assert.Equal(new string('|', 33), Text("Bar"));
		Assert.False(screen.slowMsg.activeSelf);
		Host.Run(0.2f, Step);
		Assert.True(screen.slowMsg.activeSelf);
	}

	[Fact]
	public void AdLoadingMessagesFollowTheThresholds()
	{
		Load_Ad screen = Scenes.Text("Bar").gameObject.AddComponent<Load_Ad>();
		// The message starts as "Starting", and at 20 of 100 it is left unchanged, so the first
		// threshold lies above 20.
		screen.loadMsg = Scenes.Text("LoadMsg", null, "Starting").gameObject;
		screen.slowMsg = new GameObject("SlowMsg");
		GlobalVariables.adTotal = 100;
		// The steps run in order on one screen, so each later message must replace the earlier
		// one.
		foreach (var step in new[] { new { progress = 20, text = "Starting" }, new { progress = 80, text = "Connecting to Online Lobby.." }, new { progress = 95, text = "Playing Ad.." } })
		{
			GlobalVariables.adProgress = step.progress;
			Frame();
			Assert.Equal(step.text, Text("LoadMsg"));
		}
	}

	[Fact]
	public void LobbyLoaderSendsANewPlayerToTheTutorialAndAFinishedOneToTheHub()
	{
		foreach (var player in new[] { new { flag = 0, scene = "Tutorial" }, new { flag = 19, scene = "TestScene" } })
		{
			Host.Reset();
			PlayerPrefs.SetInt("Beta_Tutorial", player.flag);
			new GameObject("Loader").AddComponent<Load_Lobby>();

			// No scene is requested through 9.9 seconds and one is by 10.1; a flag of 0 goes to
			// Tutorial and 19 goes to TestScene.
			Host.Run(9.9f, Step);
			Assert.Equal("", Scene());
			Host.Run(0.2f, Step);
			Assert.Equal(player.scene, Scene());
		}
	}

	[Fact]
	public void WrapperGivesItsTagAndAnEmptyDocumentGivesNull()
	{
		VastData wrapper = VastParser.Parse(Wrapper);

		Assert.Equal(VastAdType.Wrapper, wrapper.adType);
		Assert.Equal("http://ads.test/next.xml", wrapper.vastAdTagUri);
		Assert.Equal("Network", wrapper.adSystem);
		Assert.Empty(wrapper.mediaFiles);
		// A VAST root with no Ad element parses to null rather than to empty data.
		Assert.Null(VastParser.Parse("<VAST version=\"3.0\"></VAST>"));
	}

	const string Wrapper = @"<VAST version=""3.0""><Ad id=""2""><Wrapper>
<AdSystem>Network</AdSystem><VASTAdTagURI>http://ads.test/next.xml</VASTAdTagURI>
<Error>http://ads.test/error</Error><Impression>http://ads.test/wrapper-imp</Impression>
<Creatives><Creative><Linear><TrackingEvents>
<Tracking event=""start"">http://ads.test/wrapper-start</Tracking>
</TrackingEvents></Linear></Creative></Creatives>
</Wrapper></Ad></VAST>";

	[Fact]
	public void AdChainPicksTheMp4AndMergesTrackingWrappersFirst()
	{
		VastAdDataCollection chain = new VastAdDataCollection();
		chain.wrappers.Add(VastParser.Parse(Wrapper));
		chain.inline = VastParser.Parse(InLine);

		// The 1200 kbps, 1920-wide file wins over the 500 kbps, 640-wide one, and the duration is
		// the inline ad's 30 seconds.
		Assert.True(chain.ResolveMediaFile());
		Assert.Equal("http://ads.test/high.mp4", chain.sourceUrl);
		Assert.Equal(30f, chain.duration);
		chain.InitTrackingUrls();
		// Wrapper URLs come before the inline ones, and the error URI that both documents carry
		// appears once.
		Assert.Equal(new[] { "http://ads.test/wrapper-start", "http://ads.test/start" }, chain.trackingUrlsByType[VastEventType.Start]);
		Assert.Equal(new[] { "http://ads.test/error" }, chain.trackingUrlsByType[VastEventType.Error]);
		Assert.Equal(new[] { "http://ads.test/wrapper-imp", "http://ads.test/imp1", "http://ads.test/imp2" }, chain.trackingUrlsByType[VastEventType.Impression]);
	}

	static bool Resolve(VastAdDataCollection chain, params VastMediaFile[] files)
	{
		// Replaces the inline data with one holding only these files, so one chain object can be
		// resolved again.
		chain.inline = new VastData { mediaFiles = files.ToList() };
		return chain.ResolveMediaFile();
	}

	static VastMediaFile Mp4(string uri, int bitrate, int width, string type = "video/mp4")
	{
		return new VastMediaFile(uri, "progressive", type, bitrate, width, 0, false, System.TimeSpan.Zero, 0);
	}

	[Fact]
	public void MediaChoiceRules()
	{
		VastAdDataCollection chain = new VastAdDataCollection();
		// A single mp4 is taken even at 100 kbps, and the webm file is never chosen.
		Assert.True(Resolve(chain, Mp4("lone", 100, 100), Mp4("webm", 2000, 2000, "video/webm")));
		Assert.Equal("lone", chain.sourceUrl);

		chain = new VastAdDataCollection();
		// The 600 kbps, 1920-wide file loses to the 1280-wide one with bitrate 0.
		Assert.True(Resolve(chain, Mp4("narrow", 0, 640), Mp4("wide", 0, 1280), Mp4("slow", 600, 1920)));
		Assert.Equal("wide", chain.sourceUrl);

		chain = new VastAdDataCollection();
		// Two 1920-wide mp4s at 300 and 600 kbps give no choice, and neither does a list with no
		// mp4.
		Assert.False(Resolve(chain, Mp4("a", 300, 1920), Mp4("b", 600, 1920)));
		Assert.False(Resolve(new VastAdDataCollection(), Mp4("webm", 2000, 2000, "video/webm")));
	}

	[Fact]
	public void PlacementFinishesOnceTheAdManagerIsValidated()
	{
		AdPlacement placement = new GameObject("Ad").AddComponent<AdPlacement>();
		placement.placementId = "hub-360";

		// Reading Instance creates the manager, which stays NotValidated until a frame passes.
		Assert.Equal(AdManager.AdManagerState.NotValidated, AdManager.Instance.currentState);
		Frame();
		// One frame validates the manager and finishes the placement: the accessor points back to
		// it and its object moves to VertebraeLayer, 8.
		Assert.Equal(AdManager.AdManagerState.Validated, AdManager.Instance.currentState);
		Assert.Same(placement, placement.accessor.placement);
		Assert.Equal(AdManager.VertebraeLayer, placement.gameObject.layer);
	}

	[Fact]
	public void PlacementWithoutIdOrWithAFatalManagerIsDeactivated()
	{
		AdPlacement unnamed = new GameObject("Unnamed").AddComponent<AdPlacement>();
		// A manager that gets no answer stays validating.
		AdManager.Instance.enabled = false;
		AdPlacement waiting = new GameObject("Waiting").AddComponent<AdPlacement>();
		waiting.placementId = "hub-360";
		Frame();
		// After one frame the placement without an id is turned off, while the one waiting on the
		// stalled manager stays on.
		Assert.False(unnamed.gameObject.activeSelf);
		Assert.True(waiting.gameObject.activeSelf);

		// The stub's setter raises StateChanged at once, so the placement is turned off without
		// another frame; it never received an accessor.
		AdManager.Instance.currentState = AdManager.AdManagerState.FatalError;
		Assert.False(waiting.gameObject.activeSelf);
		Assert.Null(waiting.accessor);
	}
}
