/*
 * Creates one banner ad through the Reign ad manager at scene start, keeps it alive across scene
 * loads, and exposes static calls to show or hide it. Start measures the screen diagonal in
 * inches, fills a single AdDesc with settings for each platform, and passes it to
 * AdManager.CreateAd. The creation callback and the event callback both overwrite one status
 * string. Escape quits the app.
 */
using UnityEngine;
using Reign;

public class AdMob : MonoBehaviour {
	/// <summary>
	/// Static so ShowAd1 and HideAd1 can reach it without an instance; it stays null until Start
	/// calls CreateAd.
	/// </summary>
	private static Ad ad1;
	private string adStatusAd1;
	private double size;

	void Start() {
		
		// Keeps this object, and with it the ad and its callbacks, alive when a new scene loads.
		DontDestroyOnLoad(gameObject);
		
		// Pixels divided by dots per inch gives physical inches; the two sides feed the diagonal
		// below.
		float screenWidth = Screen.width / Screen.dpi;
		float screenHeight = Screen.height / Screen.dpi;
		size = Mathf.Sqrt(Mathf.Pow(screenWidth, 2) + Mathf.Pow(screenHeight, 2));
	
		adStatusAd1 = "none";

		AdDesc adDesc = new AdDesc();

		// all
		adDesc.Testing = false;
		// The ad is created hidden and stays hidden until ShowAd1 is called.
		adDesc.Visible = false;
		adDesc.EventCallback = adEventAd1;

		// Editor only
		adDesc.Editor_AdAPI = AdAPIs.EditorTestAd;
		adDesc.Editor_AdGravity = AdGravity.Bottom;
		adDesc.Editor_AdWidth = 320;
		adDesc.Editor_AdHeight = 50;
		adDesc.Editor_MillennialMediaAdvertising_APID = "";
		adDesc.Editor_MillennialMediaAdvertising_AdGravity = AdGravity.Bottom;
		adDesc.Editor_GuiAdScale = 1.0f;

		// Windows 8 only
		adDesc.Win8_AdAPI = AdAPIs.MicrosoftAdvertising;
		adDesc.Win8_MicrosoftAdvertising_ApplicationID = "";
		adDesc.Win8_MicrosoftAdvertising_UnitID = "";
		adDesc.Win8_MicrosoftAdvertising_AdGravity = AdGravity.Bottom;
		adDesc.Win8_MicrosoftAdvertising_AdSize = Win8_MicrosoftAdvertising_AdSize.Size300x50;

		// Windows Phone 8
		adDesc.WP8_AdAPI = AdAPIs.MicrosoftAdvertising;
		adDesc.WP8_MicrosoftAdvertising_ApplicationID = "";
		adDesc.WP8_MicrosoftAdvertising_UnitID = "";
		adDesc.WP8_MicrosoftAdvertising_AdGravity = AdGravity.Bottom;
		adDesc.WP8_MicrosoftAdvertising_AdSize = WP8_MicrosoftAdvertising_AdSize.Size480x80;
		adDesc.WP8_AdMob_UnitID = "";
		adDesc.WP8_AdMob_AdGravity = AdGravity.Bottom;
		adDesc.WP8_AdMob_AdSize = WP8_AdMob_AdSize.Banner;

		// BlackBerry 10
		adDesc.BB10_AdAPI = AdAPIs.BlackBerryAdvertising;
		adDesc.BB10_BlackBerryAdvertising_ZoneID = "";
		adDesc.BB10_BlackBerryAdvertising_AdGravity = AdGravity.Bottom;
		adDesc.BB10_BlackBerryAdvertising_AdSize = BB10_BlackBerryAdvertising_AdSize.Size320x53;
		adDesc.BB10_MillennialMediaAdvertising_APID = "";
		adDesc.BB10_MillennialMediaAdvertising_AdGravity = AdGravity.Bottom;
		adDesc.BB10_GuiAdScale = 2.0f;

		// iOS only
		adDesc.iOS_AdAPI = AdAPIs.AdMob;
		adDesc.iOS_iAd_AdGravity = AdGravity.Bottom;
		adDesc.iOS_AdMob_AdGravity = AdGravity.Bottom;
		adDesc.iOS_AdMob_UnitID = "ca-app-pub-0000000000000000/0000000000";
		adDesc.iOS_AdMob_AdSize = iOS_AdMob_AdSize.Banner;

		// Android only
		adDesc.Android_AdAPI = AdAPIs.AdMob;
		adDesc.Android_AdMob_UnitID = "ca-app-pub-0000000000000000/1111111111";
		adDesc.Android_AdMob_AdGravity = AdGravity.Bottom;

		// A diagonal of 6 inches or more gets a smart banner; for example 1080x1920 at 480 dpi is
		// 2.25 by 4 inches, about 4.6 diagonal, so it gets Banner.
		if ( size >= 6 )
		{
			adDesc.Android_AdMob_AdSize = Android_AdMob_AdSize.SmartBanner;
		}
		else
		{
			adDesc.Android_AdMob_AdSize = Android_AdMob_AdSize.Banner;
		}

		adDesc.Android_AmazonAds_ApplicationKey = "";
		adDesc.Android_AmazonAds_AdSize = Android_AmazonAds_AdSize.Size320x50;
		adDesc.Android_AmazonAds_AdGravity = AdGravity.Bottom;

		// Create ad #1
		ad1 = AdManager.CreateAd(adDesc, adCreatedCallbackAd1);
	}

	private void adCreatedCallbackAd1(bool succeeded) {
		adStatusAd1 = succeeded ? "Ads Succeded" : "Ads Failed";
	}

	private void adEventAd1(AdEvents adEvent, string eventMessage) {
		switch (adEvent) {
		case AdEvents.Refreshed:
			adStatusAd1 = "Refreshed";
			break;
		case AdEvents.Clicked:
			adStatusAd1 = "Clicked";
			break;
		case AdEvents.Error:
			adStatusAd1 = "Error: " + eventMessage;
			break;
		}
	}

	/// <summary>
	/// Must not be called before Start has assigned ad1, or the property access fails.
	/// </summary>
	static public void ShowAd1() {
		ad1.Visible = true;
	}
	
	static public void HideAd1() {
		ad1.Visible = false;
	}

	void OnGUI() {

	}

	void Update() {
		if(Input.GetKeyUp(KeyCode.Escape)) {
			ApplicationEx.Quit();
		}
	}
}
