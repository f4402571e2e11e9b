/*
 * Shows a run of story scenes on the result screen, one dialogue line at a time, with each tap
 * fading the current line out and the next line in. Two fixed 28-by-30 string tables hold the
 * scenes, one in Japanese and one in English, indexed by scene row and line column, and an empty
 * cell marks the end of a scene. Start takes the first and end scene numbers from
 * ResultManagerScript and shows the first line. The tap path (OnTap, TachFunc) and the
 * tween-finished path (TweenAlphaEnd) pass control back and forth through three shared flags,
 * TouchOnFlg, NextTextFlg and EndFlg, so each line goes through fade-out, text swap, fade-in, and
 * only then accepts the next tap. When the last scene runs out, the script tells
 * ResultManagerScript and destroys its own GameObject.
 */
using UnityEngine;

/// <summary>
/// The flags below form a small state machine: TouchOnFlg opens taps, NextTextFlg tells
/// TweenAlphaEnd whether a finished tween was a fade-out (swap text) or a fade-in (open taps), and
/// EndFlg stops everything once the last line has faded.
/// </summary>
public class ResultStageClearScript : MonoBehaviour
{
	/// <summary>
	/// Label that receives the current line, including its inline color tags and newlines; its
	/// TweenAlpha component does every fade in this script.
	/// </summary>
	public UILabel TextLabel;
	/// <summary>
	/// Tap prompt object; SetTutorialData hides it whenever the text changes, and TweenAlphaEnd
	/// shows it again only once a fade-in has finished and taps are accepted.
	/// </summary>
	public GameObject TouchLabelObj;
	/// <summary>
	/// Gate for TachFunc: taps are ignored while this is false. It is cleared as soon as a tap is
	/// accepted, so a second tap during the fade cannot skip a line, and it is set again only by
	/// TweenAlphaEnd after a fade-in.
	/// </summary>
	private bool TouchOnFlg;
	/// <summary>
	/// True while a fade-out started by a tap is running, so the next TweenAlphaEnd call swaps in
	/// the next line; false while a fade-in is running, so that call opens taps instead.
	/// </summary>
	private bool NextTextFlg;
	/// <summary>
	/// Set once the final line has started fading out; after that TweenAlphaEnd does nothing, so
	/// the fade-out finishing cannot bring the text back before the object is destroyed.
	/// </summary>
	private bool EndFlg;
	/// <summary>
	/// Found once in Start; supplies the scene range and is told when the last scene ends.
	/// </summary>
	private ResultManagerScript ResultManagerSc;
	/// <summary>
	/// Column index (line within the current scene). TachFunc sets it to -1 when moving to a new
	/// scene because TweenAlphaEnd increments it before showing text, which makes the new scene
	/// start at column 0.
	/// </summary>
	private int SetumeiNo;
	/// <summary>
	/// Row index of the scene being shown; it starts at the manager's start number and steps up by
	/// one each time a scene runs out of lines.
	/// </summary>
	private int ViewClearNo;
	/// <summary>
	/// Exclusive upper bound on scene rows: once ViewClearNo reaches or passes it, the sequence
	/// ends. For example, start 3 and end 5 shows scenes 3 and 4, then stops.
	/// </summary>
	private int EndClearNo;


	/// <summary>
	/// Japanese scene table: the row is the scene number and the column is the line within that
	/// scene. C# requires every row of a rectangular [28, 30] initializer to have exactly 30
	/// entries, so short scenes are padded with empty strings, and the first empty column is what
	/// TachFunc treats as the scene's end. Each line starts with a hex color tag and the speaker's
	/// name in 【】, then [FFFFFF] for the body, with \n as line breaks in the label. Mode notices
	/// and THE END carry no tag. The ○○ in row 10 column 1 is never shown because SetTutorialData
	/// builds that line itself.
	/// </summary>
	string[,] StageClearTextJP = new string[28, 30] 
	{
		{
			//0
			"[FF0000]【 少女 】\n[FFFFFF]なんで蜂があんなに大きいのよ・・。\n" +
			"そして、なんで私は銃が使えるの・・？\n" +
			"銃なんて映画やドラマの中で見るくらい\n" +
			"しかなくて触ったことなんて・・・。",

			"[00FF00]【 X 】\n[FFFFFF]それはね、君がこの世界に来た時に\n" +
			"私が君の頭の中に銃の扱い方を\n" +
			"インプットしておいたからだよ。",

			"[FF0000]【 少女 】\n[FFFFFF]うわっ！なんかでたっ！",

			"[00FF00]【 X 】\n[FFFFFF]なんかって・・・。\n" +
			"傷つくなぁ・・・。",


			"[FF0000]【 少女 】\n[FFFFFF]ていうか、聞き捨てならない言葉が\n" +
			"聞こえた気がするんですけど・・・。\n" +
			"頭の中にインプットってなに！！",

			"[00FF00]【 X 】\n[FFFFFF]・・・おや、\n" +
			"そろそろ時間のようだ。\n" +
			"この話はまた今度だ。",

			"[FF0000]【 少女 】\n[FFFFFF]あっ！ちょっと！\n" +
			"またそうやって！\n" +
			"待ち・・・。",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "",
			"", "", "",
		},

		{
			//1
			"[FF0000]【 少女 】\n[FFFFFF]もう、なんなのよ・・・。\n" +
			"大きい蜂はでてくるし、\n" +
			"あれは竜・・・？もう、\n" +
			"おうちに帰りたーい！！",

			"[FF0000]【 少女 】\n[FFFFFF]えっくすー！えーーーっくす！！\n" +
			"こらー！でてきなさーい！",

			"[FF0000]【 少女 】\n[FFFFFF]・・・。",

			"[FF0000]【 少女 】\n[FFFFFF]いないし・・・。",

			"[FF0000]【 少女 】\n[FFFFFF]・・・もう。",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "",
		},

		{
			//2
			"[FF0000]【 少女 】\n[FFFFFF]どうやら死ぬ度に一番最初に\n" +
			"戻されるみたいね・・・。",

			"[00FF00]【 X 】\n[FFFFFF]それはそうさ、色んなことができる\n" +
			"私でも、死んだものを生き返らせる\n" +
			"ことは出来ないからね。代わりに\n" +
			"時間を巻き戻させて貰っているよ。",

			"[FF0000]【 少女 】\n[FFFFFF]えっくす！！！\n" +
			"ちょっと何処行ってたのよ！",

			"[00FF00]【 X 】\n[FFFFFF]うーん、ちょっとね。",

			"[FF0000]【 少女 】\n[FFFFFF]ちょっとって！\n" +
			"あなたのおかげで大変な目に\n" +
			"あってるんだからね？！",

			"[00FF00]【 X 】\n[FFFFFF]それに関しては\n" +
			"申し訳ないと思っている。",

			"[FF0000]【 少女 】\n[FFFFFF]思ってるなら早く\n" +
			"私を元の世界に戻してよ！",

			"[00FF00]【 X 】\n[FFFFFF]それはできない。\n" +
			"私はかつての力を失ってしまった。",

			"[FF0000]【 少女 】\n[FFFFFF]できないって・・・、\n" +
			"もう私は元の世界へは戻れないの？\n" +
			"ずっとこのままなの？",

			"[00FF00]【 X 】\n[FFFFFF]君がモンスターを倒してくれる度に\n" +
			"私に力が戻る。私がかつての力を\n" +
			"取り戻すことができたら元の世界に返そう。",

			"[FF0000]【 少女 】\n[FFFFFF]そもそもなんで私なのよ。他にも\n" +
			"強そうな人にすればよかったじゃない！\n" +
			"軍人さんとか、格闘技の選手とか！",

			"[00FF00]【 X 】\n[FFFFFF]それはね、君が唯一この\n" +
			"シルエット世界と同調できる\n" +
			"人間だったからだよ。\n" +
			"君しかいなかったんだ。",

			"[FF0000]【 少女 】\n[FFFFFF]そんなの知らないわよ！\n" +
			"なんで私が・・・。",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "",
		},

		{
			//3
			"[FF0000]【 少女 】\n[FFFFFF]そういえばさっき時間を巻き戻している\n" +
			"とかどうとか言ってたけれど、\n" +
			"どういうことなの？",

			"[00FF00]【 X 】\n[FFFFFF]どういうこともなにも、\n" +
			"君が死んでしまうから時間を\n" +
			"巻き戻して、死ぬ前に戻しているんだよ。\n" +
			"君だって死んだままは嫌だろう？",

			"[FF0000]【 少女 】\n[FFFFFF]そんなことができるなら、\n" +
			"普通に生き返らせてよ！",

			"[00FF00]【 X 】\n[FFFFFF]さっきも言ったけれど、\n" +
			"それはできないんだ。\n" +
			"私にだって出来ないことの\n" +
			"1つや２つはある。",

			"[FF0000]【 少女 】\n[FFFFFF]使えないのね・・・。",

			"[00FF00]【 X 】\n[FFFFFF]酷い言い草だなぁ、\n" +
			"むしろ感謝して欲しいくらいなのに。",

			"[FF0000]【 少女 】\n[FFFFFF]はいはい、\n" +
			"ありがとねー。",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "",
			"", "", "",
		},

		{
			//4
			"[FF0000]【 少女 】\n[FFFFFF]それで、私はいつまでこんな\n" +
			"ことすればいい訳？そもそも\n" +
			"何故あなたは力を失ったの？",

			"[00FF00]【 X 】\n[FFFFFF]とある事件が原因でね、\n" +
			"私の持っていた力が世界中に\n" +
			"散り散りになってしまったんだ。",

			"[00FF00]【 X 】\n[FFFFFF]凶暴化したモンスターを倒して\n" +
			"散ってしまった私の力を回収したら、\n" +
			"戻った私の力で君を元の世界に戻そう。",

			"[FF0000]【 少女 】\n[FFFFFF]凶暴化したモンスターを倒さないと、\n" +
			"元の世界には戻れないのね・・・。",

			"[00FF00]【 X 】\n[FFFFFF]理解が早くて助かる。",

			"[FF0000]【 少女 】\n[FFFFFF]って、終わるわけないじゃない！\n" +
			"ここだけでもこんなにいるのに\n" +
			"世界中って・・・本当にできるの！？",

			"[00FF00]【 X 】\n[FFFFFF]さぁ、それは分からない。\n" +
			"でもやらないと戻れないことも確かだね。",

			"[FF0000]【 少女 】\n[FFFFFF]一体いつになるのよ・・・。",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "",
			"", "",
		},

		{
			//5
			"[FF0000]【 少女 】\n[FFFFFF]今更だけど、死ぬくらいの傷を\n" +
			"受けても実際は大して痛くはないのね。",

			"[00FF00]【 X 】\n[FFFFFF]それはそうさ、痛みや恐怖など\n" +
			"戦闘にマイナスの影響を与える\n" +
			"ものは私が軽減しているからね。\n" +
			"そうしないと君は今頃精神が\n" +
			"崩壊してるだろうね。",

			"[FF0000]【 少女 】\n[FFFFFF]魔法で痛みを和らげてるってこと？",

			"[00FF00]【 X 】\n[FFFFFF]君たちが言う魔法という概念とは少し違うが\n" +
			"まぁそう思って貰って構わないよ。",

			"[FF0000]【 少女 】\n[FFFFFF]ふーん、あれ？\n" +
			"これってもしかして感謝するところ？",

			"[00FF00]【 X 】\n[FFFFFF]そうだね、少しは感謝して\n" +
			"貰えると君の精神面にも配慮\n" +
			"した甲斐があるってものかな。",

			"[FF0000]【 少女 】\n[FFFFFF]痛みが和らいでるのは素直に\n" +
			"ありがたいって思うわ。\n" +
			"でも、感謝はしない。",

			"[FF0000]【 少女 】\n[FFFFFF]そもそもこの世界に連れて来られなければ、\n" +
			"こんなことしなくてよかったんだからね！",

			"[FF0000]【 少女 】\n[FFFFFF]元の世界に帰してくれたら\n" +
			"少しは感謝してあげるわよ？",

			"[00FF00]【 X 】\n[FFFFFF] はっはっは、手厳しいことで（笑）",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "",
		},

		{
			//6
			"[FF0000]【 少女 】\n[FFFFFF]思ったんだけどさ、\n" +
			"これ、あなたがやればいいじゃない。",

			"[00FF00]【 X 】\n[FFFFFF]これ？",

			"[FF0000]【 少女 】\n[FFFFFF]調律よ！調律！時間を戻したり、\n" +
			"痛みを和らげたりする力があるなら\n" +
			"モンスターくらい簡単に倒せるでしょ？\n" +
			"なんで私なのよ！",

			"[00FF00]【 X 】\n[FFFFFF]ああ、それはね、できないんだよ。\n" +
			"私にはそれをするための身体がないんだ。",

			"[FF0000]【 少女 】\n[FFFFFF]身体がない・・・？",

			"[00FF00]【 X 】\n[FFFFFF]今、私は君たちの世界でいうところの\n" +
			"幽体みたいなものでね。\n" +
			"確かに少し前までは私が調律を行っていて\n" +
			"そのときにはちゃんと身体もあった。",

			"[00FF00]【 X 】\n[FFFFFF]けれど、ある日・・・",

			"[FF0000]【 少女 】\n[FFFFFF]・・・（ｺﾞｸﾘ）",

			"[00FF00]【 X 】\n[FFFFFF]君たちの世界に\n" +
			"”モチ”という食べ物があるだろ？",

			"[FF0000]【 少女 】\n[FFFFFF] 餅・・・？それなら\n" +
			"私の国の食べ物だけど・・・うん？",

			"[00FF00]【 X 】\n[FFFFFF]それを喉に詰まらせてしまってね。",

			"[FF0000]【 少女 】\n[FFFFFF]詰まらせた・・・？",

			"[00FF00]【 X 】\n[FFFFFF]そしてそのまま・・・、",

			"[00FF00]【 X 】\n[FFFFFF]＿人人 人人＿\n" +
			"＞ 突然の死 ＜\n" +
			"￣Y^Y^Y^Y￣",

			"[00FF00]【 X 】\n[FFFFFF]あれは恐ろしい食べ物だ・・・。\n" +
			"毎年死亡者もでているそうじゃないか。\n" +
			"ちゃんと調べるべきだった、迂闊だった。",

			"[FF0000]【 少女 】\n[FFFFFF]・・・。",

			"[00FF00]【 X 】\n[FFFFFF]おや？どうしたね？",

			"[FF0000]【 少女 】\n[FFFFFF]いや、なんでもないわ・・・。\n" +
			"ちょっと、頭が痛くなっただけよ・・・。",

			"", "", "", "", "", "", "", "", "", "",
			"", "",
		},

		{
			//7
			"[00FF00]【 X 】\n[FFFFFF]そう、私はモチを喉に詰まらせ死んだ・・・\n" +
			"それにより殆どの力と大切な体を失った\n" +
			"私は代わりに君をこの世界に召喚したんだ。",

			"[FF0000]【 少女 】\n[FFFFFF]あれ、その話まだ終わってなかったの？\n" +
			"っていうか、モンスターが暴れているのも\n" +
			"私が戦うことになったのも\n" +
			"全部あなたの軽率な行動のせいじゃない！",

			"[00FF00]【 X 】\n[FFFFFF]モチというのは本当に危険な食べ物だ。\n" +
			"私をここまで追い込むとは・・・。",

			"[FF0000]【 少女 】\n[FFFFFF]餅で世界が危ないとか\n" +
			"どんなコメディよ・・・。",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "",
		},

		{
			//8
			"[FF0000]【 少女 】\n[FFFFFF]はぁ・・・、はぁ・・・、なによあいつ！\n" +
			"はぁ・・・、めちゃくちゃ、\n" +
			"はぁ・・・強いじゃないっ！",

			"[00FF00]【 X 】\n[FFFFFF]凄いじゃないか！\n" +
			"あいつを倒してしまうとは・・・。\n" +
			"君も中々に強くなってきたね。",

			"[FF0000]【 少女 】\n[FFFFFF]倒したけど、\n" +
			"結局そのあとに別のやつに\n" +
			"やられちゃったけどね。",

			"[00FF00]【 X 】\n[FFFFFF]まぁ、それは仕方がない。\n" +
			"ここから先は更に凶暴で強いモンスターが\n" +
			"蔓延している。どうか気をつけて。",

			"[FF0000]【 少女 】\n[FFFFFF]先はまだまだ長そうね・・・。",

			"Hardモードへと移行しました。",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "",
		},

		{
			//9
			"[FF0000]【 少女 】\n[FFFFFF]モンスターの強さが段違いじゃない！\n" +
			"どういうことよ！",

			"[00FF00]【 X 】\n[FFFFFF]言っただろう、ここから先は\n" +
			"更に強いモンスターが蔓延しているって。",

			"[FF0000]【 少女 】\n[FFFFFF]聞いたけど・・・。\n" +
			"もう！やるしかないのね・・・。",

			"[FF0000]【 少女 】\n[FFFFFF]いいわよ！\n" +
			"やってやるわよ！\n" +
			"早く帰りたいもの！！",

			"[00FF00]【 X 】\n[FFFFFF]その粋だ。\n" +
			"君ならやってくれると信じてるよ。",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "",
		},

		{
			//10
			"[FF0000]【 少女 】\n[FFFFFF]あー、私何回死んでるんだろ。\n" +
			"こんなに死ぬことを経験した人\n" +
			"なんてきっと居ないわね。",

			"[00FF00]【 X 】\n[FFFFFF]君は今までに○○回死んでいるね。\n" +
			"こんなに死んだのは世界広しと\n" +
			"言えど君だけだろうね。",

			"[FF0000]【 少女 】\n[FFFFFF]あー、ご丁寧にどうも。\n" +
			"ていうか、数えてくれてたのね。",

			"[00FF00]【 X 】\n[FFFFFF]ああ、記憶力は良い方なんだ。\n" +
			"円周率も結構覚えているんだ、\n" +
			"3.141592653589793238・・・。",

			"[FF0000]【 少女 】\n[FFFFFF]わかった！\n" +
			"わかったから、言わなくていいから！",

			"[00FF00]【 X 】\n[FFFFFF] ふむ。",

			"[FF0000]【 少女 】\n[FFFFFF]（変な人ね。ていうか\n" +
			"そもそも人じゃないか・・・。）",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "",
			"", "", "",
		},

		{
			//11
			"[FF0000]【 少女 】\n[FFFFFF]あれ、Xは今はいないのね。",

			"[FF0000]【 少女 】\n[FFFFFF]まぁ、静かでいいわ。",

			"[FF0000]【 少女 】\n[FFFFFF]そういえば前にも\n" +
			"いなかったことあったわね。\n" +
			"ここに来たばかりの時だったかしら。",

			"[FF0000]【 少女 】\n[FFFFFF]一体誰のためにこんなこと\n" +
			"してると思ってるのよ・・・。",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "",
		},

		{
			//12
			"[FF0000]【 少女 】\n[FFFFFF]・・・。",

			"[FF0000]【 少女 】\n[FFFFFF]・・・。",

			"[FF0000]【 少女 】\n[FFFFFF]まだXは戻ってないのね。",

			"[FF0000]【 少女 】\n[FFFFFF]どこに行ったんだろう。",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "",
		},

		{
			//13
			"[FF0000]【 少女 】\n[FFFFFF]あ！X！\n" +
			"人にモンスター退治を押し付けて\n" +
			"おきながらあなたどこ行ってたのよ！",

			"[00FF00]【 X 】\n[FFFFFF]やぁ、久しぶり、\n" +
			"元気だったかい？",

			"[FF0000]【 少女 】\n[FFFFFF]元気だったかい？\n" +
			"じゃないわよ、何してたのよ！",

			"[00FF00]【 X 】\n[FFFFFF]んー？まぁ、私も調律者という\n" +
			"世界の管理を任される身だからね、\n" +
			"色々と仕事はたくさんあるんだよ。",

			"[FF0000]【 少女 】\n[FFFFFF]仕事ねぇ・・・。",

			"[00FF00]【 X 】\n[FFFFFF]そんな露骨に疑いの目を\n" +
			"向けなくても・・・。",

			"[FF0000]【 少女 】\n[FFFFFF]（怪しい・・。ていうか、\n" +
			"なんだかXの声に元気がない気がするわ。\n" +
			"気のせいかしら？）",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "",
			"", "", "",
		},

		{
			//14
			"[FF0000]【 少女 】\n[FFFFFF]ちょっ、X？！\n" +
			"その顔色どうしたの？！\n" +
			"すごく青ざめてるわよ、大丈夫なの？！",

			"[00FF00]【 X 】\n[FFFFFF]はは・・・、はは、\n" +
			"大丈夫だよ、\n" +
			"ちょっと気分が優れないだけだ。",

			"[FF0000]【 少女 】\n[FFFFFF]幽体でも調子悪くなるのね・・・。\n" +
			"気分が悪いなら休んできなよ。",

			"[00FF00]【 X 】\n[FFFFFF]まぁ、幽体とも少し違うからね、\n" +
			"はは。お言葉に甘えて休んでくるよ、\n" +
			"悪いね。",

			"[FF0000]【 少女 】\n[FFFFFF]あなたには私を元の世界に\n" +
			"戻すっていう仕事があるんだからね、\n" +
			"自己管理には気をつけなさいよね。",

			"[00FF00]【 X 】\n[FFFFFF]はは、厳しいね。",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "",
		},

		{
			//15
			"[FF0000]【 少女 】\n[FFFFFF]調子はどう？\n" +
			"少しは良くなった？",

			"[00FF00]【 X 】\n[FFFFFF]ああ、さっきよりは楽になったよ、\n" +
			"心配してくれてありがとう。",

			"[FF0000]【 少女 】\n[FFFFFF]なっ、ベ、別に心配なんかしてないわよ！",

			"[FF0000]【 少女 】\n[FFFFFF]言ったでしょ、\n" +
			"あなたには私を元の世界に戻して\n" +
			"もらわないといけないんだからね！\n" +
			"元気になってもらわなと困るのよ！！",

			"[00FF00]【 X 】\n[FFFFFF]そうか、そうだったね。",

			"[FF0000]【 少女 】\n[FFFFFF]しっかりしてよね。",

			"[00FF00]【 X 】\n[FFFFFF]ああ、悪い。",

			"[FF0000]【 少女 】\n[FFFFFF]（心配くらいするわよ、\n・・・もう。）",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "",
			"", "",
		},

		{
			//16
			"[FF0000]【 少女 】\n[FFFFFF]はぁ・・・、\n" +
			"はぁ・・・、\n" +
			"また死んだ！",

			"[FF0000]【 少女 】\n[FFFFFF]もっと・・・、\n" +
			"もっと強くならないと・・・。",

			"[FF0000]【 少女 】\n[FFFFFF]胸騒ぎがする・・・、\n" +
			"なんだかとっても不安な\n" +
			"気持ちになるわ・・・。",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "",
		},

		{
			//17
			"[FF0000]【 少女 】\n[FFFFFF]X！あなた透けてるわよ！\n" +
			"どうしたの？！",

			"[00FF00]【 X 】\n[FFFFFF]ああ、もうそろそろか。\n" +
			"お迎えが来たらしい。",

			"[FF0000]【 少女 】\n[FFFFFF]えっ・・・？お迎え？\n" +
			"それってどういう・・・？",

			"[00FF00]【 X 】\n[FFFFFF]どうやら、幽体でいる時間が\n" +
			"長すぎたようだ。今のこの状態を\n" +
			"維持するのも楽じゃなくてね。",

			"[00FF00]【 X 】\n[FFFFFF]限界のようだ、\n" +
			"この状態を保っていられない。",

			"[00FF00]【 X 】\n[FFFFFF]君が私の力を取り戻したら、\n" +
			"私は自分の身体を再構築して再び調律者\n" +
			"としての責務を全うしようと\n" +
			"思ってたんだがなぁ。",

			"[FF0000]【 少女 】\n[FFFFFF]それって私の調律が遅かったから・・・？\n" +
			"そうなのね。",

			"[00FF00]【 X 】\n[FFFFFF]いや、君は悪くないよ。\n" +
			"悪いのはモチを喉に\n" +
			"詰まらせてしまった私だよ。",

			"[FF0000]【 少女 】\n[FFFFFF]なによそれ・・・。",

			"[00FF00]【 X 】\n[FFFFFF]心配しなくても大丈夫だよ、\n" +
			"私がいなくなっても\n" +
			"また新しい調律者が現れる。\n" +
			"そうしたらその新しい調律者が\n" +
			"きっと君を元の世界に戻してくれるよ。",

			"[FF0000]【 少女 】\n[FFFFFF]今はそんなことはどうでもいのよ！\n" +
			"何か助かる方法はないの？",

			"[00FF00]【 X 】\n[FFFFFF]ないかな・・・。\n" +
			"全ての凶暴化したモンスターを倒して、\n" +
			"このシルエット世界を調律できたら、\n" +
			"そしたら助かるけれど・・・。\n" +
			"まだまだ時間がかかりそうだ。はは。",

			"[FF0000]【 少女 】\n[FFFFFF]ごめんね・・・\n" +
			"ひっぐ、ごめ゛ん゛ね゛・・・。",

			"[00FF00]【 X 】\n[FFFFFF]僕は最後に悪いことをしてしまったなぁ、\n" +
			"君を泣かせてしまった。",

			"[00FF00]【 X 】\n[FFFFFF]君ならきっとすべての凶暴化した\n" +
			"モンスターを倒して、\n" +
			"このシルエット世界の調律を\n" +
			"することができる。",

			"[00FF00]【 X 】\n[FFFFFF]そして、元の世界に戻ることが\n" +
			"できるだろう。\n" +
			"めげずに頑張るんだよ。",

			"[FF0000]【 少女 】\n[FFFFFF]うん・・・。",

			"[00FF00]【 X 】\n[FFFFFF]それではそろそろお別れだ。\n" +
			"はっは、もう私も殆ど見えないね（笑）",

			"[00FF00]【 X 】\n[FFFFFF]さようなら。\n" +
			"新しい調律者によろしく頼・・・。",

			"[FF0000]【 少女 】\n[FFFFFF]最後まで勝手なんだから・・・、",

			"[FF0000]【 少女 】\n[FFFFFF]ばいばい・・・。",

			"Expertモードへ移行しました。",

			"", "", "", "", "", "", "", "",
		},

		{
			//18
			"[FF0000]【 少女 】\n[FFFFFF]あーーー！もう！\n" +
			"さらにモンスター強くなってる！！",

			"[FF0000]【 少女 】\n[FFFFFF]でも、倒せるわ！\n" +
			"もっと頑張らないと！！",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "",
		},

		{
			//19
			"[FF0000]【 少女 】\n[FFFFFF]そういえば新しい調律者が\n" +
			"現れるみたいなこと言ってたけど、\n" +
			"いつ来るのかしら？",

			"[FF0000]【 少女 】\n[FFFFFF]まさか寝坊とかじゃないわよね？",

			"[FF0000]【 少女 】\n[FFFFFF]まぁ、それは冗談だとしても\n" +
			"どうしたのかしら？",

			"[FF0000]【 少女 】\n[FFFFFF]そもそも本当に\n" +
			"新しい調律者なんてくるのかな。",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "",
		},

		{
			//20
			"[00FF00]【 ??? 】\n[FFFFFF]やぁ、君が調律者代行を\n" +
			"してるってぇ少女ちゃんかぁい？",

			"[FF0000]【 少女 】\n[FFFFFF]誰？！もしかして、\n" +
			"あなたが新しい調律者？",

			"[00FF00]【 ２代目X 】\n[FFFFFF]そうだともぉ！\n" +
			"僕が新しい調律者だよぉ、\n" +
			"まぁ、『X』とでも呼んで\n" +
			"貰ったらいいと思うよぉ。",

			"[FF0000]【 少女 】\n[FFFFFF]（なんか間延びした喋り方をする人ね・・・\n" +
			"こんなので大丈夫かしら・・・。）",

			"[00FF00]【 ２代目X 】\n[FFFFFF]ひどいなぁ、こんなのでも\n" +
			"一応ちゃんとした調律者だよぉ？\n" +
			"先代となにも変わらない。",

			"[FF0000]【 少女 】\n[FFFFFF]・・・っ？！\n" +
			"あなた人の心の中が読めるの？！",

			"[00FF00]【 ２代目X 】\n[FFFFFF]はっはっは！\n" +
			"流石にそれはできないよぉ（笑）\n" +
			"でぇも、君のその顔を見たら\n" +
			"大体分かるよぉ。君はすぐに\n" +
			"顔に感情がでるタイプだねぇ♪",

			"[FF0000]【 少女 】\n[FFFFFF]はぁ・・・・、ため息が出るわね。\n" +
			"まぁいいわ、とりあえずよろしくね。",

			"[00FF00]【 ２代目X 】\n[FFFFFF]ああ、よろしくたのむよぉ、\n" +
			"仲良くしよぉじゃないかぁ♪",

			"[FF0000]【 少女 】\n[FFFFFF]（調律者って変なのしか\n" +
			"いないのかしら・・・。）",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "",
		},

		{
			//21
			"[FF0000]【 少女 】\n[FFFFFF]ていうかさ、あなたも\n" +
			"名前はXなのね・・・。\n" +
			"ややこしいわ。",

			"[00FF00]【 ２代目X 】\n[FFFFFF]んー、そもそも僕達に名前なんてないから\n" +
			"適当にXって言ってるだけだけどねぇ。\n" +
			"だから、好きに呼んでもらって\n" +
			"構わないよぉ。",

			"[FF0000]【 少女 】\n[FFFFFF]そう・・・じゃあ、\n" +
			"”エクちゃん”って呼ばせてもらうわ。",

			"[00FF00]【 エクちゃん 】\n[FFFFFF]あはー、いい名前だねぇ。\n" +
			"エクちゃん・・・気に入ったよぉ♪",

			"[FF0000]【 少女 】\n[FFFFFF]気に入ってもらえて何よりだわ、\n" +
			"改めてよろしくねエクちゃん。",

			"[00FF00]【 エクちゃん 】\n[FFFFFF]はぁい、よろしくねぇ。",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "",
		},

		{
			//22
			"[FF0000]【 少女 】\n[FFFFFF] 1つ質問があるんだけど。",

			"[00FF00]【 エクちゃん 】\n[FFFFFF]おー？なぁんでも聞いてくれたまえぇ！\n" +
			"答えられる範囲で応えるよぉ。",

			"[FF0000]【 少女 】\n[FFFFFF]新しい調律者が来たなら、\n" +
			"私はもう戦わなくてもいいんじゃない？\n" +
			"なんで私はまだ戦ってるの？",

			"[00FF00]【 エクちゃん 】\n[FFFFFF]ああ、そのことねぇ。\n" +
			"それはねぇ、調律者の力っていうのはぁ、\n" +
			"代々先代から後継者に\n" +
			"受け継がれていくものなんだぁ。",

			"[00FF00]【 エクちゃん 】\n[FFFFFF]でも今回は先代の力が世界中に\n" +
			"散り散りになったまま・・・。\n" +
			"そうだねぇ、戻った力は\n" +
			"まだ7割ってぇとこだねぇ。",

			"[00FF00]【 エクちゃん 】\n[FFFFFF]だから私が受け継いだ力もまだ7割。\n" +
			"7割なんて中途半端な力じゃあ\n" +
			"君を元の世界に戻すことは出来ないんだぁ、\n" +
			"ごめんねぇ。",

			"[FF0000]【 少女 】\n[FFFFFF]そっか・・・。\n" +
			"じゃあ、私が引き続き戦って\n" +
			"凶暴化したモンスターを倒して、\n" +
			"散り散りになった先代の調律者の力を\n" +
			"集めないといけないんだね。",

			"[00FF00]【 エクちゃん 】\n[FFFFFF] そういうことぉ♪\n" +
			"協力しあって一緒に\n" +
			"この世界を調律しようじゃないかぁ♪",

			"[FF0000]【 少女 】\n[FFFFFF]はぁ、そうね、お互いに\n" +
			"助け合っていきましょ。",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "",
			"",
		},

		{
			//23
			"[FF0000]【 少女 】\n[FFFFFF]7割かぁ・・・。あと少しって感じね。\n" +
			"ここに来たばかりの時を考えると、\n" +
			"モンスターの強さが\n" +
			"尋常じゃなくなってきてるわね。",

			"[FF0000]【 少女 】\n[FFFFFF]ちゃんと全部倒しきることが\n" +
			"できるかしら・・・。",

			"[00FF00]【 エクちゃん 】\n[FFFFFF]大丈夫、大丈夫。\n" +
			"少女ちゃんも強くなってるじゃない！",

			"[FF0000]【 少女 】\n[FFFFFF]今まで尋常じゃないくらい\n" +
			"死んでるけどね・・・。",

			"[00FF00]【 エクちゃん 】\n[FFFFFF]それは気にしなぁい、気にしなぁい♪\n" +
			"それだけ死地をくぐり抜けて\n" +
			"来たってことだよぉ！\n" +
			"少女ちゃんは強い！少女ちゃんならやれる！",

			"[FF0000]【 少女 】\n[FFFFFF]そ、そうかなぁ？\n" +
			"そんな強いとか可愛いとか言われると\n" +
			"照れちゃうなぁ///えへへへへ///",

			"[00FF00]【 エクちゃん 】\n[FFFFFF]（可愛いとは言ってないんだけどねぇ・・・\n" +
			"まぁ、喜んでるしぃいっかぁ♪）",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "",
			"", "", "",
		},

		{
			//24
			"[FF0000]【 少女 】\n[FFFFFF]（結構、倒してきたわね。）",

			"[FF0000]【 少女 】\n[FFFFFF]（世界中のモンスターを倒すのは\n" +
			"流石に応えるわね・・・。）",

			"[FF0000]【 少女 】\n[FFFFFF]（あーもー、当の本人は消えちゃうし、\n" +
			"私何してんだろう・・・。）",

			"[FF0000]【 少女 】\n[FFFFFF]（あー、ダメだダメだダメだ！\n" +
			"悲観的になったら出来ることも\n" +
			"出来なくなっちゃうじゃない！）",

			"[FF0000]【 少女 】\n[FFFFFF]よし！気合いれて頑張ろー！",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "",
		},

		{
			//25
			"[FF0000]【 少女 】\n[FFFFFF]あー！！あとは\n" +
			"あいつらだけだったのに！！\n" +
			"死んじゃった！！！",

			"[00FF00]【 エクちゃん 】\n[FFFFFF]あはー♪惜しかったねぇ。",

			"[FF0000]【 少女 】\n[FFFFFF] 絶対にいけるって思ったのにぃ！！\n" +
			"もう！次！次行くわよ！！",

			"[00FF00]【 エクちゃん 】\n[FFFFFF]ゴールが近づいてきて俄然燃えてるねぇ。",

			"[FF0000]【 少女 】\n[FFFFFF]あったりまえじゃない！\n" +
			"もうすぐお家に帰れるんだもの！\n" +
			"ママの温かいご飯！\n" +
			"ふかふかのベッド！！\n" +
			"お風呂ぉぉぉおおおおおおお！！！",

			"[00FF00]【 エクちゃん 】\n[FFFFFF]あはー♪",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "",
		},

		{
			//26
			"[FF0000]【 少女 】\n[FFFFFF]はぁ・・・はぁ・・・。\n" +
			"倒した・・・。倒したよ！\n" +
			"エクちゃん！",

			"[00FF00]【 エクちゃん 】\n[FFFFFF]流石少女ちゃん！\n" +
			"君ならやってくれると思ってたよぉ！\n" +
			"おめでとうー！！",

			"[FF0000]【 少女 】\n[FFFFFF]やった・・・やったーーーーー！！！！！\n" +
			"これで・・・これで\n" +
			"やっと帰れるんだね・・・！",

			"[00FF00]【 エクちゃん 】\n[FFFFFF]そうだよ！帰れるよ！\n" +
			"僕の力も全部戻ってきた！\n" +
			"少女ちゃんを帰してあげれるよ！！",

			"[FF0000]【 少女 】\n[FFFFFF]・・・。",

			"[00FF00]【 エクちゃん 】\n[FFFFFF]・・・少女ちゃん？",

			"[FF0000]【 少女 】\n[FFFFFF]なんか・・・",

			"[FF0000]【 少女 】\n[FFFFFF]なんか涙が出てきちゃった・・・（笑）",

			"[00FF00]【 エクちゃん 】\n[FFFFFF]少女ちゃんは本当に\n" +
			"よく頑張ったもんねぇ・・・。",

			"[FF0000]【 少女 】\n[FFFFFF]涙が止まらないや・・・\n" +
			"うぅ・・・。",

			"[00FF00]【 エクちゃん 】\n[FFFFFF]よぉし、よぉし、\n" +
			"いい子いい子ぉ・・・。",

			"[FF0000]【 少女 】\n[FFFFFF]もう・・・！\n" +
			"うぅ・・・。",

			"[FF0000]【 少女 】\n[FFFFFF]これで・・・、\n" +
			"お別れなんだね・・・。",

			"[FF0000]【 少女 】\n[FFFFFF]この子とも・・・M9・・・。\n" +
			"今までお疲れ様、\n" +
			"一緒に戦ってくれてありがとう。",

			"[FF0000]【 少女 】\n[FFFFFF]帰れるのは嬉しいけど、\n" +
			"少し寂しいわね。",

			"[00FF00]【 エクちゃん 】\n[FFFFFF]嬉しいこといってくれるじゃなぁい。\n" +
			"なんならいつまでも\n" +
			"ここに残ってくれてもいいんだよ？",

			"[FF0000]【 少女 】\n[FFFFFF]それはお断りさせて頂くわ。",

			"[00FF00]【 エクちゃん 】\n[FFFFFF]あは♪",

			"[FF0000]【 少女 】\n[FFFFFF]じゃあそろそろ私は行くよ、\n" +
			"エクちゃん。",

			"[00FF00]【 エクちゃん 】\n[FFFFFF]わかったよぉ、\n" +
			"じゃあ目を閉じててくれるかぁい？\n" +
			"空間の転移は少し強烈だからねぇ。",

			"[FF0000]【 少女 】\n[FFFFFF]うん・・・。",

			"[FF0000]【 少女 】\n[FFFFFF]閉じたよ。",

			"[00FF00]【 エクちゃん 】\n[FFFFFF]それじゃあ、少女ちゃん",

			"[00FF00]【 エクちゃん 】\n[FFFFFF]バイバイ。",

			"[FF0000]【 少女 】\n[FFFFFF]・・・バイバイ\n" +
			"エクちゃん。",

			"[FF0000]【 少女 】\n[FFFFFF]（バイバイ・・・\n" +
			"X・・・。）",

			"THE END",

			"Hellモードへ移行しました。",

			"",

			""
		},

		{
			//27
			"","","", "","","", "","","", "",
			"","","", "","","", "","","", "",
			"","","", "","","", "","","", "",
		},
	};




	/// <summary>
	/// English table with the same shape and meaning as the Japanese one. Rows do not always have
	/// the same number of lines in both languages: row 17 has 22 non-empty lines in Japanese but 21
	/// here, because the girl's last two lines are merged into one. A scene therefore takes a
	/// different number of taps depending on the system language, and TachFunc handles this by
	/// checking the end marker in the same table it displays from.
	/// </summary>
	string[,] StageClearTextEN = new string[28, 30] 
	{
		{
			//0
			"[FF0000]【 Girl 】\n[FFFFFF]Why are those bees so huge...?\n" +
			"And how am I able to use a gun...?\n" +
			"I've only seen guns in movies\n" +
			"and TV show.\n" +
			"I've never even touched one...",

			"[00FF00]【 X 】\n[FFFFFF]Oh, that. I input in your head\n" +
			"how to use a gun when you\n" +
			"came to this world.",

			"[FF0000]【 Girl 】\n[FFFFFF]Whoa! Something came out!",

			"[00FF00]【 X 】\n[FFFFFF]\"Something\"? That hurts...",

			"[FF0000]【 Girl 】\n[FFFFFF]Wait a minute, that sounded\n" +
			"a little disturbing.\n" +
			"What do you mean you input\n" +
			"it into my brain!?",

			"[00FF00]【 X 】\n[FFFFFF]...Oops, time to get going.\n" +
			"We'll  pick this up next time.",

			"[FF0000]【 Girl 】\n[FFFFFF]Hey! Hold it!\n" +
			"You're not getting away this ti....",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "",
			"", "", "",
		},

		{
			//1
			"[FF0000]【 Girl 】\n[FFFFFF]Just what is all of this...\n" +
			"I've got huge bees popping up,\n" +
			"and was that a dragon?\n" +
			"I just want to go home already!!",

			"[FF0000]【 Girl 】\n[FFFFFF]X! X!! Heeeyyy!\n" +
			"Get out here!",

			"[FF0000]【 Girl 】\n[FFFFFF]....",

			"[FF0000]【 Girl 】\n[FFFFFF]He's gone...",

			"[FF0000]【 Girl 】\n[FFFFFF].... Hmph.",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "",
		},

		{
			//2
			"[FF0000]【 Girl 】\n[FFFFFF]It looks like I get returned to\n" +
			"the beginning whenever I die...",

			"[00FF00]【 X 】\n[FFFFFF]That's right. I can do many things,\n" +
			"but I can't bring someone back to life.\n" +
			"So instead I turn back time for you.",

			"[FF0000]【 Girl 】\n[FFFFFF]X!!! Where were you!?",

			"[00FF00]【 X 】\n[FFFFFF]Err... I had things I had to do.",

			"[FF0000]【 Girl 】\n[FFFFFF]Things you had to do!?\n" +
			"Probably thanks to this huge mess\n" +
			"you've gotten me into, right!?",

			"[00FF00]【 X 】\n[FFFFFF]I really sorry about that.",

			"[FF0000]【 Girl 】\n[FFFFFF]If you're really sorry then\n" +
			"take me back to my world!",

			"[00FF00]【 X 】\n[FFFFFF]I can't do that.\n" +
			"I've lost my former power.",

			"[FF0000]【 Girl 】\n[FFFFFF]You... can't?\n" +
			"So I can't return to my world?\n" +
			"I'm stuck here forever?",

			"[00FF00]【 X 】\n[FFFFFF]I regain my powers each time\n" +
			"you defeat an enemy.\n" +
			"I'll return you once I've regained\n" +
			"my former powers.",

			"[FF0000]【 Girl 】\n[FFFFFF]Why me, anyway?\n" +
			"You could have chosen someone strong,\n" +
			"like a solider or a combat fighter!",

			"[00FF00]【 X 】\n[FFFFFF]You're the only human that can sync\n" +
			"with this Silhouette World.\n" +
			"There wasn't anyone else.",

			"[FF0000]【 Girl 】\n[FFFFFF]That's not my problem!\n" +
			"Why me...",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "",
		},

		{
			//3
			"[FF0000]【 Girl 】\n[FFFFFF]Come to think of it,\n" +
			"you were going on about turning\n" +
			"time back or something a bit ago.\n" +
			"What's that all about?",

			"[00FF00]【 X 】\n[FFFFFF]What it's all about is I'm turning\n" +
			"back time to before you die since\n" +
			"it keeps happening.\n" +
			"You don't want to remain dead, do you?",

			"[FF0000]【 Girl 】\n[FFFFFF]If you can do that then just bring\n" +
			"me back to life!",

			"[00FF00]【 X 】\n[FFFFFF]As I said, I can't.\n" +
			"I'm not capable of doing everything,\n" +
			"you know.",

			"[FF0000]【 Girl 】\n[FFFFFF]You're not much help...",

			"[00FF00]【 X 】\n[FFFFFF]That's a bit harsh.\n" +
			"You should be thanking me.",

			"[FF0000]【 Girl 】\n[FFFFFF]Yeah, sure. Thanks.",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "",
			"", "", "",
		},

		{
			//4
			"[FF0000]【 Girl 】\n[FFFFFF]Just how long am I going to\n" +
			"have to be doing this?\n" +
			"Why have you lost your powers, anyway?",

			"[00FF00]【 X 】\n[FFFFFF]There was an incident that scattered\n" +
			"my powers across the world.",

			"[00FF00]【 X 】\n[FFFFFF]If you  defeat the monsters that have\n" +
			"become violent and return my power\n" +
			"that has scattered back to me,\n" +
			"I'll use those powers to take you\n" +
			"back to your world.",

			"[FF0000]【 Girl 】\n[FFFFFF]So I can't go back unless\n" +
			"I defeat those monsters...",

			"[00FF00]【 X 】\n[FFFFFF]Good thing you catch on quick.",

			"[FF0000]【 Girl 】\n[FFFFFF]But when would it ever end!?\n" +
			"There's already so many here,\n" +
			"so if they're worldwide...\n" +
			"What are my chances!?",

			"[00FF00]【 X 】\n[FFFFFF]I can't say.\n" +
			"But I do know that if you don't,\n" +
			"you won't be able to return.",

			"[FF0000]【 Girl 】\n[FFFFFF]When will that ever be...",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "",
			"", "",
		},

		{
			//5
			"[FF0000]【 Girl 】\n[FFFFFF]You know, I'm noticing that for getting\n" +
			"killed it sure doesn't hurt that much.",

			"[00FF00]【 X 】\n[FFFFFF]That's because I'm reduced the things\n" +
			"that negatively affect battle,\n" +
			"such as pain and fear.\n" +
			"Otherwise you'd be an emotional wreck.",

			"[FF0000]【 Girl 】\n[FFFFFF]So you're relieving the pain with magic?",

			"[00FF00]【 X 】\n[FFFFFF]Well, it's a little different from\n" +
			"the concept of magic that you have\n" +
			"back in your world,\n" +
			"but I suppose you could say that.",

			"[FF0000]【 Girl 】\n[FFFFFF]Hmph.\n" +
			"I guess I should be thanking you?",

			"[00FF00]【 X 】\n[FFFFFF]Yep. It could be rewarding on\n" +
			"an emotional level if you would\n" +
			"at least say thanks.",

			"[FF0000]【 Girl 】\n[FFFFFF]I'm truly grateful that you're treating\n" +
			"the pain, but I'm not thanking you.",

			"[FF0000]【 Girl 】\n[FFFFFF]If it weren't for you bringing me here,\n" +
			"I wouldn't even have to do any of this!",

			"[FF0000]【 Girl 】\n[FFFFFF]I'll consider it if you get me\n" +
			"back to my world, OK?",

			"[00FF00]【 X 】\n[FFFFFF]Hahaha, you're a harsh one!",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "",
		},

		{
			//6
			"[FF0000]【 Girl 】\n[FFFFFF]Come to think of it,\n" +
			"why can't you just do this instead?",

			"[00FF00]【 X 】\n[FFFFFF]This?",

			"[FF0000]【 Girl 】\n[FFFFFF]No, I'm talking about tuning!\n" +
			"If you have the power to turn back time\n" +
			"or relieve pain then surely you can take\n" +
			"care of a few monsters.\n" +
			"Why do I have to do it?",

			"[00FF00]【 X 】\n[FFFFFF]Oh, well, I can't.\n" +
			"I don't have the body for it.",

			"[FF0000]【 Girl 】\n[FFFFFF]You don't have the body...?",

			"[00FF00]【 X 】\n[FFFFFF]Right now I'm what you would call\n" +
			"in your world an ethereal body.\n" +
			"I did have an actual body when I was\n" +
			"tuning until a bit ago.",

			"[00FF00]【 X 】\n[FFFFFF]But then, one day...",

			"[FF0000]【 Girl 】\n[FFFFFF]...*Gulp*",

			"[00FF00]【 X 】\n[FFFFFF]You have a food called mochi\n" +
			"in your world, right?",

			"[FF0000]【 Girl 】\n[FFFFFF]Mochi...?\n" +
			"Yeah, that's a food from my country,\n" +
			"but...?",

			"[00FF00]【 X 】\n[FFFFFF]Well, I accidently got one stuck\n" +
			"in my throat.",

			"[FF0000]【 Girl 】\n[FFFFFF]Stuck in your throat...?",

			"[00FF00]【 X 】\n[FFFFFF]And then...",

			"[00FF00]【 X 】\n[FFFFFF]＿人人人人 人人人人＿\n" +
			"＞   Sudden death   ＜\n" +
			"￣Y^Y^Y^Y^Y^Y^Y￣",

			"[00FF00]【 X 】\n[FFFFFF]That stuff is terrifying...\n" +
			"It's the cause for countless\n" +
			"deaths every year, isn't it?\n" +
			"I should have done more research.\n" +
			"I was reckless.",

			"[FF0000]【 Girl 】\n[FFFFFF]....",

			"[00FF00]【 X 】\n[FFFFFF]Hmm? Is something the matter?",

			"[FF0000]【 Girl 】\n[FFFFFF]Oh, nothing...\n" +
			"I just got a bit of a headache...",

			"", "", "", "", "", "", "", "", "", "",
			"", "",
		},

		{
			//7
			"[00FF00]【 X 】\n[FFFFFF]That's right,\n" +
			"I died by choking on mochi...\n" +
			"So having lost most of my powers\n" +
			"and my precious body,\n" +
			"I summoned you here to take my place.",

			"[FF0000]【 Girl 】\n[FFFFFF]Oh, you weren't done with\n" +
			"that story yet?\n" +
			"Hold it, you mean to tell me that\n" +
			"all these monsters going nuts\n" +
			"and me having to fight them is\n" +
			"a result of your carelessness!?",

			"[00FF00]【 X 】\n[FFFFFF]Mochi is a very dangerous food.\n" +
			"To think it would have me\n" +
			"pinned down like this...",

			"[FF0000]【 Girl 】\n[FFFFFF]The world falls in peril thanks to mochi.\n" +
			"What kind of comedy is this...",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "",
		},

		{
			//8
			"[FF0000]【 Girl 】\n[FFFFFF]*pant*... Ugh...\n" +
			"What the heck is with that thing!?\n" +
			"Argh... What a mess...\n" +
			"it's so strong!",

			"[00FF00]【 X 】\n[FFFFFF]Amazing! I can't believe you defeated it!\n" +
			"You've gotten pretty strong.",

			"[FF0000]【 Girl 】\n[FFFFFF]I defeated it,\n" +
			"but then another one got me.",

			"[00FF00]【 X 】\n[FFFFFF]Well, not much you can do about that.\n" +
			"Even more ferocious and strong\n" +
			"monsters run rampant from here out.\n" +
			"Be careful!",

			"[FF0000]【 Girl 】\n[FFFFFF]Looks like I've still got a ways to go...",

			"Transferred to Hard Mode.",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "",
		},

		{
			//9
			"[FF0000]【 Girl 】\n[FFFFFF]The monsters have gotten\n" +
			"so much stronger!\n" +
			" What's going on!?",

			"[00FF00]【 X 】\n[FFFFFF]I already told you they're going to\n" +
			" be even stronger.",

			"[FF0000]【 Girl 】\n[FFFFFF]Yeah, but... Argh!\n" +
			"I guess I don't have a choice...",

			"[FF0000]【 Girl 】\n[FFFFFF]Fine! I'll get them!\n" +
			"I just want to go back home!!",

			"[00FF00]【 X 】\n[FFFFFF]That's the spirit.\n" +
			"I'm sure you'll be able to defeat them.",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "",
		},

		{
			//10
			"[FF0000]【 Girl 】\n[FFFFFF]How many times have I died by now?\n" +
			"There's probably no one that has ever\n" +
			"experienced death as much as me.",

			"[00FF00]【 X 】\n[FFFFFF]You've died ○○ times so far. There's probably no one else in the world that's gone through it as much as you.",

			"[FF0000]【 Girl 】\n[FFFFFF]Well, how courteous of you!\n" +
			"So you were counting this whole time,\n" +
			"huh?",

			"[00FF00]【 X 】\n[FFFFFF]I have a good memory.\n" +
			"I even remember how to count Pi.\n" +
			"3.141592653589793238462643...",

			"[FF0000]【 Girl 】\n[FFFFFF]Alright! I got it,\n" +
			"you don't need to read the whole\n" +
			"thing out for me!",

			"[00FF00]【 X 】\n[FFFFFF]Hmph",

			"[FF0000]【 Girl 】\n[FFFFFF](What a weird person.\n" +
			"Although I guess he's not a person\n" +
			"to begin with...)",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "",
			"", "", "",
		},

		{
			//11
			"[FF0000]【 Girl 】\n[FFFFFF]That's odd,\n" +
			"I guess X isn't here this time.",

			"[FF0000]【 Girl 】\n[FFFFFF]Ah well, I'll just enjoy the silence.",

			"[FF0000]【 Girl 】\n[FFFFFF]Come to think of it,\n" +
			"he wasn't here that one time, too.\n" +
			"I think it was when I first came here.",

			"[FF0000]【 Girl 】\n[FFFFFF]Just who does he think I'm doing\n" +
			"this for, anyway...",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "",
		},

		{
			//12
			"[FF0000]【 Girl 】\n[FFFFFF]....",

			"[FF0000]【 Girl 】\n[FFFFFF]....",

			"[FF0000]【 Girl 】\n[FFFFFF]Looks like X still isn't back.",

			"[FF0000]【 Girl 】\n[FFFFFF]I wonder where he went.",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "",
		},

		{
			//13
			"[FF0000]【 Girl 】\n[FFFFFF]Aha! X!\n" +
			"Where are you running off to while\n" +
			"you've got someone out there getting\n" +
			"rid of all these monsters for you!?",

			"[00FF00]【 X 】\n[FFFFFF]Hey! Long time no see.\n" +
			" How are you?",

			"[FF0000]【 Girl 】\n[FFFFFF]How am I doing!?\n" +
			"Forget that, what have YOU been doing!?",

			"[00FF00]【 X 】\n[FFFFFF]Well, I'm the Tuner that's in charge\n" +
			"of managing this world.\n" +
			"I have a lot of responsibilities.",

			"[FF0000]【 Girl 】\n[FFFFFF]Responsibilities, huh...",

			"[00FF00]【 X 】\n[FFFFFF]You don't need to look at me\n" +
			"so suspiciously like that...",

			"[FF0000]【 Girl 】\n[FFFFFF] (Something's fishy.\n" +
			"Come to think of it,\n" +
			"he sounds a bit down.\n" +
			"Maybe it's just my imagination?)",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "",
			"", "", "",
		},

		{
			//14
			"[FF0000]【 Girl 】\n[FFFFFF]Hey, X! What's with the long face?\n" +
			"You're looking awful pale. You OK?",

			"[00FF00]【 X 】\n[FFFFFF]Ah... I'm fine.\n" +
			"Just feeling a little under\n" +
			"the weather is all.",

			"[FF0000]【 Girl 】\n[FFFFFF]Even ethereal bodies have their\n" +
			"down moment, I guess...\n" +
			"You should rest if you're not\n" +
			"feeling that great.",

			"[00FF00]【 X 】\n[FFFFFF]Well, it's a bit different\n" +
			"from an ethereal body.\n" +
			" I'll take you up on that and rest a bit.\n" +
			" Sorry about this.",

			"[FF0000]【 Girl 】\n[FFFFFF]You still have to get me\n" +
			"back to my world.\n" +
			"Take care of yourself!",

			"[00FF00]【 X 】\n[FFFFFF]Strict as ever,\n" +
			"I see.",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "",
		},

		{
			//15
			"[FF0000]【 Girl 】\n[FFFFFF]How are you feeling?\n" +
			"Any better?",

			"[00FF00]【 X 】\n[FFFFFF]Yeah, I'm feeling better than before.\n" +
			"Thanks for your concern.",

			"[FF0000]【 Girl 】\n[FFFFFF]H-hey, who's concerned here!?",

			"[FF0000]【 Girl 】\n[FFFFFF]I already said,\n" +
			"you have to get me back to my world!\n" +
			"If you don't get better I'll be in trouble!",

			"[00FF00]【 X 】\n[FFFFFF]Ah, I guess that's right.",

			"[FF0000]【 Girl 】\n[FFFFFF]Hang in there.",

			"[00FF00]【 X 】\n[FFFFFF]I will. Don't worry.",

			"[FF0000]【 Girl 】\n[FFFFFF](How can't I worry...)",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "",
			"", "",
		},

		{
			//16
			"[FF0000]【 Girl 】\n[FFFFFF]Aaahh.... ugh....\n" +
			"I died again!",

			"[FF0000]【 Girl 】\n[FFFFFF]I gotta...\n" +
			"I gotta get stronger...",

			"[FF0000]【 Girl 】\n[FFFFFF]I feel uneasy...\n" +
			"I can't shake the feeling\n" +
			"something's happening...",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "",
		},

		{
			//17
			"[FF0000]【 Girl 】\n[FFFFFF]X! I can see through you!\n" +
			"What happened!?",

			"[00FF00]【 X 】\n[FFFFFF]I'm too late.\n" +
			"It looks like my time has come.",

			"[FF0000]【 Girl 】\n[FFFFFF]What...? Your time?\n" +
			"What are you talking about?",

			"[00FF00]【 X 】\n[FFFFFF]It seems I've been existing as\n" +
			"an ethereal body for too long.\n" +
			"It hasn't been easy maintaining\n" +
			"this state.",

			"[00FF00]【 X 】\n[FFFFFF]I've reached my limit.\n" +
			"I can't sustain it any longer.",

			"[00FF00]【 X 】\n[FFFFFF]It's too bad, I really thought if you\n" +
			"would be able to return my powers to me\n" +
			"that I'd be able to reconstruct my body\n" +
			"and carry out my responsibilities as\n" +
			"a Tuner again.",

			"[FF0000]【 Girl 】\n[FFFFFF]Is it because my tuning was too late...?\n" +
			"It is, isn't it?",

			"[00FF00]【 X 】\n[FFFFFF]No, it's not your fault.\n" +
			"It's my fault for stuffing that mochi\n" +
			"down my throat.",

			"[FF0000]【 Girl 】\n[FFFFFF]Don't say that...",

			"[00FF00]【 X 】\n[FFFFFF]There's nothing to worry about.\n" +
			"Even without me, a new Tuner\n" +
			"will appear.\n" +
			"I'm sure they'll be able to return\n" +
			"you to your world.",

			"[FF0000]【 Girl 】\n[FFFFFF]I don't care about that right now!\n" +
			"Isn't there anything I can do!?",

			"[00FF00]【 X 】\n[FFFFFF]I'm not sure...\n" +
			"If you defeat all of the monsters and\n" +
			"can tune this Silhouette World,\n" +
			"I might be saved...\n" +
			"You've still got a ways to go, I see.",

			"[FF0000]【 Girl 】\n[FFFFFF]I'm sorry... *sniff* I really am...",

			"[00FF00]【 X 】\n[FFFFFF]I'm the one that is sorry in the end here.\n" +
			"I've made you cry.",

			"[00FF00]【 X 】\n[FFFFFF]I'm sure you'll be able to defeat all of\n" +
			"the monsters that have gone rampant\n" +
			"and tune this Silhouette World.",

			"[00FF00]【 X 】\n[FFFFFF]Then you'll be able to return\n" +
			"to your world.\n" +
			"Don't give up.",

			"[FF0000]【 Girl 】\n[FFFFFF]OK...",

			"[00FF00]【 X 】\n[FFFFFF]Well, it's about time for us to part.\n" +
			"Heh, you can't even really see\n" +
			"me anymore, can you. Haha!",

			"[00FF00]【 X 】\n[FFFFFF]Farewell. Give my best to the new tu.......",

			"[FF0000]【 Girl 】\n[FFFFFF]If you just weren't so self-centered...\n" +
			"Bye-bye...",

			"Transferred to Expert Mode.",

			"", "", "", "", "", "", "", "", "",
		},

		{
			//18
			"[FF0000]【 Girl 】\n[FFFFFF]Aaarrgh! These monsters just keep\n" +
			"getting stronger!",

			"[FF0000]【 Girl 】\n[FFFFFF]But I'll get them! I gotta try harder!!",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "",
		},

		{
			//19
			"[FF0000]【 Girl 】\n[FFFFFF]He said something about\n" +
			"a new tuner showing up.\n" +
			"I wonder when that will happen.",

			"[FF0000]【 Girl 】\n[FFFFFF]They better not be sleeping\n" +
			"in or something.",

			"[FF0000]【 Girl 】\n[FFFFFF]In any case, I wonder what happened.",

			"[FF0000]【 Girl 】\n[FFFFFF]Will there really be a new tuner?",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "",
		},

		{
			//20
			"[00FF00]【 ??? 】\n[FFFFFF]Say, you the lil' girl taking over\n" +
			"for the Tuner?",

			"[FF0000]【 Girl 】\n[FFFFFF]Who's that?\n" +
			"Are... you the new tuner?",

			"[00FF00]【 X2 】\n[FFFFFF]Yoooou got it! I'm the new Tuner.\n" +
			"Weeelll, you can go ahead and\n" +
			"call me X if you'd like.",

			"[FF0000]【 Girl 】\n[FFFFFF] (He speaks a little slow....\n" +
			"I hope I'll be OK with this one...)",

			"[00FF00]【 X2 】\n[FFFFFF]Heeeeyyy,\n" +
			"I'm just as good as the rest of them!\n" +
			" No different from my predecessor.",

			"[FF0000]【 Girl 】\n[FFFFFF]...!? You can read minds!?",

			"[00FF00]【 X2 】\n[FFFFFF]Ha ha ha! Well,\n" +
			"I can't do thaaaaat!\n" +
			"Buuut, I can tell from that look\n" +
			"on your face.\n" +
			"You're very expressive with that thing,\n" +
			"aren't you?♪",

			"[FF0000]【 Girl 】\n[FFFFFF]Ah... I suppose I can't help it.\n" +
			" Anyway, nice to meet you.",

			"[00FF00]【 X2 】\n[FFFFFF]Yes, nice to meeeet you.\n" +
			"We should get along juuuuusst fine♪",

			"[FF0000]【 Girl 】\n[FFFFFF] (I wonder if all Tuners are weird...)",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "",
		},

		{
			//21
			"[FF0000]【 Girl 】\n[FFFFFF]Hey, your name is X too, right?\n" +
			"That can get confusing.",

			"[00FF00]【 X2 】\n[FFFFFF]Weeeell, we don't typically have names,\n" +
			"I just thought it'd be\n" +
			"suitable to call myself X.\n" +
			"You can call me whateeeeevvver you like.",

			"[FF0000]【 Girl 】\n[FFFFFF]Oh... OK then,\n" +
			"I'll call you Ecksy.",

			"[00FF00]【 Ecksy 】\n[FFFFFF]Haha! That's a gooooood one! Ecksy...\n" +
			"I liiiike it♪",

			"[FF0000]【 Girl 】\n[FFFFFF]I'm glad that you do. Well,\n" +
			"nice to meet you, Ecksy.",

			"[00FF00]【 Ecksy 】\n[FFFFFF]Yeeess, nice to meeeet you.",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "",
		},

		{
			//22
			"[FF0000]【 Girl 】\n[FFFFFF]I have a question.",

			"[00FF00]【 Ecksy 】\n[FFFFFF]Huh? Ask me aaaaaannything!\n" +
			"I'll tell you what I can.",

			"[FF0000]【 Girl 】\n[FFFFFF]If there's a new Tuner,\n" +
			"then I don't need to\n" +
			"fight anymore, right?\n" +
			"What am I still fighting for?",

			"[00FF00]【 Ecksy 】\n[FFFFFF]Ooooh, I got you.\n" +
			"About thaaat, you see, a Tuner's powers\n" +
			"are passed down from their predecessors\n" +
			"for generation to generaaaaation.",

			"[00FF00]【 Ecksy 】\n[FFFFFF]But seeing as my predecessor's\n" +
			"powers are scattered aaallllll\n" +
			"across the world...\n" +
			"Let's see, that looks like only 70%\n" +
			"of power that's been returned.",

			"[00FF00]【 Ecksy 】\n[FFFFFF]So the power I inherited is still 70%.\n" +
			"I can't send you back with\n" +
			"just 70% of my powers.\n" +
			"Sooorry.",

			"[FF0000]【 Girl 】\n[FFFFFF]I see... Well,\n" +
			"I guess I'll have to continue\n" +
			"defeating those rampant monsters\n" +
			"and collect your predecessor's\n" +
			"scattered powers.",

			"[00FF00]【 Ecksy 】\n[FFFFFF]You gooooot it♪\n" +
			"Let's work together to tune\n" +
			"this wooooorld♪",

			"[FF0000]【 Girl 】\n[FFFFFF]Yeah. Let's work together.",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "",
			"",
		},

		{
			//23
			"[FF0000]【 Girl 】\n[FFFFFF]70%, huh... Feels like I'm almost there.\n" +
			"Looking back at when I first got here,\n" +
			"those monsters sure have\n" +
			"gotten stronger.",

			"[FF0000]【 Girl 】\n[FFFFFF]I wonder if I'll be able to\n" +
			"defeat them all...",

			"[00FF00]【 Ecksy 】\n[FFFFFF]It's alright, don't worry.\n" +
			"You're already pretty strong there,\n" +
			"lil' girl!",

			"[FF0000]【 Girl 】\n[FFFFFF]Even though I'm dying more\n" +
			"than usual now...",

			"[00FF00]【 Ecksy 】\n[FFFFFF]Don't you worry about thaaaat♪\n" +
			"Look how faaaarr you've gotten out of\n" +
			"your predicament!\n" +
			"You're strooooong!\n" +
			"You can do it!",

			"[FF0000]【 Girl 】\n[FFFFFF]Oh, really?\n" +
			"You're gonna make me blush calling\n" +
			"me strong and cute like that\n" +
			"///Heh heh heh///",

			"[00FF00]【 Ecksy 】\n[FFFFFF](I don't recall saying she's cuuute...\n" +
			"Ah well, if it makes her happy♪)",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "",
			"", "", "",
		},

		{
			//24
			"[FF0000]【 Girl 】\n[FFFFFF](I've defeated quite a lot of them now,\n" +
			"haven't I.)",

			"[FF0000]【 Girl 】\n[FFFFFF](It really starts to take its\n" +
			"toll on you defeating all the monsters\n" +
			"in the world...)",

			"[FF0000]【 Girl 】\n[FFFFFF](Aaargh, he's disappeared,\n" +
			"what am I even doing...)",

			"[FF0000]【 Girl 】\n[FFFFFF](No, no, no!\n" +
			"If I get pessimistic\n" +
			"I'll never get anything done!)",

			"[FF0000]【 Girl 】\n[FFFFFF]Alright! I can do this!",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "",
		},

		{
			//25
			"[FF0000]【 Girl 】\n[FFFFFF]Ack!\n" +
			"All I needed to do was finish them off!\n" +
			"And now here I am, dead!!!",

			"[00FF00]【 Ecksy 】\n[FFFFFF]Hahaaaa♪ That's tooooo bad.",

			"[FF0000]【 Girl 】\n[FFFFFF]I thought for sure I had it!!\n" +
			"Argh! Next time! Next time for sure!",

			"[00FF00]【 Ecksy 】\n[FFFFFF]Getting fiiiiirred up now that\n" +
			"you're near the end, I see.",

			"[FF0000]【 Girl 】\n[FFFFFF]Of course!\n" +
			"I'll be able to return home!\n" +
			"My mother's warm rice!\n" +
			"My soft bed!\n" +
			"A BATH!!!!",

			"[00FF00]【 Ecksy 】\n[FFFFFF]Hahaaaa♪",

			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "",
			"", "", "", "",
		},

		{
			//26
			"[FF0000]【 Girl 】\n[FFFFFF]Ugh....Ahh... I did it!\n" +
			"I beat it!\n" +
			"Ecksy!",

			"[00FF00]【 Ecksy 】\n[FFFFFF]I knew you'd do it,\n" +
			"lil' girl!\n" +
			"Congraaaatulations!",

			"[FF0000]【 Girl 】\n[FFFFFF]I did it...\n" +
			"I DID IT!!!!!\n" +
			"Now... now I can FINALLY go home...!",

			"[00FF00]【 Ecksy 】\n[FFFFFF]That's right! You can!\n" +
			"All my powers have returned,\n" +
			"too! I'll return you back home!!",

			"[FF0000]【 Girl 】\n[FFFFFF]....",

			"[00FF00]【 Ecksy 】\n[FFFFFF]Lil' girl?",

			"[FF0000]【 Girl 】\n[FFFFFF]It's just...",

			"[FF0000]【 Girl 】\n[FFFFFF]I can't help but get a little teary... Haha!",

			"[00FF00]【 Ecksy 】\n[FFFFFF]You did well, lil' girl...",

			"[FF0000]【 Girl 】\n[FFFFFF]I can't stop crying... *weep*",

			"[00FF00]【 Ecksy 】\n[FFFFFF]Now noooow, it's alright.\n" +
			"That's a good girl...",

			"[FF0000]【 Girl 】\n[FFFFFF]Alright! Ugh...",

			"[FF0000]【 Girl 】\n[FFFFFF]Finally...\n" +
			"It's over...",

			"[FF0000]【 Girl 】\n[FFFFFF]This kid... the M9...\n" +
			"Thank you for your hard work and\n" +
			"fighting alongside me.",

			"[FF0000]【 Girl 】\n[FFFFFF]I'm happy to be returning,\n" +
			"but I feel a bit sad.",

			"[00FF00]【 Ecksy 】\n[FFFFFF]Aaaawww, you're so sweet.\n" +
			"If you'd like I keep keep\n" +
			"you here forever?",

			"[FF0000]【 Girl 】\n[FFFFFF]I'm going to have to pass.",

			"[00FF00]【 Ecksy 】\n[FFFFFF]Haha♪",

			"[FF0000]【 Girl 】\n[FFFFFF]Alright,\n" +
			"I guess it's time for me to go, Ecksy.",

			"[00FF00]【 Ecksy 】\n[FFFFFF]I know、\n" +
			"Close your eeeeeeyes？",

			"[FF0000]【 Girl 】\n[FFFFFF]Yes...",

			"[FF0000]【 Girl 】\n[FFFFFF]I close my eyes...",

			"[00FF00]【 Ecksy 】\n[FFFFFF]Then、lil'girl ",

			"[00FF00]【 Ecksy 】\n[FFFFFF]Bye",

			"[FF0000]【 Girl 】\n[FFFFFF]...Bye... Ecksy",

			"[FF0000]【 Girl 】\n[FFFFFF]（Bye... X・・・。）",

			"THE END",

			"Transferred to Hell Mode.",

			"",
			""
		},

		{
			//27
			"","","", "","","", "","","", "",
			"","","", "","","", "","","", "",
			"","","", "","","", "","","", "",
		},

	};



	// Use this for initialization
	void Start ()
	{
		// The manager is looked up by object name, so a GameObject called ResultManager carrying
		// ResultManagerScript must exist when this runs; if Find returns null, the GetComponent
		// call throws.
		ResultManagerSc = GameObject.Find("ResultManager").GetComponent<ResultManagerScript>();
		// Reset every part of the state machine so the first line is shown with taps closed, and
		// no fade is treated as a text swap or as the end.
		SetumeiNo = 0;
		TouchOnFlg = false;
		NextTextFlg = false;
		EndFlg = false;

		// Scene range comes from the manager; the start row is shown first even if the end number
		// is not larger, because the end check only happens after a scene has run out.
		ViewClearNo = ResultManagerSc.StageClearStartNo;
		EndClearNo = ResultManagerSc.StageClearEndNo;

		SetTutorialData();
	}

	/// <summary>
	/// Public tap entry; it only forwards, so all gating by TouchOnFlg happens inside TachFunc.
	/// </summary>
	public void OnTap()
	{
		TachFunc();
	}

		//タップ時処理
	private void TachFunc()
	{
		// Taps are accepted only after a fade-in has finished, so taps during any fade, or after
		// the end, do nothing at all, not even play a sound.
		if( TouchOnFlg == true )
		{
			// The confirm sound plays only for accepted taps, once per line advance.
			SingletonMonoBehaviour<SoundManager>.Instance.PlaySE( EN_SE_SYSTEM.SE_PIKO_OK , false );

			// Becomes true when the line after the current one is empty or past the table, meaning
			// the current scene is finished.
			bool NextTextAllEndFlg = false;

			// A line index of 30 or more counts as the end of the scene without reading the table.
			// Below that, the cell after the current line is read to see whether another line
			// follows.
			if( SetumeiNo < 30 ){

				// Any system language other than Japanese uses the English table, the same choice
				// SetTutorialData makes when displaying, so the end check and the text shown
				// always come from the same table.
				if( Application.systemLanguage == SystemLanguage.Japanese ){
					// Looks one column ahead: an empty next cell means the current line is the
					// scene's last. For example, in row 26 the cell at column 28 is empty, so
					// column 27 is the final line shown before the scene ends.
					if( string.IsNullOrEmpty( StageClearTextJP[ViewClearNo,SetumeiNo+1] ) ) {
						NextTextAllEndFlg = true;
					}
				} else {
					if( string.IsNullOrEmpty( StageClearTextEN[ViewClearNo,SetumeiNo+1] ) ) {
						NextTextAllEndFlg = true;
					}
				}
			} else {
				// Out-of-range line index: treat the scene as finished.
				NextTextAllEndFlg = true;
			}

			// Either the whole sequence ends here, or the next scene starts; both branches leave
			// taps closed.
			if( NextTextAllEndFlg == true )
			{
				// Move to the next scene row before comparing, so EndClearNo acts as an exclusive
				// bound: with an end of 5, finishing scene 4 makes this 5 and ends the sequence.
				ViewClearNo++;
				// Last scene done: fade the text out and finish, instead of loading another scene.
				if( ViewClearNo >= EndClearNo )
				{
					// Close taps first so nothing else is accepted during the final fade and the
					// delayed destroy.
					TouchOnFlg = false;
					// The end-of-screen fade reuses the same TweenAlpha as line changes, whose
					// finished callback is TweenAlphaEnd.
					TweenAlpha TextLabelTw = TextLabel.gameObject.GetComponent<TweenAlpha>();
					// Starts the final fade-out; when it finishes, TweenAlphaEnd returns at once
					// because EndFlg is set below.
					TextLabelTw.PlayReverse();
					// Cleared so that, even apart from EndFlg, the final tween would never be read
					// as a request to swap in a new line.
					NextTextFlg = false;

					TouchOnFlg = false;
					// Marks the sequence as ended; TweenAlphaEnd checks this first.
					EndFlg = true;

					// Tells the result manager the story text is over while the fade is still
					// running.
					ResultManagerSc.StageClearTextEnd();

					// The object is removed half a second later, which leaves the fade-out that
					// delay to play before the label disappears.
					Object.Destroy( this.gameObject , 0.5f );

				}
				else
				{
					// Set to -1 because TweenAlphaEnd increments before displaying, so the new
					// scene opens at column 0 rather than column 1.
					SetumeiNo = -1;
					TweenAlpha TextLabelTw = TextLabel.gameObject.GetComponent<TweenAlpha>();
					// Fade the last line of the old scene out; the text swap to the new scene
					// waits for this tween to finish.
					TextLabelTw.PlayReverse();
					// Marks the running tween as a fade-out, so TweenAlphaEnd will advance and
					// load text instead of opening taps.
					NextTextFlg = true;
					// Taps stay closed until the new scene's first line has fully faded in.
					TouchOnFlg = false;
				}
			}
			else
			{
				// More lines remain in this scene: fade the current line out, and let
				// TweenAlphaEnd move SetumeiNo to the next column and fade that line in.
				TweenAlpha TextLabelTw = TextLabel.gameObject.GetComponent<TweenAlpha>();
				TextLabelTw.PlayReverse();
				// Marks this tween as a fade-out so the finished callback swaps the text.
				NextTextFlg = true;
				// Closed until the following fade-in ends, which stops repeated taps from skipping
				// lines mid-fade.
				TouchOnFlg = false;
			}

		}
	}

	/// <summary>
	/// Writes the line at [ViewClearNo, SetumeiNo] into the label for the system language and hides
	/// the tap prompt. It reads the tables directly, so SetumeiNo must already be a valid column (0
	/// to 29) when it is called.
	/// </summary>
	private void SetTutorialData()
	{
		// Same language split as TachFunc: Japanese uses the Japanese table, every other language
		// the English one.
		if( Application.systemLanguage == SystemLanguage.Japanese ){
			if( ViewClearNo == 10 && SetumeiNo == 1 )
			{
				// The PlayCt value from the player data singleton is concatenated into the
				// sentence where the table has its ○○ placeholder; for example, a value of 57
				// gives "君は今までに57 回死んでいるね。" on the second visual line.
				TextLabel.text = "[00FF00]【 X 】\n[FFFFFF]君は今までに\n" +
					SingletonMonoBehaviour<PlayerDataManagerScript>.Instance.GameData.PlayCt + " 回死んでいるね。\n" +
					"こんなに死んだのは世界広しと\n" +
					"言えど君だけだろうね。";
			} else {
				// Every other line comes straight from the Japanese table, with its color tags
				// kept for the label to interpret.
				TextLabel.text = StageClearTextJP[ViewClearNo,SetumeiNo];
			}
		} else {
			if( ViewClearNo == 10 && SetumeiNo == 1 )
			{
				// Built with explicit line breaks. The table's own [10, 1] text is a single
				// unbroken line, so only this built string decides how the line wraps, and the
				// placeholder in the table is never shown. A count of 57 reads "You've died 57
				// times so far."
				TextLabel.text = "[00FF00]【 X 】\n[FFFFFF]You've died " +
					SingletonMonoBehaviour<PlayerDataManagerScript>.Instance.GameData.PlayCt + " times so far.\n" +
					"There's probably no one else in the world\n" +
					"that's gone through it as much as you.";
			} else {
				// All other English lines come directly from the table.
				TextLabel.text = StageClearTextEN[ViewClearNo,SetumeiNo];
			}
		}
		// The prompt is hidden on every text change and is shown again only by TweenAlphaEnd after
		// the new line's fade-in ends, so it never appears while taps are closed.
		TouchLabelObj.SetActive(false);
	}

	/// <summary>
	/// Callback for the label's TweenAlpha finishing, as the existing note in TachFunc says. It
	/// chooses what to do from the flags: nothing after the end, open taps after a fade-in, or load
	/// the next line and fade it in after a fade-out.
	/// </summary>
	public void TweenAlphaEnd()
	{
		// After the final line starts fading, the finishing tween must not reopen taps or load
		// text, since the object is about to be destroyed and the manager has already been told
		// the text is over.
		if( EndFlg == true )
		{
			// Leaves every flag as TachFunc set it at the end.
			return;
		}

		// NextTextFlg false means the tween that just ended was a fade-in, or any tween not
		// started by a tap, so the line is now fully shown.
		if( NextTextFlg == false ) {
			// Reopens taps; this is the only place TouchOnFlg becomes true, so each tap needs a
			// finished fade-in first.
			TouchOnFlg = true;
			// Shows the tap prompt together with opening taps, so the prompt is visible exactly
			// while a tap would be accepted.
			TouchLabelObj.SetActive(true);
		} else {
			// Step to the next column; after a scene change this turns -1 into 0, otherwise it
			// moves from line n to n + 1, which TachFunc has already checked to be non-empty.
			SetumeiNo++;
			// Loads the new line into the label while it is faded out, so the swap is not seen,
			// and hides the prompt again.
			SetTutorialData();
			TweenAlpha TextLabelTw = TextLabel.gameObject.GetComponent<TweenAlpha>();
			// Fades the new line in; when this finishes, TweenAlphaEnd runs again and, with
			// NextTextFlg cleared below, opens taps.
			TextLabelTw.PlayForward();
			// Cleared so the next finished tween is treated as the end of a fade-in rather than
			// another text swap, which would otherwise skip a line.
			NextTextFlg = false;
		}
	}
}
