/*
 * Gathers one ad: the chain of Wrapper VastData objects plus the final InLine one. Once inline is
 * set, ResolveMediaFile picks an MP4 media file, which sourceUrl and duration then report.
 * InitTrackingUrls merges the URLs of every wrapper and of the inline ad into one deduplicated
 * list per event type. It adds dictionary keys with Add, so it can run only once per instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace Vertebrae.Internal
{
    public class VastAdDataCollection
    {
        public const int MAX_VAST_RETRIES = 5;
        private const int MIN_BITRATE = 700;
        private const int MIN_WIDTH = 800;
        public List<VastData> wrappers;
        public VastData inline;
        public Dictionary<VastEventType, List<string>> trackingUrlsByType;
        public int retryCount;
        private VastMediaFile _resolvedMediaFile;
        public string sourceUrl
        {
            get
            {
                return _resolvedMediaFile != null ? _resolvedMediaFile.mediaURI : "Unresolved Source Url";
            }
        }
        public float duration
        {
            get
            {
                // Needs a successful ResolveMediaFile first.
                return (float)_resolvedMediaFile.duration.TotalSeconds;
            }
        }
        public VastAdDataCollection()
        {
            wrappers = new List<VastData>();
            trackingUrlsByType = new Dictionary<VastEventType, List<string>>();
        }
        public bool ResolveMediaFile()
        {
            return SelectMediaFile();
        }
        private bool SelectMediaFile()
        {
            // Candidates are the video/mp4 files sorted by ascending bitrate, then width, so the
            // first one that passes a threshold is the lowest acceptable file.
            List<VastMediaFile> mediaFiles = inline.mediaFiles.Where(mf => mf.type.Equals("video/mp4")).OrderBy(mf => mf.bitrate)
                .ThenBy(mf => mf.width).ToList();
            // A single MP4 is taken regardless of bitrate or width.
            if (mediaFiles.Count == 1)
            {
                _resolvedMediaFile = mediaFiles[0];
            }
            else if (mediaFiles.Count > 1)
            {
                foreach (var mediaFile in mediaFiles)
                {
                    // A bitrate of 0 comes from a missing or unparsable attribute, so width is
                    // tested instead; e.g. with files of bitrate 0 and width 640, bitrate 500, and
                    // bitrate 900, the first two fail and the 900 one is chosen.
                    if (mediaFile.bitrate != 0)
                    {
                        if (mediaFile.bitrate >= MIN_BITRATE)
                        {
                            _resolvedMediaFile = mediaFile;
                            break;
                        }
                    }
                    else
                    {
                        //check width
                        if (mediaFile.width >= MIN_WIDTH)
                        {
                            _resolvedMediaFile = mediaFile;
                            break;
                        }
                    }
                }
            }
            return _resolvedMediaFile != null;
        }
        public void InitTrackingUrls()
        {
            IEnumerable<VastEventType> enumValues = Enum.GetValues(typeof (VastEventType)).Cast<VastEventType>();
            foreach (var eventType in enumValues)
            {
                if (eventType == VastEventType.Unsupported)
                {
                    continue;
                }
                // Wrappers are merged in list order before the inline ad, and the first occurrence
                // of a URL keeps its place.
                trackingUrlsByType.Add(eventType, new List<string>());
                foreach (var wrapper in wrappers)
                {
                    CheckEventUrls(eventType, wrapper);
                }
                CheckEventUrls(eventType, inline);
            }
        }

        void CheckEventUrls(VastEventType eventType, VastData vastData)
        {
            // A null from GetEventUrls, or a null list on the VastData such as clickTrackingUris,
            // becomes an empty list.
            List<string> eventUrls = GetEventUrls(eventType, vastData) ?? new List<string>();
            List<string> trackingUrls = trackingUrlsByType[eventType];
            foreach (string eventUrl in eventUrls)
            {
                if (trackingUrls.IndexOf(eventUrl) == -1)
                {
                    trackingUrls.Add(eventUrl);
                }
            }
        }

        List<string> GetEventUrls(VastEventType eventType, VastData vastData)
        {
            // Progress events have at most one URI per VastData, taken from trackingUris; the
            // other types hand back the VastData's own lists, which CheckEventUrls only reads.
            switch (eventType)
            {
                case VastEventType.CreativeView:
                case VastEventType.Start:
                case VastEventType.Midpoint:
                case VastEventType.FirstQuartile:
                case VastEventType.SecondQuartile:
                case VastEventType.ThirdQuartile:
                case VastEventType.FourthQuartile:
                case VastEventType.Complete:
                    List<string> trackingUrls = new List<string>();
                    if (vastData.trackingUris.ContainsKey(eventType))
                    {
                        trackingUrls.Add(vastData.trackingUris[eventType]);
                    }
                    return trackingUrls;
                case VastEventType.Error:
                    return vastData.errorUris;
                case VastEventType.Impression:
                    return vastData.impressionUris;
                case VastEventType.ClickTracking:
                    return vastData.clickTrackingUris;
                default:
                    VertebraeLogger.LogWarning( string.Format("VastAdData encountered unsupported event type {0} while sorting through tracking event urls.", eventType) );
                    return null;
            }
        }
    }
}
