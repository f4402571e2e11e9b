/*
 * Shows an intro text screen while MainScene loads in the background, then switches to it. Start
 * begins the async load, which raises MainSceneJyunbiOK_Flg once loading reaches its hold point.
 * Meanwhile, players with TutorialSt 0 page through the tutorial lines, and other players see a
 * single day-count line. Paging alternates between the label's TweenAlpha finishing
 * (TweenAlphaEnd) and screen taps (GamenOnClick). A tap fades the label out, the fade's end
 * advances TutorialCt and fades the next line in, and that fade's end allows the next tap. After
 * the last line, or after the day-count line fades out, ChangeGameGamen waits for the flag and
 * hands the load to FadeManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class ChangeMainSceneManagerScript : MonoBehaviour {

	AsyncOperation AsyncOp;
	/// <summary>
	/// Set only by ChangeGameGamenJyunbi; ChangeGameGamen polls it before switching scenes.
	/// </summary>
	bool MainSceneJyunbiOK_Flg;

	/// <summary>
	/// Index of the tutorial line being shown, 0 to 18.
	/// </summary>
	private int TutorialCt; 
	
	public UILabel TextLabel;

	/// <summary>
	/// True while a tap may advance the text; set when a line finishes fading in and cleared by the
	/// tap.
	/// </summary>
	bool TouchOnFlg;
	/// <summary>
	/// Marks the running fade as a tap's fade-out, so its end shows the next line instead of
	/// enabling taps.
	/// </summary>
	bool NextTextFlg;

	public GameObject TouchLabelObj;

	string[] TutorialTextJP = {	//初回プレイの時のみ
	 	"[00FF00]【 ??? 】\n[FFFFFF]やぁ、”シルエット世界”へようこそ。",		//00
		"[FF0000]【 少女 】\n[FFFFFF]・・・。",					//01
		"[00FF00]【 ??? 】\n[FFFFFF]色々と聞きたいことはあるだろうが、\n早速戦って欲しい。",			//02
		"[FF0000]【 少女 】\n[FFFFFF]声が聞こえる･･･。",				//03
		"[00FF00]【 ??? 】\n[FFFFFF]でないと、君は死んでしまうよ。\n安心して欲しい、\n武器はちゃんと支給する。",	//04
		"[FF0000]【 少女 】\n[FFFFFF] 武器・・・？",					//05
		"[00FF00]【 ??? 】\n[FFFFFF]”M9”という”ジュウ”だ。\nどうだ？かっこいいだろう？\n君たちの世界にあるものを\n再現してみたんだ。",							//06
		"[00FF00]【 ??? 】\n[FFFFFF]”グンタイ”と呼ばれる戦闘に特化した\n機関でよく使われている\nらしいじゃないか。\n戦うのにはピッタリだろう？",			//07
		"[00FF00]【 ??? 】\n[FFFFFF]おっと、時間がないので説明を進めるぞ",											//08
		"[FF0000]【 少女 】\n[FFFFFF]何を言っているんだろう・・・",					//09
		"[00FF00]【 ??? 】\n[FFFFFF]画面をタップするとジャンプができる。道を進んでいくと、弾が落ちている。\nそれを拾うと”ジュウ”を\n使うことができる。",			//10
		"[FF0000]【 少女 】\n[FFFFFF]銃・・・？",					//11
		"[00FF00]【 ??? 】\n[FFFFFF]遠くまで走ればそれに応じて\nポイントを貯めることができる。\nポイントは君を強化するのに必要だからたくさん集めるんだ。",					//12
		"[00FF00]【 ??? 】\n[FFFFFF]説明は以上だ\n何か聞きたいことはあるか？",	//13
		"[FF0000]【 少女 】\n[FFFFFF]・・・。",									//14
		"[00FF00]【 ??? 】\n[FFFFFF]といっても今は無理か･･･\n君は強くならなければいけない。\nこの”シルエット世界”を救えるのは\n君だけなんだ･･･。\nでは、健闘を祈る。",					//15
		"[FF0000]【 少女 】\n[FFFFFF]・・・・・・。",			//16
		"[FF0000]【 少女 】\n[FFFFFF]・・・ッ？！\n今のは何？！",			//17
		"[FF0000]【 少女 】\n[FFFFFF]銃とか、戦うとか言ってた！！というかここは何処？！なにあれ？！蜂？！\nでかっ！！！！うわーっ！！\nこっちくるーーー！！！！！\nぎゃあーーーーー！！！！",			//18
	};

	string[] TutorialTextEN = {	//初回プレイの時のみ
	 	"[00FF00]【 ??? 】\n[FFFFFF]Hello\nwelcome to the Silhouette World.",		//00
		"[FF0000]【 Girl 】\n[FFFFFF] ...",					//01
		"[00FF00]【 ??? 】\n[FFFFFF]I know you probably have\nmany questions, but you must go to\nbattle at once.",			//02
		"[FF0000]【 Girl 】\n[FFFFFF]I hear a voice...\nBattle...?",				//03
		"[00FF00]【 ??? 】\n[FFFFFF]It will be your death if you don't!\nDon't worry, I'll provide you\n with weapons.",	//04
		"[FF0000]【 Girl 】\n[FFFFFF]I feel woozy...",					//05
		"[00FF00]【 ??? 】\n[FFFFFF]This is a M9 pistol.\nLooks neat, right?\nI tried reproducing it from\nyour world.",							//06
		"[00FF00]【 ??? 】\n[FFFFFF]It apparently was often used\nin agencies that specialized\nin military combat.\nPerfect for battle, don't you think?",			//07
		"[00FF00]【 ??? 】\n[FFFFFF]Oh, I better move along since\nwe don't have much time.",											//08
		"[FF0000]【 Girl 】\n[FFFFFF]What are you talking about...?",					//09
		"[00FF00]【 ??? 】\n[FFFFFF]You can jump by tapping the screen.\nThere's bullets you'll come across\nas you progress.\nCollect these to use your gun.",			//10
		"[FF0000]【 Girl 】\n[FFFFFF]Gun...?",					//11
		"[00FF00]【 ??? 】\n[FFFFFF] You'll gain points in correspondence to how far you go.\nYou need points in order\nto get stronger,\nso be sure to collect a lot of them.",					//12
		"[00FF00]【 ??? 】\n[FFFFFF]That wraps things up.\nGot any questions?",	//13
		"[FF0000]【 Girl 】\n[FFFFFF]...",									//14
		"[00FF00]【 ??? 】\n[FFFFFF]Well, you don't have time, anyway...\nYou must get stronger.\nYou're the only one that can save\nthis Silhouette World...\nI pray for your success.",					//15
		"[FF0000]【 Girl 】\n[FFFFFF]......",			//16
		"[FF0000]【 Girl 】\n[FFFFFF]...?\nWhat was that!?",			//17
		"[FF0000]【 Girl 】\n[FFFFFF]They said something\nguns and fighting!\nWhat is this place anyway!?\nWhat's that!? A bee!?\nIt's so huge!!!!\nWhoa!! It's headed this way!!\nAaahhh!!!!",			//18
	};

	// Use this for initialization
	void Start () {
		MainSceneJyunbiOK_Flg = false;
		TouchOnFlg = false;
		NextTextFlg = false;
		// Started first so the load overlaps the text display.
		StartCoroutine (ChangeGameGamenJyunbi ());	//シーンチェンジの準備
		if (PlayerDataManagerScript.Instance.GameData.TutorialSt == 0) {
			TutorialCt = 0;
			TutorialTextStart ();			 //チュートリアル用のテキストの表示
			// The tap prompt is shown only for the tutorial; the day-count screen advances by
			// timer.
			TouchLabelObj.SetActive (true);
		} else {
			GameStartLabel();						//２回目以降の表示
			TouchLabelObj.SetActive (false);
		}
	}

	//スタートのテキストラベルを変える
	void GameStartLabel(){
		if (Application.systemLanguage == SystemLanguage.Japanese) {
			// PlayCt counts finished plays, so with PlayCt 2 the label announces day 3.
			TextLabel.text = "" + (PlayerDataManagerScript.Instance.GameData.PlayCt + 1) + " 回目の初日が始まる";
		} else {
			TextLabel.text = "the " + (PlayerDataManagerScript.Instance.GameData.PlayCt + 1) + " day begins";
		}
	}

	//チュートリアル用のテキストラベルを変える
	void TutorialTextStart(){
		if (Application.systemLanguage == SystemLanguage.Japanese) {
			TextLabel.text = TutorialTextJP [TutorialCt];
		} else {
			TextLabel.text = TutorialTextEN [TutorialCt];
		}
	}

	//テキストラベルの表示が終わったら即座にゲーム画面を開始する
	//あるいはタップ待ちにする
	//Tween:Alpha 終了時にこのメソッドを呼ぶ
	public void TweenAlphaEnd(){
		// Called at the end of both fade-in and fade-out; NextTextFlg tells the two apart during
		// the tutorial.
		if (PlayerDataManagerScript.Instance.GameData.TutorialSt == 0) {
			if (!NextTextFlg) {
				TouchOnFlg = true;
			} else {
				TutorialCt++;
				TutorialTextStart ();
				TweenAlpha ta = TextLabel.gameObject.GetComponent<TweenAlpha> ();
				ta.PlayForward ();
				NextTextFlg = false;
			}
		} else {
			StartCoroutine (GameStartCoroutine ());	//シーンチェンジ
		}
	}

	//ゲーム画面開始
	IEnumerator GameStartCoroutine(){
		// Keeps the day-count line readable for 1.7 s, fades it out, then allows 0.2 s for the
		// fade before switching.
		yield return new WaitForSeconds (1.7f);
		TweenAlpha ta = TextLabel.gameObject.GetComponent<TweenAlpha> ();
		ta.PlayReverse ();
		yield return new WaitForSeconds (0.2f);
		StartCoroutine (ChangeGameGamen ()); //シーンチェンジスタート
	}


	public void GamenOnClick(){
		// Taps are ignored while a line is fading, because TouchOnFlg is false until the fade-in
		// ends.
		if (TouchOnFlg) {
			SingletonMonoBehaviour<SoundManager>.Instance.PlaySE (EN_SE_SYSTEM.SE_PIKO_OK, false);
			if (TutorialCt >= TutorialTextJP.Length - 1) {
				TouchOnFlg = false;
				StartCoroutine (ChangeGameGamen ()); //シーンチェンジスタート
			} else {
				TweenAlpha ta = TextLabel.gameObject.GetComponent<TweenAlpha> ();
				ta.PlayReverse ();
				NextTextFlg = true;
				TouchOnFlg = false;
			}
		}
	}

	//シーンチェンジ
	IEnumerator ChangeGameGamen(){
		// A tap before loading finishes simply waits here, one frame per check.
		while (MainSceneJyunbiOK_Flg == false) {
			yield return null;
		}
		FadeManager.Instance.LoadLevelSyncOn (0.3f, AsyncOp);
	}


	//シーンチェンジの準備
	IEnumerator ChangeGameGamenJyunbi(){
		AsyncOp = SceneManager.LoadSceneAsync ("MainScene");
		// Keeps MainScene from activating as soon as it loads, so this screen stays up until
		// FadeManager takes over.
		AsyncOp.allowSceneActivation = false;

		// With activation disabled, Unity holds progress at 0.9, so waiting for 1.0 would never
		// end; the threshold just under 0.9 ends the wait at that plateau.
		while (AsyncOp.progress < 0.899f) {
			yield return new WaitForSeconds (0.0f);		//読み込み終了までこのコルーチンで待つ
		}
		MainSceneJyunbiOK_Flg = true;
	}

}
