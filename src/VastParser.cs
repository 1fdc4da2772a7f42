/*
 * Turns a VAST XML string into a VastData object. Parse reads the first Ad element and decides
 * from its first child whether it is an InLine or a Wrapper ad. That element name becomes the base
 * path for every later query. Tracking, click and media file data come from each Creative that has
 * a Linear child, and media files are read only for InLine ads. The helpers turn missing nodes or
 * attributes into empty strings, so absent optional elements yield empty values rather than
 * exceptions.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using Vertebrae.Internal;

// ReSharper disable once CheckNamespace
public class VastParser
{
    public VastParser() { }
    
    public static VastData Parse(string xml)
    {
        var xmlDocument = new XmlDocument();
        // With no resolver, LoadXml does not fetch external DTDs or entities referenced by the
        // document; malformed XML still throws from LoadXml.
        xmlDocument.XmlResolver = null;
        xmlDocument.LoadXml(xml);
        
        var vastData = new VastData();
        // The path is relative to the document, so only the first Ad under a root VAST element is
        // read and any further Ad elements are ignored.
        var vastAd = xmlDocument.SelectSingleNode("VAST/Ad");
        if(vastAd == null)
        {
            VertebraeLogger.LogDeveloper("Received empty VAST File");
            return null;
        }

        // The name of the Ad's first child gives the type, e.g. InLine or Wrapper; any other first
        // child, such as a comment node, gives None.
        vastData.adType = GetNodeType(vastAd.FirstChild.Name);
        //wrapper
        if (vastData.adType == VastAdType.Wrapper)
        {
            // Only wrappers carry the URI of the next VAST document, so for InLine ads
            // vastAdTagUri stays unset.
            vastData.vastAdTagUri = ParseNodeValue(vastAd.SelectSingleNode("Wrapper/VASTAdTagURI"));
        }

        // The enum name doubles as the element name, so a None type builds paths like
        // None/AdSystem that match nothing and leave the fields empty.
        string baseNode = vastData.adType.ToString();

        //base
        vastData.adSystem = ParseNodeValue(vastAd.SelectSingleNode( string.Format("{0}/AdSystem",baseNode) ));
        vastData.adTitle = ParseNodeValue(vastAd.SelectSingleNode( string.Format("{0}/AdTitle", baseNode)));

        //Error
        vastData.errorUris = new List<string>();
        XmlNodeList errorNode = vastAd.SelectNodes(string.Format("{0}/Error",baseNode));
        if (errorNode != null)
        {
            foreach (XmlNode error in errorNode)
            {
                vastData.errorUris.Add(ParseNodeValue(error));
            }
        }

        //Impression
        vastData.impressionUris = new List<string>();
        XmlNodeList impressionNode = vastAd.SelectNodes(string.Format("{0}/Impression",baseNode));
        if (impressionNode != null)
        {
            foreach (XmlNode impression in impressionNode)
            {
                vastData.impressionUris.Add(ParseNodeValue(impression));
            }
        }

        //MediaFiles
        vastData.mediaFiles = new List<VastMediaFile>();

        vastData.trackingUris = new Dictionary<VastEventType, string>();
        XmlNodeList mediaFilesXml = vastAd.SelectNodes(string.Format("{0}/Creatives/Creative",baseNode));
        // Creatives without a Linear child are skipped entirely.
        foreach (XmlNode creative in mediaFilesXml)
        {
            XmlNode linear = creative.SelectSingleNode("Linear");
            if (linear == null)
            {
                continue;
            }

            // The .// prefix finds Tracking elements at any depth below Linear.
            XmlNodeList trackingNode = linear.SelectNodes(".//Tracking");
            if (trackingNode != null && trackingNode.Count > 0)
            {
                foreach (XmlNode track in trackingNode)
                {
                    VastEventType type = GetTrackingEvent(ParseAttribute(track, "event"));
                    if (type == VastEventType.Unsupported)
                    {
                        continue;
                    }
                    // Only the first URI for each event type is kept, and later duplicates across
                    // all creatives are dropped.
                    if (!vastData.trackingUris.ContainsKey(type))
                    {
                        string uri = ParseNodeValue(track);
                        vastData.trackingUris.Add(type, uri);
                    }
                }
            }

            // The list is created anew for each Linear creative, so after the loop it holds only
            // the last Linear creative's ClickTracking URIs, and if no creative has Linear it
            // stays null.
            vastData.clickTrackingUris = new List<String>();
            XmlNodeList clickTrackingNode = linear.SelectNodes(".//ClickTracking");
            if (clickTrackingNode != null && clickTrackingNode.Count > 0)
            {
                foreach (XmlNode clickTrack in clickTrackingNode)
                {
                    vastData.clickTrackingUris.Add(ParseNodeValue(clickTrack));
                }
            }

            XmlNode clickThroughNode = linear.SelectSingleNode(".//ClickThrough");
            if (clickThroughNode != null)
            {
                vastData.clickThroughUri = ParseNodeValue(clickThroughNode);
            }
    
            // Found single Linear Creative <-- required for Unity players
            if (vastData.adType == VastAdType.InLine)
            {
                //skipOffset
                string skipOffset = ParseAttribute(linear, "skipoffset");
                //Duration
                string duration = ParseNodeValue(linear.SelectSingleNode("Duration"));

                TimeSpan vastDuration;
                // A failed parse leaves TimeSpan.Zero; for example 00:00:15 parses to 15 seconds,
                // which is stored on every media file of this creative.
                TimeSpan.TryParse(duration, out vastDuration);

                float skipOffsetFloat;
                // Only a plain number parses here; a clock-style offset such as 00:00:05 fails and
                // leaves 0.
                float.TryParse(skipOffset, out skipOffsetFloat);

                // MediaFiles
                XmlNodeList mediaFiles = creative.SelectNodes("Linear/MediaFiles/MediaFile");
                foreach (XmlNode mediaFile in mediaFiles)
                {
                    string uri = ParseNodeValue(mediaFile);
                    string delivery = ParseAttribute(mediaFile, "delivery");
                    string type = ParseAttribute(mediaFile, "type");
                    int bitrate;
                    // Missing or non-numeric attributes fall back to 0 for the integers and false
                    // for scalable.
                    int.TryParse(ParseAttribute(mediaFile, "bitrate"), out bitrate);
                    int width;
                    int.TryParse(ParseAttribute(mediaFile, "width"), out width);
                    int height;
                    int.TryParse(ParseAttribute(mediaFile, "height"), out height);
                    bool scalable;
                    bool.TryParse(ParseAttribute(mediaFile, "scalable"), out scalable);

                    vastData.mediaFiles.Add( new VastMediaFile(uri, delivery, type, bitrate, width, height, scalable, vastDuration, skipOffsetFloat) );
                }
            }
        }
        return vastData;
    }

    static VastAdType GetNodeType(string nodeName)
    {
        if (nodeName == VastAdType.InLine.ToString())
        {
            return VastAdType.InLine;
        }
        if(nodeName == VastAdType.Wrapper.ToString())
        {
            return VastAdType.Wrapper;
        }
        return VastAdType.None;
    }

    private static readonly Dictionary<string, int> TRACKING_EVENT_DICT = new Dictionary<string, int>()
    {
        {"creativeView",4},
        {"start",5},
        {"midpoint",6},
        {"firstQuartile",7},
        {"thirdQuartile",8},
        {"fourthQuartile",9},
        {"complete",10}
    };


    /// <summary>
    /// Maps a tracking event attribute to the enum; unknown names are logged and returned as
    /// Unsupported, which Parse skips.
    /// </summary>
    static VastEventType GetTrackingEvent(string eventString)
    {
        switch (eventString)
        {
            case "creativeView":
                    return VastEventType.CreativeView;
            case "start":
                return VastEventType.Start;
            case "midpoint":
                return VastEventType.Midpoint;
            case "firstQuartile":
                return VastEventType.FirstQuartile;
            case "thirdQuartile":
                return VastEventType.ThirdQuartile;
            case "fourthQuartile":
                return VastEventType.FourthQuartile;
            case "complete":
                return VastEventType.Complete;
        }
        VertebraeLogger.LogDebug( string.Format("VastParser encountered unsupported event type {0}",eventString) );
        return VastEventType.Unsupported;
    }

    /// <summary>
    /// Looks for an exact, case-sensitive name match and returns an empty string when the attribute
    /// is absent, so the callers' TryParse calls fall back to their defaults.
    /// </summary>
    static string ParseAttribute(XmlNode xmlNode, string attributeName)
    {
        foreach (XmlAttribute attribute in xmlNode.Attributes)
        {
            if (attribute.Name.Equals(attributeName))
            {
                return attribute.Value;
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Returns the value of the node's first child, i.e. its text or CDATA content; a null node, an
    /// empty element or one whose first child is an element gives an empty string.
    /// </summary>
    static string ParseNodeValue(XmlNode node)
    {
        if (node != null && node.FirstChild != null && node.FirstChild.Value != null)
        {
            return node.FirstChild.Value;
        }

        return string.Empty;
    }

    /// <summary>
    /// Builds a one-line description of the node's name, type, attributes and first-child value in
    /// a StringBuilder.
    /// </summary>
    static void ParseNode(XmlNode node)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(String.Format("name: {0} | type: {1} ", node.Name, node.NodeType));
        if (node.Attributes != null && node.Attributes.Count > 0)
        {
            sb.Append("| attributes: ");
            foreach (XmlAttribute attribute in node.Attributes)
            {
                sb.Append(String.Format(" {0}={1} ", attribute.Name, attribute.Value));
            }
        }

        if (node.FirstChild != null && node.FirstChild.Value != null)
        {
            sb.Append(String.Format( "| value: {0}", node.FirstChild.Value ));
        }
    }
}
