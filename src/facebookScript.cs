/*
 * Starts the Facebook SDK when the scene starts, shares links through it and opens the game's
 * page. If the SDK is not ready yet, Start calls FB.Init, and InitCallback then activates the app.
 * If it is already ready, the app is activated at once. Both share methods pass ShareCallback,
 * which only logs the result. openPageLink asks Android's package manager whether the Facebook app
 * is installed and picks the app's URI scheme or the web link to match.
 */
using UnityEngine;
using Facebook.Unity;
using UnityEngine.UI;
using System;

/// <summary>
/// The facebook script.
/// </summary>
public class facebookScript : SingletonMonoBehavior<facebookScript>
{
	//Home link
	string pageLink = "https://www.facebook.com/ExampleGamePage/";

	void Start()
	{
		if (!FB.IsInitialized)
		{
			// Registering OnHideUnity here means every later SDK overlay pauses and resumes the
			// game through it.
			FB.Init(InitCallback, OnHideUnity);
		}
		else
		{
			FB.ActivateApp();
		}
	}

	void ShareCallback(IShareResult result)
	{
		// A cancelled share is logged on the error path too, where Error may be empty.
		if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
		{
			Debug.Log("ShareLink Error: " + result.Error);
		}
		else if (!String.IsNullOrEmpty(result.PostId))
		{
			Debug.Log(result.PostId);
		}
		else
		{
			Debug.Log("ShareLink success!");
		}
	}

	private void InitCallback()
	{
		if (FB.IsInitialized)
		{
			FB.ActivateApp();
		}
		else
		{
			Debug.Log("Failed to Initialize the Facebook SDK");
		}
	}

	private void OnHideUnity(bool isGameShown)
	{
		if (!isGameShown)
		{
			// A time scale of 0 freezes time-scaled updates while SDK UI covers the game. On
			// return the scale is always set to 1, not to any earlier value.
			Time.timeScale = 0;
		}
		else
		{
			Time.timeScale = 1;
		}
	}

	public void Share()
	{
		FB.ShareLink(new Uri(pageLink), callback: ShareCallback);
	}

	/// <summary>
	/// Opens the share dialog
	/// </summary>
	public void Share2()
	{
		int level = 0;
		int earlistRound = 0;

		//畏光都市 Android
		string title = "畏光都市";
		string description = "我在畏光都市裡完成了第" + level + "關！快來玩吧！";
		// At 15 rounds or fewer, the message also reports the round count and replaces the plain
		// completion text.
		if (earlistRound <= 15)
		{
			description = "我在畏光都市裡只用了" + earlistRound + "回合就完成了第" + level + "關！快來挑戰吧！";
		}

		FB.ShareLink(new Uri("https://play.google.com/store/apps/details?id=com.example.game"), title, description, null, callback: ShareCallback);
	}

	public void openPageLink()
	{
		if (checkPackageAppIsPresent("com.facebook.katana"))
		{
			Application.OpenURL("fb://page/YOUR_FACEBOOK_PAGE_ID");
		}
		else
		{
			Application.OpenURL(pageLink);
		}
	}

	private bool checkPackageAppIsPresent(string package)
	{

		// Works only on Android. It calls through JNI to the current activity's PackageManager and
		// scans every installed package.
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject pm = currentActivity.Call<AndroidJavaObject>("getPackageManager");
		AndroidJavaObject list = pm.Call<AndroidJavaObject>("getInstalledPackages", 0);
		int count = list.Call<int>("size");
		for (int i = 0; i < count; i++)
		{
			AndroidJavaObject app = list.Call<AndroidJavaObject>("get", i);
			String packageNew = app.Get<String>("packageName");
			// Returns on the first package whose name compares equal. If none matches, the loop
			// ends and the method returns false.
			if (packageNew.CompareTo(package) == 0)
			{
				return true;
			}
		}
		return false;
	}
}
