/*
 * Shows the result of a land-war attack: score, enemy stamina hit, win or loss, and a title sprite
 * chosen by whether the land was held. While open it hides the game guide, and the level-up panel
 * too if it is showing, and OnDisable brings them back. show() fills the texts, activates the
 * panel and plays a chained scale-in of background, title and ring. A click on the dark backdrop
 * closes it only after the animation has advanced or after enough clicks.
 */
using UnityEngine;
using DG.Tweening;

public class LandWarFirePanel : BaseMonoBehaviour {
	public UISprite titleSp;
	public UISpriteAnimation effect;
	public UISpriteAnimation effect1;
	public GameObject sp1;
	public GameObject sp2;

	public UILabel scoreTxt;
	public UILabel hitTxt;
	public UILabel winTxt;
	
	public GameObject black;
	public GameObject title;
	public GameObject ring;
	public GameObject bg;
	/// <summary>
	/// moving counts backdrop clicks; it starts at 0 per showing and is set to 3 once the title has
	/// grown.
	/// </summary>
	public int moving;
	
	private string _showStr;
	
	private bool openLevelPanel;
	private bool openLevelGift;

	public void Awake(){
		UIEventListener.Get(black).onClick=onClick;
		EventDelegate.Add(effect.onFinished,()=>{
			effect.gameObject.SetActive(false);
		});
		EventDelegate.Add(effect1.onFinished,()=>{
			effect1.gameObject.SetActive(false);
		});
	}

	public void OnEnable(){
		if(main.gameGuide.isGuide){
			main.gameGuide.gameObject.SetActive(false);
		}
		if(main.levelUpPanel.gameObject.activeSelf){
			main.levelUpPanel.gameObject.SetActive(false);
			// Only a level-up panel that this panel hid is reopened on close; openLevelPanel
			// remembers that.
			openLevelPanel=true;
		}
		effect.gameObject.SetActive (false);
		effect1.gameObject.SetActive (false);
	}
	
	public void OnDisable(){
		if(openLevelPanel){
			main.levelUpPanel.gameObject.SetActive(true);
		}else if(main.gameGuide.isGuide){
			main.gameGuide.gameObject.SetActive(true);
		}
		openLevelPanel=false;
		effect.gameObject.SetActive (false);
		effect1.gameObject.SetActive (false);
	}
	
	private void onClick(GameObject go){
		// Before the animation sets moving to 3, the first two clicks only count up and the third
		// closes the panel.
		if(moving>=2){
			SoundUtils.PlaySFX (SoundUtils.effect.click);
			gameObject.SetActive (false);
		}else{
			moving++;
		}
	}
	
	public void show(int score,int hit,int held,int win){
		CancelInvoke ();
		showAward (score,hit,held,win);
	}
	
	private void showAward(int score,int hit,int held,int win){
		// During a battle nothing is shown, and the panel keeps its previous state.
		if(main.inBattle){
			return;
		}
		moving = 0;
		showItem (score,hit,held,win);
		// Activating the panel runs OnEnable, which hides the effects, before the animation
		// starts.
		gameObject.SetActive (true);
		showMovie ();
	}
	
	public void showMovie(){
		effect.gameObject.SetActive (false);
		effect1.gameObject.SetActive (false);
		title.SetActive (false);
		ring.SetActive (false);
		// Each stage starts only when the one before it has finished: background 0.1 s, title 0.1
		// s, ring 0.15 s, and then the two sprites that showItem hid.
		bg.transform.localScale = new Vector3(1,0.1f);
		bg.transform.DOScaleY (1, 0.1f).OnComplete(()=>{
			title.SetActive (true);
			title.transform.localScale = new Vector3(0.1f,0.1f);
			title.transform.DOScale (new Vector3(1,1), 0.1f).OnComplete(()=>{
				ring.SetActive(true);
				ring.transform.localScale = new Vector3(0.1f,0.1f);
				moving = 3;
				ring.transform.DOScale (new Vector3(1,1), 0.15f).OnComplete(()=>{
					sp1.SetActive(true);
					sp2.SetActive(true);
				});
				
			});
		});
	}
	
	private void delayShowEffect(){
		effect1.gameObject.SetActive (true);
		effect1.ResetToBeginning ();
		effect1.Play ();
	}
	
	private void showItem(int score,int hit,int held,int win){
		sp1.SetActive (false);
		sp2.SetActive (false);
		// Only a positive score gets a plus sign; zero and negative scores print as they are.
		string sign = score>0?"+":"";
		scoreTxt.text = "[FFD12D]个人积分[-][00ff00]"+sign+score+"[-]";
		hitTxt.text = "[FFD12D]敌人耐力[-][00ff00]"+hit+"[-]";
		winTxt.text = win==0?"[FF0000](战斗失败)":"[00FF00](战斗胜利)";
		// held 1 picks the cgjbdr title and any other value picks gjxg; MakePixelPerfect then
		// resizes the sprite to that image.
		titleSp.spriteName = held==1?"cgjbdr":"gjxg";
		titleSp.MakePixelPerfect ();
	}
}
