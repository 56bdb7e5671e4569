/*
 * Plays a full-screen reveal of a card used in the land war: showMovie fills the texts and
 * sprites, then chains DOTween flip, scale and rise tweens. When the rise ends it plays a glow
 * animation and slides in the usage tip. The glow's onFinished handler, registered in Awake, calls
 * hideCard, which flies the card up and fades it out. Tweens tagged with the transform as their
 * target are what the DOTween.Kill(transform) reset stops when a new card interrupts.
 */
using UnityEngine;
using DG.Tweening;

public class LandWarBigCard : BaseMonoBehaviour {
	public UISpriteAnimation bigLight;
	public UILabel nameTxt;
	public UILabel descTxt;
	public UISprite signSp;
	public UISprite cardTipBg;
	public UILabel useTxt;

	private UISprite card;
	public float timeShow=0.5f;
	public float keepTime=3;
	public float initScale=0.2f;

	void Awake(){
		card = GetComponent<UISprite> ();
		// The glow finishing is what starts the exit, so the card stays on screen for the glow
		// plus keepTime before it begins to leave.
		EventDelegate.Add (bigLight.onFinished,()=>{
			hideCard();
			bigLight.gameObject.SetActive(false);
		});
	}

	public void showInfo(){

	}

	public void showMovie(LandWarData.UseCardInfo useCard){
		union_war_card cardInfo=(union_war_card)Cache.UnionWarCardList[useCard.id];
		nameTxt.text=cardInfo.name;
		// A card sent to our own union is shown from the sender's side ("used on us"); otherwise
		// it reads as our use on the target union.
		bool isDebuff=useCard.to==Data.role.union_id;
		descTxt.text=cardInfo.desc_3;
		// Category 1 colours the usage line green, any other category red; the same test picks the
		// badge sprite below.
		string color=cardInfo.category==1?"[00ff00]":"[ff0000]";
		if(isDebuff){
			useTxt.text=color+StringUtil.getStarName(useCard.fshort_name)+useCard.fname+"\n对我们使用了[-]";
		}else{
			useTxt.text=color+"我们对"+StringUtil.getStarName(useCard.tshort_name)+useCard.tname+"使用了[-]";
		}


		gameObject.SetActive (true);
		cardTipBg.gameObject.SetActive (false);
		cardTipBg.alpha = 1;
		card.alpha = 1;
		card.spriteName = cardInfo.category==1?"badgecard1":"badgecard2";
		signSp.spriteName = "card"+cardInfo.id;
		// Rotation, scale, position and alphas are reset first so a card replayed while still
		// visible starts from the same pose every time; the earlier card's tweens and glow stop,
		// so its fade does not hide this one.
		DOTween.Kill(transform);
		bigLight.gameObject.SetActive(false);
		transform.localRotation = Quaternion.Euler (0, 0, 0);
		transform.DOLocalRotate (new Vector3 (0, 360, 0), timeShow, RotateMode.FastBeyond360);

		transform.localScale = new Vector3 (initScale, initScale, initScale);
		transform.DOScale (Vector3.one, timeShow);

		transform.localPosition = new Vector3 (0, -116);
		transform.DOLocalMoveY (-16, timeShow).OnComplete(()=>{
			// Category 2 plays the beffect0 frames and every other category plays geffect0.
			bigLight.namePrefix=cardInfo.category==2?"beffect0":"geffect0";
			bigLight.gameObject.SetActive(true);
			bigLight.ResetToBeginning();
			bigLight.Play();
			cardTipBg.gameObject.SetActive(true);
			useTxt.transform.localPosition=new Vector3(0,30);
			useTxt.transform.DOLocalMoveY(-3,timeShow);
			// The tip background fades over timeShow/2 and starts keepTime - timeShow/2 after the
			// rise ends; with the defaults 0.5 and 3 it waits 2.75 s and is gone at 3.0 s.
			// SetTarget(transform) lets a replay kill this fade too.
			DOTween.ToAlpha(()=>cardTipBg.color,x=>cardTipBg.color=x,0,timeShow/2).SetDelay(keepTime-timeShow/2).SetTarget(transform);

		});
	}

	public void hideCard(){
		// Both exit tweens wait keepTime, then run for timeShow: the card rises to y=84 while its
		// alpha drops to 0.
		transform.DOLocalMoveY (84, timeShow).SetDelay (keepTime);
		DOTween.ToAlpha (() => card.color, x => card.color = x, 0, timeShow).SetDelay(keepTime).SetTarget(transform).OnComplete (()=>{
			// The object is deactivated only after the fade, so it is invisible before it is
			// switched off.
			gameObject.SetActive(false);
		});

	}
}
