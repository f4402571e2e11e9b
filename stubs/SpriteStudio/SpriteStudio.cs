// Stand-in for SpriteStudio's player: animations from placeholder data, user-data keys, play end.
// The builder of a root gives its animation data (names, frame counts, frame rates, user-data keys),
// as the imported data would; playback advances with scaled time; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Library_SpriteStudio
{
	public enum KindColorOperation { NON, MIX }

	public delegate void FunctionCallBackUserData(Script_SpriteStudio_Root InstanceRoot, string PartsName, int PartsID, int AnimationNo, int FrameNoDecode, int FrameNoKeyData, Data.AttributeUserData Data, bool FlagWayBack);
	public delegate bool FunctionCallBackPlayEnd(Script_SpriteStudio_Root InstanceRoot, GameObject ObjectControl);
	public delegate void FunctionCallBackAtariKaraUketa(Script_SpriteStudio_Root InstanceRoot, decimal damage);

	namespace Data
	{
		public class AttributeUserData
		{
			public bool IsNumber;
			public uint Number;
		}

		/// <summary>One animation's data: name, length in frames, frame rate, user-data keys.</summary>
		[Serializable]
		public class Animation
		{
			public string Name = "";
			public int FrameCount = 1;
			public int FramePerSecond = 30;
			public List<KeyUserData> UserData = new List<KeyUserData>();
		}

		/// <summary>A numeric user-data key on a frame.</summary>
		[Serializable]
		public class KeyUserData
		{
			public int Frame;
			public uint Number;
		}
	}

	namespace Control
	{
		/// <summary>The colour blend over all parts (recorded; nothing is drawn).</summary>
		public class ColorBlendOverwrite
		{
			public KindColorOperation Operation;
			public Color Color = Color.white;

			public void SetOverall(KindColorOperation operation, ref Color color)
			{
				Operation = operation;
				Color = color;
			}
		}
	}

	namespace Script { internal static class Namespace { } }
}

public class Script_SpriteStudio_Root : MonoBehaviour
{
	public enum PlayStyle { NO_CHANGE }

	/// <summary>The animations, as the imported data would give them.</summary>
	public List<Library_SpriteStudio.Data.Animation> DataAnimation = new List<Library_SpriteStudio.Data.Animation>();
	/// <summary>The play on start, as set in the inspector: animation (-1 none) and times (0 loops).</summary>
	public int AnimationNoInitial = 0;
	public int TimesPlayInitial = 1;

	public Library_SpriteStudio.FunctionCallBackUserData FunctionUserData;
	public Library_SpriteStudio.FunctionCallBackPlayEnd FunctionPlayEnd;
	public Library_SpriteStudio.FunctionCallBackAtariKaraUketa FunctionAtariKaraUketa;

	/// <summary>Whether HideSetForce hid the parts.</summary>
	public bool IsHidden { get; private set; }
	public int AnimationNo { get; private set; } = -1;
	public bool IsPlaying { get; private set; }

	int timesPlay = 1, timesLeft, lastFrame, play;
	bool fresh;   // the first update of a play shows its first frame
	float rateSpeed = 1f;
	double time;
	Library_SpriteStudio.Control.ColorBlendOverwrite blend;

	void Start()
	{
		if (AnimationNo < 0 && AnimationNoInitial >= 0) AnimationPlay(AnimationNoInitial, TimesPlayInitial);
	}

	/// <summary>Plays animation No (-1: the current one) TimesPlay times (0: loops, -1: as before) from FrameInitial.</summary>
	public bool AnimationPlay(int No = -1, int TimesPlay = -1, int FrameInitial = -1, float RateSpeed = 0f, PlayStyle KindStylePlay = PlayStyle.NO_CHANGE, string LabelStart = "", int FrameOffsetStart = int.MinValue, string LabelEnd = "", int FrameOffsetEnd = int.MaxValue)
	{
		if (No < 0) No = AnimationNo;
		if (No < 0 || No >= DataAnimation.Count) return false;
		if (TimesPlay >= 0) timesPlay = TimesPlay;
		if (RateSpeed > 0f) rateSpeed = RateSpeed;
		AnimationNo = No;
		timesLeft = timesPlay;
		lastFrame = Math.Max(FrameInitial, 0) - 1;
		time = (lastFrame + 1) / (double)Math.Max(1, DataAnimation[No].FramePerSecond);
		IsPlaying = fresh = true;
		play++;
		return true;
	}

	public void AnimationStop()
	{
		IsPlaying = false;
		play++;
	}

	/// <summary>The index of the animation of that name, -1 when there is none.</summary>
	public int IndexGetAnimation(string Name)
	{
		return DataAnimation.FindIndex(a => a.Name == Name);
	}

	public bool HideSetForce(int IDParts, bool FlagSwitch, bool FlagSetChild = false)
	{
		IsHidden = FlagSwitch;
		return true;
	}

	public Library_SpriteStudio.Control.ColorBlendOverwrite DataGetColorBlendOverwrite()
	{
		return blend ?? (blend = new Library_SpriteStudio.Control.ColorBlendOverwrite());
	}

	void Update()
	{
		if (!IsPlaying) return;
		Library_SpriteStudio.Data.Animation anim = DataAnimation[AnimationNo];
		int count = Math.Max(1, anim.FrameCount);
		int id = play;
		if (fresh) fresh = false;
		else time += Time.deltaTime * rateSpeed;
		int frame = (int)Math.Floor(time * anim.FramePerSecond + 1e-6);
		while (true)
		{
			// The keys passed since the last update, in frame order.
			int upTo = Math.Min(frame, count - 1);
			foreach (Library_SpriteStudio.Data.KeyUserData key in Keys(anim, lastFrame, upTo))
			{
				FunctionUserData?.Invoke(this, name, 0, AnimationNo, upTo, key.Frame, new Library_SpriteStudio.Data.AttributeUserData { IsNumber = true, Number = key.Number }, false);
				if (id != play) return;
			}
			lastFrame = upTo;
			if (frame < count) return;
			if (timesPlay == 0 || --timesLeft > 0)
			{
				// Another loop: the keys are passed again from frame 0.
				time -= count / (double)anim.FramePerSecond;
				frame -= count;
				lastFrame = -1;
				continue;
			}
			IsPlaying = false;
			if (FunctionPlayEnd != null && !FunctionPlayEnd(this, null)) Destroy(gameObject);
			return;
		}
	}

	static List<Library_SpriteStudio.Data.KeyUserData> Keys(Library_SpriteStudio.Data.Animation anim, int after, int upTo)
	{
		List<Library_SpriteStudio.Data.KeyUserData> keys = anim.UserData.FindAll(k => k.Frame > after && k.Frame <= upTo);
		keys.Sort((a, b) => a.Frame.CompareTo(b.Frame));
		return keys;
	}
}

public class Script_SpriteStudio_Collider : MonoBehaviour
{
	/// <summary>The root the damage goes to; when unset, the nearest root up the hierarchy.</summary>
	public Script_SpriteStudio_Root InstanceRoot;

	public void AtariKaraUketaFunc(decimal damage)
	{
		Script_SpriteStudio_Root root = InstanceRoot;
		for (Transform t = transform; root == null && t != null; t = t.parent) root = t.GetComponent<Script_SpriteStudio_Root>();
		if (root != null && root.FunctionAtariKaraUketa != null) root.FunctionAtariKaraUketa(root, damage);
	}
}
