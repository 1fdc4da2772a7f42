// Stand-in for the Vertebrae ad SDK (not the SDK's code): the VAST data types the parser fills, the
// logger, and an AdManager that has no ad server to ask, so validation always succeeds.
using System;
using System.Collections.Generic;
using UnityEngine;
using Vertebrae.Interface;

namespace Vertebrae.Internal
{
	public enum VastAdType { None, InLine, Wrapper }

	public enum VastEventType
	{
		Unsupported, Error, Impression, ClickTracking, CreativeView, Start, Midpoint,
		FirstQuartile, SecondQuartile, ThirdQuartile, FourthQuartile, Complete
	}

	public class VastMediaFile
	{
		public string mediaURI, delivery, type;
		public int bitrate, width, height;
		public bool scalable;
		public TimeSpan duration;
		public float skipOffset;

		public VastMediaFile(string uri, string delivery, string type, int bitrate, int width, int height, bool scalable, TimeSpan duration, float skipOffset)
		{
			mediaURI = uri;
			this.delivery = delivery;
			this.type = type;
			this.bitrate = bitrate;
			this.width = width;
			this.height = height;
			this.scalable = scalable;
			this.duration = duration;
			this.skipOffset = skipOffset;
		}
	}

	public class VastData
	{
		public VastAdType adType;
		public string vastAdTagUri, adSystem, adTitle, clickThroughUri;
		public List<string> errorUris, impressionUris, clickTrackingUris;
		public List<VastMediaFile> mediaFiles;
		public Dictionary<VastEventType, string> trackingUris;
	}

	public static class VertebraeLogger
	{
		public static void LogDeveloper(string message) { Debug.Log(message); }
		public static void LogDebug(string message) { Debug.Log(message); }
		public static void LogWarning(string message) { Debug.LogWarning(message); }
	}

	public delegate void GenericHandler();
	public delegate void PlacementUpdateHandler(bool isSandbox);
	public delegate void AdUnitReadyHandler(AdUnit adUnit);

	public class AdUnit { }

	public class PlacementAccessor
	{
		public Placement placement;
		public PlacementUpdateHandler placementUpdate;
		public AdUnitReadyHandler adUnitReady;
		public GenericHandler deactivate;

		public PlacementAccessor(Placement placement, PlacementUpdateHandler placementUpdate, AdUnitReadyHandler adUnitReady, GenericHandler deactivate)
		{
			this.placement = placement;
			this.placementUpdate = placementUpdate;
			this.adUnitReady = adUnitReady;
			this.deactivate = deactivate;
		}
	}

	/// <summary>
	/// Lives on its own object. Initialize starts validation, which finishes on the next frame;
	/// every change of currentState raises StateChanged.
	/// </summary>
	public class AdManager : UnityEngine.MonoBehaviour
	{
		public enum AdManagerState { NotValidated, Validating, Validated, FatalError }

		public const int VertebraeLayer = 8;

		static AdManager instance;
		AdManagerState state = AdManagerState.NotValidated;

		public event GenericHandler StateChanged;

		public static AdManager Instance
		{
			get
			{
				if (instance == null) instance = new GameObject("AdManager").AddComponent<AdManager>();
				return instance;
			}
		}

		public AdManagerState currentState
		{
			get { return state; }
			set
			{
				if (state == value) return;
				state = value;
				if (StateChanged != null) StateChanged();
			}
		}

		public void Initialize() { currentState = AdManagerState.Validating; }

		void Update()
		{
			if (currentState == AdManagerState.Validating) currentState = AdManagerState.Validated;
		}
	}
}

namespace Vertebrae.Interface
{
	using Vertebrae.Internal;

	/// <summary>A placement as the SDK ships one: once validated it holds its accessor.</summary>
	public class AdPlacement : Placement
	{
		public PlacementAccessor accessor;

		protected override void FinishInitialization() { accessor = ToAccessor(); }

		protected override void HandleAdUnitReady(AdUnit adUnit) { OnAssetReady(); }
	}
}
