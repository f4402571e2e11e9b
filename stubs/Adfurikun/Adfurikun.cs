// Stand-in for the Adfurikun SDK: custom-size banners and reward videos, no network.
using System;
using UnityEngine;

public class AdfurikunBannerAd
{
	public enum AndroidTransition { NONE }
}

public class AdfurikunUtility : MonoBehaviour
{
	public void addCustomSizeAd(string unitId, float x, float y, float w, float h, AdfurikunBannerAd.AndroidTransition transition, bool show) { throw new NotImplementedException("The game starts: host, title and story scenes, ads, share and sign-in"); }
	public void showCustomSizeAd(int index) { throw new NotImplementedException("The game starts: host, title and story scenes, ads, share and sign-in"); }
	public void hideCustomSizeAd(int index) { throw new NotImplementedException("The game starts: host, title and story scenes, ads, share and sign-in"); }
}

public class AdfurikunMovieRewardUtility : MonoBehaviour
{
	public enum ADF_MovieStatus { NOT_PREPARED, PREPARED_SUCCESS, START, COMPLETE, ERROR, CLOSE }
	public void setMovieRewardSrcObject(GameObject obj) { throw new NotImplementedException("The game starts: host, title and story scenes, ads, share and sign-in"); }
	public void playMovieReward() { throw new NotImplementedException("The game starts: host, title and story scenes, ads, share and sign-in"); }
	public bool isPreparedMovieReward() { throw new NotImplementedException("The game starts: host, title and story scenes, ads, share and sign-in"); }
}
