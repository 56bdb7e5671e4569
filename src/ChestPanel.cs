/*
 * Runs an event dialog with an optional treasure chest. show resets the panel and starts the
 * typewriter text. A click on the chest sends the explore request once, plays the chest animations
 * after 0.1 s and hides the panel through main one second later. A Rich_event reply swaps in the
 * completion text.
 */
using UnityEngine;
using System;
using LitJson;

public class ChestPanel : BaseMonoBehaviour {

	public AvatarPanel avatarPanel;

	public UILabel talkTxt;

	public UILabel descTxt;

	public TypewriterEffect typeEffect; 

	public GameObject chest;

	public GameObject arrow;

	public UISpriteAnimation bigChest;
	
	public UISpriteAnimation chestLight;

	private main_event _info;

	/// <summary>
	/// Set on the first chest click and cleared in show, so repeated clicks send only one request
	/// each time the panel is shown.
	/// </summary>
	private bool isPlaying = false;


	public UILabel nameTxt;
	
	public HeroBox hero;
	
	// Use this for initialization
	public void Awake () {
		UIEventListener.Get(bigChest.gameObject).onClick = onClick;
	}
	
	public void OnEnable()
	{
		if(Socket != null)
		{
			Socket.addCallBack(CMD.Rich_event , onInfoBack);
		}
	}
	
	public void OnDisable()
	{
		if(Socket != null)
		{
			Socket.removeCallBack(CMD.Rich_event , onInfoBack);
		}
		// Drops pending showChest and showHide calls so a hidden panel is not animated or closed
		// later.
		CancelInvoke();
	}

	private void onInfoBack(JsonData msg)
	{
		talkTxt.text = _info.complete_des;
		typeEffect.ResetToBeginning();
		// The true argument makes the handler one-shot, so the arrow reappears once, after this
		// text finishes typing.
		EventDelegate.Add(typeEffect.onFinished,delegate() {
			arrow.gameObject.SetActive(true);
		}, true);

	}

	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		arrow.gameObject.SetActive(false);
		if(!isPlaying)
		{
			JsonData infoData = new JsonData();
			infoData["index"] = Data.adventure.getCrossCount();
			Socket.Send(CMD.RoleExplore_event,infoData);
			isPlaying = true;
			// Invoke takes the method name as a string, so renaming showChest or showHide breaks
			// these calls without a compile error.
			Invoke("showChest",0.1f);
		}

	}

	private void showChest()
	{
		bigChest.Play();
		chestLight.Play();
		descTxt.text = string.Empty;
		TweenRotation tween = bigChest.GetComponent<TweenRotation>();
		tween.enabled = false;
		Invoke("showHide",1);
	}

	private void showHide()
	{
		main.hideChestPanel();
	}

	public void show(main_event info)
	{
		isPlaying = false;
		gameObject.SetActive(true);
		_info = info;
		nameTxt.text = HeroConstants.getHeroName(Data.role.role_name , Data.hero.master.quality);
		hero.show(Data.hero.master.mod, Data.hero.master.quality ,true);
		arrow.gameObject.SetActive(false);

		talkTxt.text = !string.IsNullOrEmpty(info.event_des) ? info.event_des : " 策划啊什么的，您就说点什么吧！";
		typeEffect.ResetToBeginning();
		EventDelegate.Add(typeEffect.onFinished,delegate() {
			arrow.gameObject.SetActive(true);
		}, true);
		// Only event type 4 shows the chest; for other types the chest is inactive and cannot be
		// clicked.
		bigChest.gameObject.SetActive(info.type == 4);
		chest.gameObject.SetActive(info.type == 4);
		descTxt.text = "点击宝箱打开";
		avatarPanel.show(false,null , "sheif" , true);

		bigChest.ResetToBeginning();
		bigChest.Pause();

		chestLight.ResetToBeginning();
		chestLight.Pause();

		TweenRotation tween = bigChest.GetComponent<TweenRotation>();
		tween.enabled = true;
		avatarPanel.avatar1.showEmotion(BaseAvatar.Face.Love);
	}

	private void shake(int count , Vector2 init , GameObject go)
	{
		// Moves go to a random point up to 40 units from init on each axis. On finish it calls
		// itself with count lowered until count is zero, then returns to init. For example, count
		// 2 gives three jumps and a return.
		TweenPosition tp = (go.GetComponent<TweenPosition>() ?? go.AddComponent<TweenPosition>());
		tp.duration = 0.1f;
		tp.from = init;
		tp.delay = 0;
		tp.to = new Vector3(init.x+UnityEngine.Random.Range(-40,40),init.y+UnityEngine.Random.Range(-40,40));
		tp.ResetToBeginning();
		tp.PlayForward();

		if(count <= 0)
		{
			EventDelegate.Add(tp.onFinished,delegate() {
				tp.duration = 0.1f;
				tp.from = tp.to;
				tp.delay = 0;
				tp.to = init;
				tp.ResetToBeginning();
				tp.PlayForward();
			}, true);
		}else{
			EventDelegate.Add(tp.onFinished,delegate() {
				count --;
				shake(count , init , go);
			}, true);
		}
	}


}
