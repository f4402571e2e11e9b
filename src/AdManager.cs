/*
 * Keeps one persistent ad controller: a top banner and an interstitial through Google Mobile Ads,
 * plus a custom-size banner and rewarded video through the Adfurikun utilities found on child
 * objects. Start loads the first interstitial, and each close reloads it. While an interstitial is
 * open the BGM is paused; on close it is resumed and, half a second later, a banner is brought
 * back if none is shown. A failed load or the user leaving the app also brings the banner back
 * when none is shown. Rewarded video results are reported through DougaOK and DougaClose on the
 * player data singleton, which MovieRewardPlay clears before playing.
 */
using UnityEngine;
using System.Collections;

using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using GoogleMobileAds.Mediation;


public class AdManager : SingletonMonoBehaviour<AdManager> {
	
	// バナー設定
	public string Android_Banner;		// バナーユニットID

	// インターステシャル設定
	public string Android_Interstitial;	// インターステシャルユニットID

	// 5.5インチ専用バナー設定
	public string Android_CustomBanner_Adfuri;	// カスタムバナーユニットID(アドフリ)

	public string ios_Banner;		// バナーユニットID
	public string ios_Interstitial;	// インターステシャルユニットID
	public string ios_CustomBanner_Adfuri;	// カスタムバナーユニットID(アドフリ)

	private InterstitialAd interstitial;
	private AdRequest request;
	
	private BannerView bannerView;
	/// <summary>
	/// True only between an interstitial closing and the reload that follows, telling
	/// RequestInterstitial to destroy the closed ad first.
	/// </summary>
	private bool is_close_interstitial;
	/// <summary>
	/// Tracks whether a banner was created and not hidden since; ShowBanner, HideBanner and the ad
	/// handlers use it so at most one banner exists.
	/// </summary>
	private bool banner_flg;

	private BannerView custom_bannerView;

	public string[] TestDeviceID;		// テスト端末設定

	private AdfurikunUtility AdfurikunSc;		// アドフリ共通設定
	private AdfurikunMovieRewardUtility AdfuriMovieU;	// アドフリ動画リワード設定
	private bool InitMovieFlg;
	/// <summary>
	/// Lets ShowCustomBanner add the custom-size ad only on its first call.
	/// </summary>
	private bool CustomBannerFirst;
	private PlayerDataManagerScript PDataMSc;
	
	/// <summary>
	/// Set only when an interstitial opens, so the close handler resumes BGM only if this class
	/// paused it.
	/// </summary>
	private bool BGMPauseFlg;

	void Awake(){

		// 常に一つのみゲームオブジェクト作成
		if (this != SingletonMonoBehaviour<AdManager>.Instance) {
			Destroy (this.gameObject);
			return;
		}

		DontDestroyOnLoad (this);

	}

	void Start () {

		BGMPauseFlg = false;

		// 起動時の初期化
		is_close_interstitial = false;
		banner_flg = false;
		InitMovieFlg = false;
		CustomBannerFirst = false;

		// プレイヤーデータセーブ
		PDataMSc = SingletonMonoBehaviour<PlayerDataManagerScript>.Instance;
	
		// 画面にアドフリバナーのときは以下が必要
		// アドフリ
		AdfurikunSc = this.gameObject.transform.FindChild("AdfurikunUtility").gameObject.GetComponent<AdfurikunUtility>();

		// 動画リワードのシーンプレハブ
		AdfuriMovieU = this.gameObject.transform.FindChild("AdfurikunMovieRewardUtility").gameObject.GetComponent<AdfurikunMovieRewardUtility>();



		// インターステシャルのロード
		RequestInterstitial();

	}


	void Update(){

		// 動画リワードオブジェクト指定
		if (InitMovieFlg == false) {
			// Runs on the first frame, after Start has found AdfuriMovieU, and hands it this
			// GameObject once.
			AdfuriMovieU.setMovieRewardSrcObject (this.gameObject);
			InitMovieFlg = true;
		}

	}

	/// <summary>
	/// テストデバイスリスト追加
	/// </summary>
	void AddTestDevice(AdRequest request){

		// Every request lists the simulator plus each ID in TestDeviceID; the array must be
		// non-null or the loop throws.
		request.TestDevices.Add("SIMULATOR");

		for (int i = 0; i < TestDeviceID.Length; i++) {
			request.TestDevices.Add (TestDeviceID [i]);
		}
	}

	/// <summary>
	/// 5.5インチ専用バナー読み込み設定(非表示も一緒に)
	/// </summary>
	void ReadCustomBanner(bool	viewflg){

		string	unitID = Android_CustomBanner_Adfuri;
		float	dpi		 = 1.0f;
		// Converts pixels to density-independent units: a 1080-pixel-wide screen at 480 dpi gives
		// dpi 3 and log_w 360.
		dpi = Screen.dpi / 160.0f;
		
		float	log_w = Screen.width / dpi;
		float	log_h = Screen.height / dpi;
		
		float	w, h;
		float	x = 0;
		float	y = 0;
		
		w = log_w;
		// Traced: log_w 360 keeps w at 360 and gives h 300; log_w 240 raises w to 300, and 300 ×
		// 0.8333333 falls just under 250, so the next check sets h to 250.
		if (w < 300) {		// 横幅は最低300は確保
			w = 300;
		}
		h = w * 0.8333333f;		// 標準アスペクト比
		if (h < 250) {		// 250未満なら250に強制
			h = 250;
		}
		
		x = 0;									// 表示のx座標
		// Unlike w and h, y is in pixels: 55% of the height, e.g. 1056 on a 1920-pixel screen.
		y = Screen.height * 0.55f;		// 表示のy座標
		
		
		// 設定してみる
		AdfurikunSc.addCustomSizeAd( unitID, x, y, w, h, AdfurikunBannerAd.AndroidTransition.NONE, viewflg);		// bool	viewflg	true:表示 false:非表示
		

	}
	
	/// <summary>
	/// 5.5インチ専用バナー表示
	/// </summary>
	public void	ShowCustomBanner(){
		
		// 表示(指定番号を表示everytime)
		AdfurikunSc.showCustomSizeAd( 0);
		
		// カスタムサイズで始めてのときのみ
		// 表示ありで読み込ませる
		if (CustomBannerFirst == false) {
			// The first call adds the ad with viewflg true so it appears once loaded; later calls
			// rely only on showCustomSizeAd(0).
			ReadCustomBanner (true);
			CustomBannerFirst = true;
		}
		
		
	}
	
	/// <summary>
	/// 5.5インチ専用バナー非表示
	/// </summary>
	public void	HideCustomBanner(){
		
		// 非表示(指定番号を非表示)
		AdfurikunSc.hideCustomSizeAd( 0);
		
	}
	
	
	
	/// <summary>
	/// 通常Adbanner表示
	/// </summary>
	public void ShowBanner(){

		// Destroys the existing banner first, so repeated calls never leave two BannerViews alive.
		if (banner_flg) {
			HideBanner();
		}


		// Android

		string adUnitId = Android_Banner;
		// Create a 320x50 banner at the top of the screen.
		bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);
		
		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder().Build();
		AddTestDevice (request);
		
		// Load the banner with the request.
		bannerView.LoadAd(request);

		banner_flg = true;
	}

	/// <summary>
	/// 通常Adbanner非表示
	/// </summary>
	public void HideBanner(){
		banner_flg = false;
		// bannerView is not cleared after Destroy, so this check only matters before the first
		// ShowBanner.
		if (bannerView != null) {
			bannerView.Destroy ();
		}
	}

	/// <summary>
	/// 通常Adbanner表示状態を返す
	/// </summary>
	public bool	CheckBanner(){
		
		return	banner_flg;
	}


	/// <summary>
	/// インターステシャルリクエスト
	/// </summary>
	public void	RequestInterstitial(){

		string adUnitId;

		adUnitId = Android_Interstitial;

		// The previous ad is destroyed only when this call follows a close; on the first call from
		// Start interstitial is still null.
		if (is_close_interstitial) {
			interstitial.Destroy ();
		}

		// リクエスト設定
		interstitial = new InterstitialAd (adUnitId);
		request = new AdRequest.Builder().Build ();
		AddTestDevice (request);
		interstitial.LoadAd (request);

		// イベントリスナー登録
		interstitial.OnAdClosed += HandleOnAdClosed;				// 広告を閉じたときに呼ばれる。(再生終了時もこの後呼ばれる)
		interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;			// 広告(から)の読み込みに失敗したときに呼ばれる。
		interstitial.OnAdLeavingApplication += HandleOnAdLeavingApplication;	// ユーザーがアプリを抜けていった時などに呼ばれる。
		interstitial.OnAdLoaded += HandleOnAdLoaded;				// 広告(から)の読み込みが完了したときに呼ばれる。
		interstitial.OnAdOpening += HandleOnAdOpening;				// 広告出現時に呼ばれる。

		is_close_interstitial = false;

	}


	/// <summary>
	/// インターステシャル表示試行
	/// </summary>
	public bool ShowInterstitial(){
		
		// Returns false and shows nothing while the ad has not finished loading.
		bool show_flg = false;

		// インターステシャルを表示する
		if (interstitial.IsLoaded ()) {
			interstitial.Show ();
			show_flg = true;
		}

		return	show_flg;
	}


	// 全面広告表示開始
	void HandleOnAdOpening (object sender, EventArgs e)
	{
		print ("全面広告  HandleOnAdOpening");
		// Records that this handler paused the BGM so HandleOnAdClosed knows to resume it.
		BGMPauseFlg = true;
		SingletonMonoBehaviour<SoundManager>.Instance.PauseBGM ();

	}

	// 動画読み込み完了
	void HandleOnAdLoaded (object sender, EventArgs e)
	{
		print ("全面広告 動画読み込み完了 HandleOnAdLoaded");
	}


	// 動画読み込み失敗
	void HandleOnAdFailedToLoad (object sender, AdFailedToLoadEventArgs e)
	{
		print ("全面広告 動画読み込み失敗 HandleOnAdFailedToLoad");
		if(!CheckBanner()){
			ShowBanner ();
		}
	}


	// 閉じたよね
	void HandleOnAdClosed (object sender, EventArgs e)
	{
		print ("全面広告 閉じたよ HandleOnAdClosed");
		// Set before RequestInterstitial so the closed ad is destroyed before the next one is
		// created.
		is_close_interstitial = true;
		RequestInterstitial ();

		if (BGMPauseFlg) {
			SingletonMonoBehaviour<SoundManager>.Instance.UnPauseBGM ();
			BGMPauseFlg = false;
			// After 0.5 seconds the coroutine shows a banner only if none has been shown in the
			// meantime.
			StartCoroutine (ShowBannerCoroutine ());
		}
	}

	IEnumerator ShowBannerCoroutine(){
		yield return new WaitForSeconds (0.5f);
		// 通常バナー表示中でなければバナー表示
		if (!CheckBanner ()) {
			print ("ShowBannerCoroutine ShowBanner");
			ShowBanner ();
		}
		
	}
	
	// アプリケーションの外で広告に起因するユーザ アクションが発生した時
	void HandleOnAdLeavingApplication (object sender, EventArgs e)
	{
		print ("全面広告  HandleOnAdLeavingApplication");
		if(!CheckBanner()){
			ShowBanner ();
		}
	}


	/// <summary>
	/// 動画リワード再生
	/// </summary>
	public void MovieRewardPlay(){
		// Both flags are cleared before playback; MovieRewardCallback sets them again as status
		// events arrive.
		PDataMSc.DougaOK = false;
		PDataMSc.DougaClose = false;
		AdfuriMovieU.playMovieReward ();
	}

	/// <summary>
	/// 動画リワード再生準備が出来てたらtrue
	/// </summary>
	public bool MoviewJyunbi(){
		return	AdfuriMovieU.isPreparedMovieReward ();
	}

	/// <summary>
	/// 動画リワードコールバック
	/// </summary>
	public void MovieRewardCallback(ArrayList vars){
		//	ArrayList の arg 内容は以下のとおり
		//	0 : ADF_MovieStatus
		//	1 : アプリID
		//	2 : 広告ネットワーク
		
		print ("動画リワードCallBack 受けたよ");
		// vars[0] must be a boxed int and vars[1] and vars[2] strings, or these casts throw.
		int movie_int = (int)vars[0];
		string app_id = (string)vars[1];
		string ad_network = (string)vars[2];
		
		
		// 動画ステータス
		AdfurikunMovieRewardUtility.ADF_MovieStatus	movie_status = (AdfurikunMovieRewardUtility.ADF_MovieStatus)movie_int;
		
		// 動画ステータス毎に処理
		switch( movie_status ){
		// NOT_PREPARED and ERROR set both flags, COMPLETE sets only DougaOK and CLOSE only
		// DougaClose; PREPARED_SUCCESS and START only log, and any other status leaves the flags
		// as they are.
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.NOT_PREPARED:		// 準備が未完了
			print(	string.Empty + app_id		+ ":準備が未完了" );
			PDataMSc.DougaOK = true;
			PDataMSc.DougaClose = true;

			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.PREPARED_SUCCESS:	// 準備完了
			print(	string.Empty + app_id		+ ":準備完了" );
			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.START:
			// 再生開始
			print(	string.Empty + app_id +
			      ":再生開始(" + ad_network + ")" );
			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.COMPLETE:
			// 再生完了
			print(	string.Empty + app_id	+ ":再生完了" );
			PDataMSc.DougaOK = true;

			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.ERROR:
			// 再生失敗
			print(	string.Empty + app_id	+ ":再生失敗" );
			PDataMSc.DougaOK = true;
			PDataMSc.DougaClose = true;

			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.CLOSE:
			// 動画の再生を中断して動画広告を閉じた
			print(	string.Empty + app_id	+ ":動画を閉じた" );
			PDataMSc.DougaClose = true;

			break;
		}

	}

	
	


}
