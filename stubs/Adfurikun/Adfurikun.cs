// Stand-in for the Adfurikun SDK: custom-size banners and reward videos, no network. An app id is
// valid when it has the SDK's form, 24 hexadecimal digits; an empty or invalid one loads nothing.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdfurikunBannerAd
{
	public enum AndroidTransition { NONE }

	internal static bool ValidAppId(string id)
	{
		if (id == null || id.Length != 24) return false;
		foreach (char c in id) if (!System.Uri.IsHexDigit(c)) return false;
		return true;
	}
}

public class AdfurikunUtility : MonoBehaviour
{
	class CustomAd { public bool loaded, shown; }
	readonly List<CustomAd> customAds = new List<CustomAd>();

	/// <summary>Whether the custom-size ad at the index is on screen.</summary>
	public bool IsCustomAdShown(int index) { return index >= 0 && index < customAds.Count && customAds[index].shown; }

	public void addCustomSizeAd(string unitId, float x, float y, float w, float h, AdfurikunBannerAd.AndroidTransition transition, bool show)
	{
		var ad = new CustomAd { loaded = AdfurikunBannerAd.ValidAppId(unitId) };
		customAds.Add(ad);
		if (!ad.loaded) { Debug.Log("Adfurikun: custom-size ad " + (customAds.Count - 1) + " failed to load, invalid app id '" + unitId + "'"); return; }
		ad.shown = show;
		Debug.Log("Adfurikun: custom-size ad " + (customAds.Count - 1) + " added at (" + x + ", " + y + ") size " + w + "x" + h + (show ? ", shown" : ", hidden"));
	}

	public void showCustomSizeAd(int index) { SetShown(index, true); }
	public void hideCustomSizeAd(int index) { SetShown(index, false); }

	void SetShown(int index, bool show)
	{
		if (index < 0 || index >= customAds.Count) { Debug.Log("Adfurikun: no custom-size ad at index " + index); return; }
		if (!customAds[index].loaded) { Debug.Log("Adfurikun: custom-size ad " + index + " has nothing loaded"); return; }
		customAds[index].shown = show;
		Debug.Log("Adfurikun: custom-size ad " + index + (show ? " shown" : " hidden"));
	}
}

public class AdfurikunMovieRewardUtility : MonoBehaviour
{
	public enum ADF_MovieStatus { NOT_PREPARED, PREPARED_SUCCESS, START, COMPLETE, ERROR, CLOSE }

	/// <summary>The reward video's app id, as set in the scene.</summary>
	public string appID;
	/// <summary>The length of a video, in real seconds.</summary>
	public float movieSeconds = 30f;
	const string AdNetwork = "Adfurikun";

	GameObject srcObject;
	float endAt = -1f;

	/// <summary>Whether a video is playing now.</summary>
	public bool IsPlaying { get { return endAt >= 0; } }

	public void setMovieRewardSrcObject(GameObject obj)
	{
		srcObject = obj;
		Debug.Log("Adfurikun: reward callbacks go to " + obj.name);
		if (isPreparedMovieReward()) Send(ADF_MovieStatus.PREPARED_SUCCESS);
	}

	public bool isPreparedMovieReward() { return AdfurikunBannerAd.ValidAppId(appID) && !IsPlaying; }

	public void playMovieReward()
	{
		if (!isPreparedMovieReward()) { Debug.Log("Adfurikun: reward video not prepared"); Send(ADF_MovieStatus.NOT_PREPARED); return; }
		endAt = Time.unscaledTime + movieSeconds;
		Debug.Log("Adfurikun: reward video playing for " + movieSeconds + " s");
		Send(ADF_MovieStatus.START);
	}

	void Update()
	{
		if (endAt < 0 || Time.unscaledTime + 1e-4f < endAt) return;
		endAt = -1f;
		Debug.Log("Adfurikun: reward video ended");
		Send(ADF_MovieStatus.COMPLETE);
		Send(ADF_MovieStatus.CLOSE);
	}

	void Send(ADF_MovieStatus status)
	{
		if (srcObject == null) { Debug.Log("Adfurikun: " + status + ", no source object to tell"); return; }
		Engine.SendMessage(srcObject, "MovieRewardCallback", new ArrayList { (int)status, appID, AdNetwork });
	}
}
