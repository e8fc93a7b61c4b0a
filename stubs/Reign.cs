// Stand-in for the Reign ad service, which can't be reached here: only the members that AdMob.cs
// sets. It makes the Android ad that AdMob asks for and prints what a player would see of it.
using System;
using UnityEngine;

namespace Reign {
	public enum AdAPIs { EditorTestAd, MicrosoftAdvertising, BlackBerryAdvertising, AdMob }
	public enum AdGravity { Bottom }
	public enum AdEvents { Refreshed, Clicked, Error }
	public enum Win8_MicrosoftAdvertising_AdSize { Size300x50 }
	public enum WP8_MicrosoftAdvertising_AdSize { Size480x80 }
	public enum WP8_AdMob_AdSize { Banner }
	public enum BB10_BlackBerryAdvertising_AdSize { Size320x53 }
	public enum iOS_AdMob_AdSize { Banner }
	public enum Android_AdMob_AdSize { Banner, SmartBanner }
	public enum Android_AmazonAds_AdSize { Size320x50 }

	public class AdDesc {
		public bool Testing, Visible;
		public Action<AdEvents, string> EventCallback;
		public AdAPIs Editor_AdAPI, Win8_AdAPI, WP8_AdAPI, BB10_AdAPI, iOS_AdAPI, Android_AdAPI;
		public AdGravity Editor_AdGravity, Editor_MillennialMediaAdvertising_AdGravity, Win8_MicrosoftAdvertising_AdGravity,
			WP8_MicrosoftAdvertising_AdGravity, WP8_AdMob_AdGravity, BB10_BlackBerryAdvertising_AdGravity,
			BB10_MillennialMediaAdvertising_AdGravity, iOS_iAd_AdGravity, iOS_AdMob_AdGravity, Android_AdMob_AdGravity,
			Android_AmazonAds_AdGravity;
		public int Editor_AdWidth, Editor_AdHeight;
		public float Editor_GuiAdScale, BB10_GuiAdScale;
		public string Editor_MillennialMediaAdvertising_APID, Win8_MicrosoftAdvertising_ApplicationID, Win8_MicrosoftAdvertising_UnitID,
			WP8_MicrosoftAdvertising_ApplicationID, WP8_MicrosoftAdvertising_UnitID, WP8_AdMob_UnitID, BB10_BlackBerryAdvertising_ZoneID,
			BB10_MillennialMediaAdvertising_APID, iOS_AdMob_UnitID, Android_AdMob_UnitID, Android_AmazonAds_ApplicationKey;
		public Win8_MicrosoftAdvertising_AdSize Win8_MicrosoftAdvertising_AdSize;
		public WP8_MicrosoftAdvertising_AdSize WP8_MicrosoftAdvertising_AdSize;
		public WP8_AdMob_AdSize WP8_AdMob_AdSize;
		public BB10_BlackBerryAdvertising_AdSize BB10_BlackBerryAdvertising_AdSize;
		public iOS_AdMob_AdSize iOS_AdMob_AdSize;
		public Android_AdMob_AdSize Android_AdMob_AdSize;
		public Android_AmazonAds_AdSize Android_AmazonAds_AdSize;
	}

	public class Ad {
		AdDesc desc;
		bool visible;

		internal Ad(AdDesc desc) {
			this.desc = desc;
			visible = desc.Visible;
		}

		/// <summary>An ad that is shown is refreshed and says so to the desc's EventCallback.</summary>
		public bool Visible {
			get { return visible; }
			set {
				if (value == visible) return;
				visible = value;
				Engine.Log("ad: " + (value ? "shown" : "hidden"));
				if (value && desc.EventCallback != null) desc.EventCallback(AdEvents.Refreshed, "");
			}
		}
	}

	public static class AdManager {
		/// <summary>Makes the ad from the Android settings, as on the Android phone this game is for.</summary>
		public static Ad CreateAd(AdDesc desc, Action<bool> createdCallback) {
			Ad ad = new Ad(desc);
			Engine.Log("ad: " + desc.Android_AdAPI + " " + desc.Android_AdMob_AdSize + " at " + desc.Android_AdMob_AdGravity + ", " + (desc.Visible ? "shown" : "hidden"));
			createdCallback(true);
			return ad;
		}
	}
}

// Outside the namespace: GameController calls it with UnityEngine alone.
public static class ApplicationEx {
	public static void Quit() {
		Application.Quit();
	}
}
