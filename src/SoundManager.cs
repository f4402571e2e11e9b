/*
 * Plays background music and sound effects from one persistent object that owns eight
 * AudioSources: a looping BGM source, a one-shot intro source, a looping effect source and a pool
 * of five effect sources. Callers pick clips by enum index into BGM and SE_System. Update drives
 * frame-based fades (ducking and the looping-effect stop) and applies the volumes other scripts
 * place in gChgBGMVol and gChgSEVol once gboChgVolume is set. SoundVolume holds the mute flag and
 * both levels, each defaulting to 0.5.
 */
using UnityEngine;

[System.Serializable]
public class SoundVolume{
	public bool Mute = false;
	public float BGM = 0.5f;
	public float SE = 0.5f;

	public void Init()
	{
		BGM = 0.5f;
		SE = 0.5f;
		Mute = false;
	}
}/* クラスです */

// オーディオ担当
public class SoundManager : SingletonMonoBehaviour<SoundManager> {

	public SoundVolume volume = new SoundVolume();

	AudioSource BGMLoopsource;
	AudioSource BGMIntrosource;
	AudioSource SELoopsource;
	
	public AudioClip[] BGM;
	public AudioClip[] SE_System;

	/// <summary>
	/// The pool size caps simultaneous one-shot effects at five; a request made while all five are
	/// busy is dropped.
	/// </summary>
	AudioSource[] SEsources = new AudioSource[5];

	[HideInInspector]
	public float gOrgSEVol;//元々の値保存
	[HideInInspector]
	public float gOrgBGMVol;//元々の値保存

	[HideInInspector]
	public float gChgSEVol;//外部が変更している値を保存する変数
	[HideInInspector]
	public float gChgBGMVol;//外部が変更している値を保存する変数

	[HideInInspector]
	public bool gboChgVolume;//外部から値を変更されているよフラグ

	/// <summary>
	/// Base level for pooled effects, kept current by SEVolumeChange and read by AudioSEPlay.
	/// </summary>
	float OriSEVol;

	int LastBGMNo = -1;

	bool DackingFadeOutFlg;
	bool DackingFadeInFlg;
	int DackingCt;

	bool LoopAudioStopFlg;
	int LoopAudioStopCt;

	void Awake() 
	{
		// 複数あったら、自身を消去
		if (this != SingletonMonoBehaviour<SoundManager>.Instance) 
		{
			Destroy(this.gameObject);
			return;
		}
		
		// DontDestroyOnLoad
		DontDestroyOnLoad(this);

		// Sources are added only after the duplicate check, so only the surviving instance gets
		// them.
		BGMLoopsource = gameObject.AddComponent<AudioSource>();
		BGMLoopsource.loop = true;

		BGMIntrosource = gameObject.AddComponent<AudioSource>();
		BGMIntrosource.loop = false;

		SELoopsource = gameObject.AddComponent<AudioSource>();
		SELoopsource.loop = true;

		for (int i = 0; i < SEsources.Length; ++i) 
		{
			SEsources[i] = gameObject.AddComponent<AudioSource>();
		}

		// Pushes the serialized default levels onto the newly created sources.
		BGMVolumeChange(volume.BGM);
		SEVolumeChange(volume.SE);

		OriSEVol = volume.SE;//元々の値保存

		gOrgSEVol = volume.SE;//元々の値保存
		gOrgBGMVol = volume.BGM;//元々の値保存

		DackingFadeOutFlg = false;
		DackingFadeInFlg = false;
		DackingCt = 0;

		LoopAudioStopFlg = false;
		LoopAudioStopCt = 0;
	}

	void Update () 
	{
		if ( BGMLoopsource.isPlaying == false && LastBGMNo != -1) 
		{
			PlayBGM(LastBGMNo);
		}

		//ダッキング(フェードアウト)
		if (DackingFadeOutFlg == true) 
		{
			// Starting from DackingCt 0 this runs for three frames. 0.8^3 leaves 0.512 of the
			// volume, so 0.5 becomes 0.256. The fade-in's 1.25^3 (about 1.95) then brings it back
			// to 0.5.
			BGMLoopsource.volume *= 0.8f;
			BGMIntrosource.volume *= 0.8f;
			if (DackingCt >= 2) 
			{
				DackingFadeOutFlg = false;
			}
			DackingCt ++;
		}

		//ダッキング(フェードイン)
		if (DackingFadeInFlg == true) 
		{
			BGMLoopsource.volume *= 1.25f;
			BGMIntrosource.volume *= 1.25f;
			if (DackingCt >= 2) 
			{
				DackingFadeInFlg = false;
			}
			DackingCt ++;
		}

		//ループ音を止める処理
		if ( LoopAudioStopFlg == true )
		{
			// StopSE_Loop sets the count to 5, so the volume is halved on four frames (0.5 to
			// about 0.031) and the source stops on the fifth.
			LoopAudioStopCt--;
			if ( LoopAudioStopCt == 0 ) {
				SELoopsource.Stop ();
				LoopAudioStopFlg = false;
			}
			else
			{
				SELoopsource.volume *= 0.5f;
			}
		}

		//外部から値が変更された。合わせて変更しておく
		if (gboChgVolume == true) 
		{
			// The flag is cleared first, so each external change is applied once.
			gboChgVolume = false;

			BGMVolumeChange(gChgBGMVol);
			SEVolumeChange(gChgSEVol);
		}
	}

	public void SoundMute(bool bo)
	{
		volume.Mute = bo;

		BGMIntrosource.mute = volume.Mute;
		BGMLoopsource.mute = volume.Mute;
		SELoopsource.mute = volume.Mute;

		foreach(AudioSource a in SEsources)
		{
			a.mute = volume.Mute;
		}
	}

	public void BGMVolumeChange(float vol)
	{
		volume.BGM = vol;
		BGMLoopsource.volume = volume.BGM;
		BGMIntrosource.volume = volume.BGM;
	}

	public void SEVolumeChange(float vol)
	{
		volume.SE = vol;
		foreach(AudioSource a in SEsources)
		{
			a.volume = volume.SE;
		}
		SELoopsource.volume = volume.SE;

		// Keeps AudioSEPlay's base volume in step with the new level.
		OriSEVol = vol;
	}

	public void PlayBGM(EN_BGM_KIND bgm_no)
	{
		PlayBGM((int)bgm_no);
	}

	public void PlayBGM(int index)
	{
		if( 0 > index || BGM.Length <= index)
		{
			return;
		}

		// Returns early when the loop source already holds that clip, so repeated calls do not
		// restart the track.
		if (BGMLoopsource.clip == BGM[index]) 
		{
			return;
		}
		
		StopBGM();

		BGMLoopsource.clip = BGM[index];
		BGMLoopsource.Play();
	}

	public void PlayBGM_NON_LOOP(EN_BGM_KIND bgm_no)
	{
		PlayBGM_NON_LOOP((int)bgm_no);
	}

	public void PlayBGM_NON_LOOP(int index)
	{
		if( 0 > index || BGM.Length <= index)
		{
			return;
		}
		
		// Unlike PlayBGM, this plays a one-shot clip again once it has finished.
		if (BGMIntrosource.clip == BGM[index] && BGMIntrosource.isPlaying) 
		{
			return;
		}
		
		StopBGM();
		
		BGMIntrosource.clip = BGM[index];
		BGMIntrosource.Play();
	}
	
	//ループ機能付きBGMを奏でる時(踊ってみたとか)に利用する
	public void PlayBGMIntroLoop(int introPart, int loopPart) 
	{
		// There is no range check here; both indices must be valid for BGM.
		if (BGMIntrosource.clip == BGM[introPart] &&
		    BGMLoopsource.clip == BGM[loopPart]) 
		{
			return;
		}
		
		StopBGM();
		
		BGMIntrosource.clip = BGM[introPart];
		BGMLoopsource.clip = BGM[loopPart];
		
		// 再生命令を出す時間を予めチェックしておく
		double playStartTime = AudioSettings.dspTime;
		// BGMIntroが終了する時間ジャストでループ(再生)を開始する命令をだす
		BGMIntrosource.PlayScheduled(playStartTime);//ここから再生開始
		// Both starts are scheduled on the audio DSP clock, and the loop begins 0.007 s before the
		// intro ends. For example, a 12.0 s intro puts the loop at start + 11.993 s, so no gap is
		// heard.
		BGMLoopsource.PlayScheduled(playStartTime + BGM[introPart].length-0.007f);//はじめる時間+再生してる時間-ちょっとだけ早める
	}

	// BGM停止
	public void StopBGM()
	{
		if (BGMLoopsource.isPlaying)
		{
			BGMLoopsource.Stop();
			BGMLoopsource.clip = null;
		}
		if (BGMIntrosource.isPlaying)
		{
			BGMIntrosource.Stop();
			BGMIntrosource.clip = null;
		}
	}

	public void PauseBGM()
	{
		if(BGMLoopsource.isPlaying)
		{
			BGMLoopsource.Pause();
		}
		if(BGMIntrosource.isPlaying)
		{
			BGMIntrosource.Pause();
		}
	}

	public void UnPauseBGM()
	{
		// Only sources that still hold a clip are resumed.
		if(BGMLoopsource.clip != null)
		{
			BGMLoopsource.UnPause();
		}
		
		if(BGMIntrosource.clip != null)
		{
			BGMIntrosource.UnPause();
		}
	}

	public void PlaySE_Loop(EN_SE_SYSTEM se_no)
	{
		if(SELoopsource.isPlaying == false)
		{
			// Resets the effect volume, which a previous StopSE_Loop fade may have lowered.
			SELoopsource.volume = volume.SE;
			
			SELoopsource.clip = SE_System[(int)se_no];
			SELoopsource.Play();
		}
	}

	public void StopSE_Loop()
	{
		LoopAudioStopFlg = true;
		LoopAudioStopCt = 5;
	}
	
	void AudioSEPlay(int index, bool douji_non_flg)
	{
		int audio_num = 0;
		float se_volume = 1.0f;

		AudioClip[] system = SE_System;
		
		if( 0 > index || system.Length <= index)
		{
			return;
		}
		
		foreach(AudioSource a in SEsources)
		{
			if(a.isPlaying)
			{
				// Sources are matched by clip name; with douji_non_flg true, the first match is
				// restarted instead of a second copy being layered on top.
				if(system[index].name == a.clip.name)
				{
					audio_num++;

					if(douji_non_flg == true)
					{
						a.Stop();
						a.Play();
						return;
					}
				}
			}
		}

		se_volume = 1.0f;
		
		// Takes the first idle pool source and plays at OriSEVol; if all five sources are busy,
		// the effect is not played.
		foreach(AudioSource a in SEsources)
		{
			if(a.isPlaying == false)
			{
				a.clip = system[index];
				a.volume = OriSEVol*se_volume;
				a.Play();
				return;
			}
		}
	}

	public void PlaySE(EN_SE_SYSTEM se_kind, bool douji_non_flg = false)
	{
		// The enum value is used directly as the SE_System index, so the enum order must match the
		// array order.
		int index = (int)se_kind;
		AudioSEPlay(index,douji_non_flg);
	}
}
