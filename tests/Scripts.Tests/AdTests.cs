using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Vertebrae.Interface;
using Vertebrae.Internal;
using Xunit;

/// <summary>Section A of the jobs: the ad loading screen, the lobby loader and the ad SDK parts.</summary>
public class AdTests : SceneTest
{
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
		Assert.Equal(2, ad.trackingUris.Count);
		Assert.Equal("http://ads.test/start", ad.trackingUris[VastEventType.Start]);
		Assert.Equal("http://ads.test/q3", ad.trackingUris[VastEventType.ThirdQuartile]);
		Assert.Equal(new[] { "http://ads.test/click" }, ad.clickTrackingUris);
		Assert.Equal("http://ads.test/site", ad.clickThroughUri);
		VastMediaFile low = ad.mediaFiles[0], high = ad.mediaFiles[1];
		Assert.Equal(2, ad.mediaFiles.Count);
		Assert.Equal(new object[] { "http://ads.test/low.mp4", "progressive", "video/mp4", 500, 640, 360, true, 30.0, 5f },
			new object[] { low.mediaURI, low.delivery, low.type, low.bitrate, low.width, low.height, low.scalable, low.duration.TotalSeconds, low.skipOffset });
		Assert.Equal(new object[] { 1200, 1920, false }, new object[] { high.bitrate, high.width, high.scalable });
	}

	[Fact]
	public void LobbyLoaderSendsAFinishedPlayerToTheHub()
	{
		PlayerPrefs.SetInt("Beta_Tutorial", 19);
		new GameObject("Loader").AddComponent<Load_Lobby>();

		Host.Run(9.9f, Step);
		Assert.Equal("", Scene());
		Host.Run(0.2f, Step);
		Assert.Equal("TestScene", Scene());
	}
}
