// Stand-in for SpriteStudio's player: animations from placeholder data, user-data keys, play end.
using System;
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
	}

	namespace Control
	{
		public class ColorBlendOverwrite
		{
			public void SetOverall(KindColorOperation operation, ref Color color) { throw new NotImplementedException("UI and animation stand-ins: NGUI, iTween, SpriteStudio"); }
		}
	}

	namespace Script { internal static class Namespace { } }
}

public class Script_SpriteStudio_Root : MonoBehaviour
{
	public enum PlayStyle { NO_CHANGE }

	public Library_SpriteStudio.FunctionCallBackUserData FunctionUserData;
	public Library_SpriteStudio.FunctionCallBackPlayEnd FunctionPlayEnd;
	public Library_SpriteStudio.FunctionCallBackAtariKaraUketa FunctionAtariKaraUketa;

	public bool AnimationPlay(int No = -1, int TimesPlay = -1, int FrameInitial = -1, float RateSpeed = 0f, PlayStyle KindStylePlay = PlayStyle.NO_CHANGE, string LabelStart = "", int FrameOffsetStart = int.MinValue, string LabelEnd = "", int FrameOffsetEnd = int.MaxValue) { throw new NotImplementedException("UI and animation stand-ins: NGUI, iTween, SpriteStudio"); }
	public void AnimationStop() { throw new NotImplementedException("UI and animation stand-ins: NGUI, iTween, SpriteStudio"); }
	public int IndexGetAnimation(string Name) { throw new NotImplementedException("UI and animation stand-ins: NGUI, iTween, SpriteStudio"); }
	public bool HideSetForce(int IDParts, bool FlagSwitch, bool FlagSetChild = false) { throw new NotImplementedException("UI and animation stand-ins: NGUI, iTween, SpriteStudio"); }
	public Library_SpriteStudio.Control.ColorBlendOverwrite DataGetColorBlendOverwrite() { throw new NotImplementedException("UI and animation stand-ins: NGUI, iTween, SpriteStudio"); }
}

public class Script_SpriteStudio_Collider : MonoBehaviour
{
	public void AtariKaraUketaFunc(decimal damage) { throw new NotImplementedException("UI and animation stand-ins: NGUI, iTween, SpriteStudio"); }
}
