/*
 * Runs a scripted dialogue on the result screen that walks the player through a first power-up.
 * TutorialNo indexes three parallel arrays: the Japanese text, the English text, and the input
 * kind each line waits for. On a tap the label fades out, TweenAlphaEnd then advances the index,
 * and SetTutorialData shows the next line, sets up masks and buttons, and fades the label back in.
 * Lines of kind TAP_NEXT or TAP_100P advance through OnTap; the other kinds advance only through
 * their matching button handler, which first performs the real result-screen action. After the
 * final line the script calls ResultManagerScript.TutorialEnd and destroys itself.
 */
using UnityEngine;

public class ResultTutorialScript : MonoBehaviour {

	/// <summary>
	/// Current step, used as an index into TutorialTextJP, TutorialTextEN and TouchKind, from 0 to
	/// 21.
	/// </summary>
	private int TutorialNo;
	public UILabel TextLabel;

	public GameObject PowerUpButtonObj;
	public GameObject GunDamageMaskObj;
	public GameObject StoreModoruMaskObj;
	public GameObject TouchLabelObj;
	public GameObject AllMaskObj;

	ResultManagerScript ResultManagerSc;
	PlayerDataManagerScript PDataMSc;

	/// <summary>
	/// TouchOnFlg accepts input only once a fade-in has finished; NextTextFlg marks that the
	/// running fade is a fade-out that should move to the next line; EndFlg stops any further
	/// advance once the last line is dismissed.
	/// </summary>
	bool TouchOnFlg;
	bool NextTextFlg;
	bool EndFlg;

	/// <summary>
	/// Japanese dialogue, one entry per step; its count must match TutorialTextEN and TouchKind,
	/// since all three share TutorialNo.
	/// </summary>
	string[] TutorialTextJP = new string[]
	{
		"[FF0000]【 少女 】\n[FFFFFF]・・・っ？！\n" +
		"私・・・生きてる？\n" +
		"・・・生きてる！！！",

		"[00FF00]【 ??? 】\n[FFFFFF]ああ、死んでしまったんだね。\n" +
		"さすがにそのままでは無理があったか。",

		"[FF0000]【 少女 】\n[FFFFFF]あ！あなた！さっき何か私に\n" +
			"いろいろ言ってたわよね？！\n" +
			"ちょっと！さっきの何なのよ！\n" +
			"ナニアレ？！",

		"[00FF00]【 ??? 】\n[FFFFFF]何かと言われれば、蜂だよ。",

		"[FF0000]【 少女 】\n[FFFFFF]あんな大きい蜂がいる訳ないでしょ！！\n" +
			"ていうかあなた誰よ！！",

		"[00FF00]【 X 】\n[FFFFFF]私はこの”シルエット世界”の”調律者”。\n" +
		"そうだな、『X』とでも呼んでくれ。",

		"[FF0000]【 少女 】\n[FFFFFF]シルエット世界・・・？\n" +
			"調律者・・・？",

		"[00FF00]【 X 】\n[FFFFFF]とりあえず、今のままではダメだな。",

		"[00FF00]【 X 】\n[FFFFFF]強化が必要だ。こちらに来なさい。",

		"[00FF00]【 X 】\n[FFFFFF]少しながらポイントを持っている、\n" +
		"これをあげよう。",

		"[FF0000]【 少女 】\n[FFFFFF]ぽいんと・・・？",

		"[00FF00]【 X 】\n[FFFFFF]そうだ、これを使うと強くなれる。\n" +
		"今回は銃の威力を上げてみよう。\n" +
			"上の明るい場所をタップしてみるんだ",

		"[FF0000]【 少女 】\n[FFFFFF]こ、こう・・・？",

		"[00FF00]【 X 】\n[FFFFFF]これでさっきよりは\n" +
		"まともに戦えるようになったはずだ。",
		
		"[00FF00]【 X 】\n[FFFFFF]さぁ、強化が済んだからまた戻ろう。",
		
		"[FF0000]【 少女 】\n[FFFFFF]・・・っていうかそうじゃなくて！！\n" + 
		"えっ、ちょっと！ちょっと、待ってよ！",
		
		"[FF0000]【 少女 】\n[FFFFFF]私は学校から家に帰る途中だったの！\n" +
			"そしたらいきなり、目眩がして・・・、\n" +
			"変な声が聞こえたかと思ったら・・・。",

		"[00FF00]【 X 】\n[FFFFFF]そろそろ時間だな。\n" +
		"君が死ぬ前に時間を戻しておいた。\n" +
		"今度はあの蜂も簡単に倒せるはずだよ。\n" +
		"さぁ、お行き。",
		
		"[FF0000]【 少女 】\n[FFFFFF]待って！\n" +
			"まだ聞きたいことがたくさんあるの！！\n" +
			"ちょっと・・・っ！！待っ・・・",
		
		"[00FF00]【 X 】\n[FFFFFF]・・・。",
		
		"[00FF00]【 X 】\n[FFFFFF]君をこんなことに\n" +
		"巻き込んでしまって申し訳ない・・・。",
		
		"[00FF00]【 X 】\n[FFFFFF]どうかこの世界を救ってくれ・・・。",

	};
	
	/// <summary>
	/// Used for any system language other than Japanese; it keeps the same 22 entries in the same
	/// order.
	/// </summary>
	string[] TutorialTextEN = new string[]
	{
		"[FF0000]【 Girl 】\n[FFFFFF] ...!?\n" +
		"I'm... alive?\n" +
		"...I'm alive!!!",

		"[00FF00]【 ??? 】\n[FFFFFF]Ah, you died, didn't you?\n" +
		"I had a feeling you weren't ready yet.",

		"[FF0000]【 Girl 】\n[FFFFFF]Aha! You! \n" +
			"You were ranting on to me about\n this and that a while ago!\n" +
			"Just what was that back there!?",

		"[00FF00]【 ??? 】\n[FFFFFF]What do you think?\n" +
		"It was a bee.",
		
		"[FF0000]【 Girl 】\n[FFFFFF]Since when have bees been that huge!?\n" +
			"Just who are you, anyway?",

		"[00FF00]【 X 】\n[FFFFFF]I'm the Tuner of this Silhouette World.\n" +
		"You can call me X.",

		"[FF0000]【 Girl 】\n[FFFFFF]Silhouette World...?\n" +
			"Tuner...?",

		"[00FF00]【 X 】\n[FFFFFF]In any case, you're still too\nweak in your current state.",

		"[00FF00]【 X 】\n[FFFFFF]You need to become stronger.\nCome here.",

		"[00FF00]【 X 】\n[FFFFFF]It's not much,\n" +
		"but I'll give you these points I have.",

		"[FF0000]【 Girl 】\n[FFFFFF]Points...?",

		"[00FF00]【 X 】\n[FFFFFF]Yes.\nWith these you can become stronger.\n" +
		"Now try increasing the strength\nof your gun.",

		"[FF0000]【 Girl 】\n[FFFFFF]Err... like this?",

		"[00FF00]【 X 】\n[FFFFFF]Now you should have a better chance out there.",
		
		"[00FF00]【 X 】\n[FFFFFF]Well, now that you're\nfinished with that,\nit's time to get back out there.",
		
		"[FF0000]【 Girl 】\n[FFFFFF]Hey!! Just hold on a minute!",
		
		"[FF0000]【 Girl 】\n[FFFFFF] I was just on my way back from school!\n" +
			"Then suddenly I'm feeling dizzy...\nand then I hear this strange voice...",

		"[00FF00]【 X 】\n[FFFFFF]It's time. I've returned time back to\n" +
		"before you died.\nYou shouldn't have any problems\n" +
			"getting rid of those bees now.\nWell, off you go.",
		
		"[FF0000]【 Girl 】\n[FFFFFF]Wait!\n" +
			"I still have so much I want to ask!\n"+
			" Wait...!! Wa....",
		
		"[00FF00]【 X 】\n[FFFFFF]....",
		
		"[00FF00]【 X 】\n[FFFFFF]I'm sorry\n" +
		 	"I got you caught up in all of this....",

		"[00FF00]【 X 】\n[FFFFFF]I hope you find a way to save\n" +
		"this world...",
		
	};

	/// <summary>
	/// Input each step waits for, by index: 8 is TAP_KYOUKA, 10 is TAP_100P, 11 is
	/// TAP_GUNDAMAGE_UP, 14 is TAP_KYOUKA_MODORU, and every other step is TAP_NEXT.
	/// </summary>
	EN_RESULT_TUTORIAL_KIND[] TouchKind = new EN_RESULT_TUTORIAL_KIND[]
	{
		EN_RESULT_TUTORIAL_KIND.TAP_NEXT,
		EN_RESULT_TUTORIAL_KIND.TAP_NEXT,
		EN_RESULT_TUTORIAL_KIND.TAP_NEXT,
		EN_RESULT_TUTORIAL_KIND.TAP_NEXT,
		EN_RESULT_TUTORIAL_KIND.TAP_NEXT,
		EN_RESULT_TUTORIAL_KIND.TAP_NEXT,
		EN_RESULT_TUTORIAL_KIND.TAP_NEXT,
		EN_RESULT_TUTORIAL_KIND.TAP_NEXT,
		EN_RESULT_TUTORIAL_KIND.TAP_KYOUKA,	//ステータス強化が表示されるのでタップしてください
		EN_RESULT_TUTORIAL_KIND.TAP_NEXT,
		EN_RESULT_TUTORIAL_KIND.TAP_100P,	//+100Pタップしてください
		EN_RESULT_TUTORIAL_KIND.TAP_GUNDAMAGE_UP, //弱くなった銃の威力上昇ボタンを押してください
		EN_RESULT_TUTORIAL_KIND.TAP_NEXT,
		EN_RESULT_TUTORIAL_KIND.TAP_NEXT,
		EN_RESULT_TUTORIAL_KIND.TAP_KYOUKA_MODORU, //ステータス強化ボタンを押してください
		EN_RESULT_TUTORIAL_KIND.TAP_NEXT,

		EN_RESULT_TUTORIAL_KIND.TAP_NEXT,
		EN_RESULT_TUTORIAL_KIND.TAP_NEXT,
		EN_RESULT_TUTORIAL_KIND.TAP_NEXT,
		EN_RESULT_TUTORIAL_KIND.TAP_NEXT,
		EN_RESULT_TUTORIAL_KIND.TAP_NEXT,
		EN_RESULT_TUTORIAL_KIND.TAP_NEXT,
	};

	// Use this for initialization
	void Start () 
	{
		// The manager is found by object name, so an object called ResultManager must exist in the
		// scene when this starts.
		ResultManagerSc = GameObject.Find("ResultManager").GetComponent<ResultManagerScript>();
		PDataMSc = SingletonMonoBehaviour<PlayerDataManagerScript>.Instance;

		TutorialNo = 0;
		TouchOnFlg = false;
		NextTextFlg = false;
		EndFlg = false;

		SetTutorialData();
	}

	public void OnTap()
	{
		// Button-driven steps are ignored here, so a tap elsewhere cannot skip the action they
		// require.
		if(TouchKind[TutorialNo] == EN_RESULT_TUTORIAL_KIND.TAP_NEXT ||
		   TouchKind[TutorialNo] == EN_RESULT_TUTORIAL_KIND.TAP_100P)
		{
			TachFunc ();
		}
	}

	void TachFunc()
	{
		// Ignores taps while a fade is running, so one tap advances at most one line.
		if(TouchOnFlg == true)
		{
			SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK,false);
			// On the last entry (index 21 of 22) the tutorial closes instead of advancing.
			if(TutorialNo >= TutorialTextJP.Length-1)
			{
				TouchOnFlg =false;
				TweenAlpha tween = TextLabel.gameObject.GetComponent<TweenAlpha>();
				tween.PlayReverse();
				NextTextFlg = false;
				TouchOnFlg =false;
				// Set before the fade-out completes, so TweenAlphaEnd returns early instead of
				// raising TutorialNo to 22, past the end of the arrays.
				EndFlg = true;
				ResultManagerSc.TutorialEnd();
				// Destroyed after 0.5 seconds rather than at once, which leaves the fade-out begun
				// above time to run.
				Destroy(gameObject,0.5f);
			}
			else
			{
				TweenAlpha tween = TextLabel.gameObject.GetComponent<TweenAlpha>();
				tween.PlayReverse();
				// The completion of this fade-out, handled in TweenAlphaEnd, is what moves to the
				// next line.
				NextTextFlg = true;
				TouchOnFlg = false;
			}
		}
	}

	void SetTutorialData()
	{
		if(Application.systemLanguage == SystemLanguage.Japanese)
		{
			TextLabel.text = TutorialTextJP[TutorialNo];
		}
		else
		{
			TextLabel.text = TutorialTextEN[TutorialNo];
		}

		// Tap-to-advance steps show the touch prompt; the other steps hide it and reveal the
		// control the player must press.
		if(TouchKind[TutorialNo] == EN_RESULT_TUTORIAL_KIND.TAP_NEXT ||
		   TouchKind[TutorialNo] == EN_RESULT_TUTORIAL_KIND.TAP_100P)
		{
			if(TouchKind[TutorialNo] == EN_RESULT_TUTORIAL_KIND.TAP_100P)
			{
				if(PDataMSc.GameData.ZenmenKoukokuCt > 0)
				{
					PDataMSc.GameData.ZenmenKoukokuCt--;
				}
				if(PDataMSc.GameData.MovieKoukokuCt > 0)
				{
					PDataMSc.GameData.MovieKoukokuCt--;
				}
				if(PDataMSc.GameData.ReviewCt > 0)
				{
					PDataMSc.GameData.ReviewCt--;
				}

				PDataMSc.GameData.PlayCt = 1;

				PDataMSc.AddPoint(100);

				SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_COIN,false);

				PDataMSc.GameData.TutorialSt = -1;//チュートリアル終了

				// Labels are refreshed after AddPoint so the 100 new points appear, then the data
				// is saved with the tutorial marked finished.
				ResultManagerSc.PowerUpSc.SetPowerUpLabelsAll();
				PDataMSc.SaveData();
			}

			TouchLabelObj.SetActive(true);
		}
		else
		{
			if(TouchKind[TutorialNo] == EN_RESULT_TUTORIAL_KIND.TAP_GUNDAMAGE_UP)
			{
				// The gun-damage mask replaces the full mask; GunPowerUpButtonOn swaps them back.
				GunDamageMaskObj.SetActive(true);
				AllMaskObj.SetActive(false);
			}else if(TouchKind[TutorialNo] == EN_RESULT_TUTORIAL_KIND.TAP_KYOUKA)
			{
				PowerUpButtonObj.SetActive(true);
			}else if(TouchKind[TutorialNo] == EN_RESULT_TUTORIAL_KIND.TAP_KYOUKA_MODORU)
			{
				StoreModoruMaskObj.SetActive(true);
				AllMaskObj.SetActive(false);
			}

			TouchLabelObj.SetActive(false);
		}
	}

	public void StoreModoruButtonOn()
	{
		if(TouchOnFlg == true)
		{
			Debug.Log ("StoreModoruButtonOn");

			// The real back action runs before TachFunc fades the line out; TouchOnFlg is still
			// true here, so TachFunc goes ahead.
			ResultManagerSc.PowerUpSc.BackFunc();
			TachFunc();

			StoreModoruMaskObj.SetActive(false);
			AllMaskObj.SetActive(true);
		}
	}

	public void PowerUpButtonOn()
	{
		if(TouchOnFlg == true)
		{
			// Opens the store and advances the line; PowerUpButtonObj is then hidden so it cannot
			// be pressed twice.
			ResultManagerSc.StoreButton();
			TachFunc();

			PowerUpButtonObj.SetActive (false);
		}
	}

	public void GunPowerUpButtonOn()
	{
		if(TouchOnFlg == true)
		{
			ResultManagerSc.PowerUpSc.GunDamagePowerUpButton();	//銃の威力上昇ボタン
			TachFunc();

			GunDamageMaskObj.SetActive(false);
			AllMaskObj.SetActive(true);
		}
	}

	public void TweenAlphaEnd()
	{
		if(EndFlg == true)
		{return;
		}

		// A finished fade-in unlocks input. A finished fade-out (NextTextFlg set by TachFunc)
		// moves to the next line and starts its fade-in, and that fade-in's own completion then
		// unlocks input.
		if(NextTextFlg == false)
		{
			TouchOnFlg = true;
		}
		else
		{
			TutorialNo++;
			SetTutorialData();
			TweenAlpha tween = TextLabel.gameObject.GetComponent<TweenAlpha>();
			tween.PlayForward();

			NextTextFlg = false;
		}
	}
}
