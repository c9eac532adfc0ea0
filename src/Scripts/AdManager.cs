/*
 * Keeps the first AdManager across scene loads as the shared Instance and passes banner and video
 * requests to Unity Ads. The video is shown only when its placement is ready.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour
{
	public static AdManager Instance
	{
		get;
		set;
	}

	void Start()
	{
		if (AdManager.Instance != null)
		{
			return;
		}
		DontDestroyOnLoad(this.gameObject);
		AdManager.Instance = this;
	}

	public void ShowBanner()
	{
		Advertisement.Banner.Show("banner");
	}

	public void HideBanner()
	{
		Advertisement.Banner.Hide();
	}

	public void ShowVideo()
	{
		if (Advertisement.IsReady("video"))
		{
			Advertisement.Show("video");
		}
	}
}
