/*
 * Draws a number or a string as a row of child objects made from PreSpriteChar, spaced FONT_SIZE
 * apart. Each child's sprite index is the character's position in _decode. SetNum first shifts
 * this object left by an amount that depends on the digit count, then calls SetText.
 */
using UnityEngine;

public class SpriteFont : MonoBehaviour
{
    private const float FONT_SIZE = 0.15f;
    // ゲームオブジェクトのスプライト
    public GameObject PreSpriteChar;
    // Font に対応する文字列
    private static string _decode = "1234567890standrhDe.";

    public void SetNum(int num){
        string s = num.ToString();
        // 位置補正
        Vector3 vec = this.gameObject.transform.localPosition;
        // Each extra digit moves the row about 0.08 further left; for example, 123 sets x to
        // -0.157. Five or more digits fall through to 0.005.
        if( s.Length == 4 ){
            vec.x = -0.241f;
        }else if( s.Length == 3 ){
            vec.x = -0.157f;
        }else if( s.Length == 2 ){
            vec.x = -0.079f;
        }else{
            vec.x = 0.005f;
        }
        this.gameObject.transform.localPosition = vec;
        SetText(s);
    }

    public void SetText(string text)
    {
        // 文字列を挿入した回数
        int charactorCount = 0;
 
        // 入力された文字を１文字づつSpriteで表示していく
        foreach( char character in text)
        {
            // A space creates no object but still advances charactorCount, which leaves a
            // FONT_SIZE gap.
            if (character != ' ')
            {
                GameObject spriteCharacter = null;
 
                // ゲームオブジェクト生成時の座標を作成　X座標を変化させることで文字列を表示させている
                Vector3 position = new Vector3(charactorCount * FONT_SIZE, 0, 0);
                // ゲームオブジェクトを作成
                spriteCharacter = Instantiate(PreSpriteChar);
                // Children are added on every call; characters from earlier calls are not removed
                // here.
                spriteCharacter.transform.parent = this.transform;
                spriteCharacter.transform.localPosition = position;

                spriteCharacter.transform.localScale = new Vector3(0.6f,0.6f,0.6f);
 
                // The index is the position in _decode, so '0' gives 9 and 's' gives 10; a
                // character not in it gives -1.
                int idx = _decode.IndexOf(character);
                SpriteChar sc = spriteCharacter.GetComponent<SpriteChar>();
                sc.SetChar(idx);
            }
             
            // spriteを挿入するたびにを挿入した回数を増やす
            charactorCount++;
        }
    }

}
