/*
 * Generic base giving each MonoBehaviour subclass T a static Instance that is found in the scene
 * on first access and then cached.
 */
using UnityEngine;

/// <summary>
/// シングルトンパターン（クラスをSingleton化して他のクラスから呼び出せるようにするテンプレートクラス＝基底クラス）
/// </summary>
public class SingletonMonoBehaviour <T> : MonoBehaviour where T : MonoBehaviour
{

	private static T instance;
	
	/// <summary>
	/// インスタンスを外部から受け取るためのプロパティ
	/// </summary>
	public static T Instance
	{
		get
		{
			// Searches only while the cached reference is null; if no T exists, an error is logged
			// and null is returned.
			if( instance==null ){
				
				// 外部から来たインスタンスを受け取る
				instance = (T)FindObjectOfType(typeof(T));
				if (instance == null)
				{
					Debug.LogError(typeof(T) + "is nothing");
				}
			}
			
			return instance;
		}
	}

}
