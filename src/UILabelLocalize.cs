/*
 * On Start, sets the sibling UILabel's text to JP_Text under a Japanese system language and to
 * EN_Text otherwise; without a UILabel it does nothing.
 */
using UnityEngine;

public class UILabelLocalize : MonoBehaviour {

	[Multiline]
	public string JP_Text;
	[Multiline]
	public string EN_Text;

	// Use this for initialization
	void Start ()
	{
		if( GetComponent<UILabel>() )
		{
			if(Application.systemLanguage == SystemLanguage.Japanese)
			{
				GetComponent<UILabel>().text = JP_Text;
			}
			else
			{
				GetComponent<UILabel>().text = EN_Text;
			}
		}
	}
}
