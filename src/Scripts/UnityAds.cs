/*
 * Keeps one persistent rewarded-video helper across scenes. On Android, ShowVideo plays the
 * "rewardedVideo" placement when it is ready, and HandleAdResult records in Result whether the
 * viewer finished it. UiManager reads and clears that flag.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAds : MonoBehaviour
{
	public bool Result;
	public static UnityAds Instance
	{
		get;
		set;
	}
	void Start()
	{
		// A later copy simply returns: it is not destroyed, and Instance keeps the first.
		if (UnityAds.Instance != null)
		{
			return;
		}
		DontDestroyOnLoad(this.gameObject);
		UnityAds.Instance = this;
	}

	public void ShowVideo()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			if(Advertisement.IsReady())
			{
				 var options = new ShowOptions { resultCallback = HandleAdResult };
	            Advertisement.Show("rewardedVideo", options);
			}
		}

       
    }

    private void HandleAdResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("mormor Finished");
 				// Only a finished view sets the flag; a skipped or failed view clears it.
 				Result = true;
                break;
            case ShowResult.Skipped:
                Debug.Log("mormor Skipped");
				Result = false;
                break;
            case ShowResult.Failed:
                Debug.Log("mormor Failed");
				Result = false;
                break;
        }
    }

    public bool IsAdReady()
    {
        return Advertisement.IsReady("rewardedVideo");
    }
}
