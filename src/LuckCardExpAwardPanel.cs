/*
 * Plays a reveal animation for explore rewards. show fills the grid's ItemBoxes from reward
 * strings and calls OpenMovie, which slides the once or ten item aside while the side buttons part
 * and the black strip widens. While a tween runs, all button and item colliders are off, so clicks
 * cannot start a second animation midway. Clicking the enabled side button runs CloseMovie, which
 * plays the same motions backward, restores both items and deactivates the panel. The type
 * argument (1 for once, 2 for ten) decides which item moves and which button becomes clickable.
 */
using System.Collections.Generic;
using UnityEngine;

public class LuckCardExpAwardPanel : BaseMonoBehaviour {
	public GameObject explorePanel;
	public GameObject tenItem;
	public GameObject onceItem;

	public GameObject rightBtn;
	public GameObject leftBtn;
	
	public GameObject black;

	public UIGrid Grid;
	/// <summary>
	/// One ItemBox per grid child, in name order; show fills it by reward position.
	/// </summary>
	private List<ItemBox> boxList;

	/// <summary>
	/// Duration in seconds of each tween in both movies.
	/// </summary>
	private float showTime = 0.3f;
	
	public void Awake () {
		boxList = new List<ItemBox>();
		// Expects grid child i to be named ItemBox(i+1); a grid with 10 children looks up ItemBox1
		// to ItemBox10 and hides each one.
		for(int i = 0;i < Grid.transform.childCount;i ++){
			ItemBox item = Grid.transform.Find("ItemBox"+(i+1)).GetComponent<ItemBox>();
			boxList.Add(item);
			item.gameObject.SetActive(false);
		}

		UIEventListener.Get(rightBtn).onClick = onClick;
		UIEventListener.Get(leftBtn).onClick = onClick;
	}

	private void onClick(GameObject go){
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if(go == rightBtn){
			// The right button only accepts clicks after a type 2 opening, so it closes with type
			// 2; the left button likewise closes with type 1.
			CloseMovie(2);
		} else if(go == leftBtn){
			CloseMovie(1);
		}
	}

	public void show(int type,List<string> reslist){
		gameObject.SetActive(true);
		// The grid stays hidden until the opening tween finishes and the grid has been
		// repositioned.
		Grid.gameObject.SetActive(false);
		rightBtn.GetComponent<BoxCollider>().enabled = false;
		leftBtn.GetComponent<BoxCollider>().enabled = false;
		onceItem.GetComponent<BoxCollider>().enabled = false;
		tenItem.GetComponent<BoxCollider>().enabled = false;

		for(int i = 0;i < boxList.Count;i ++){
			boxList[i].gameObject.SetActive(false);
		}
		
		// Each string is parsed into an item for the box at the same index.
		for(int i = 0;i < reslist.Count;i ++){
			ItemInfo info = ResInfo.str2item(reslist[i]);
			boxList[i].show(info, true);
			boxList[i].gameObject.SetActive(true);
		}
		OpenMovie(type);
	}

	private void OpenMovie(int type){
		// Type 1 hides the ten item and slides the once item from x -140 to 200, with the grid on
		// the left at -67. Type 2 mirrors this: the ten item moves from 140 to -200 and the grid
		// sits at 67. Any other type moves no item.
		if(type == 1){
			tenItem.gameObject.SetActive(false);
			onceItem.transform.localPosition = new Vector3(-140,31,0);
			Grid.transform.localPosition = new Vector3(-67,31,0);
			TweenPosition onceTween = MovieUtils.getComponent<TweenPosition>(onceItem);
			onceTween.delay = 0f;
			onceTween.duration = showTime;
			onceTween.from = new Vector3(-140, 31, 0f);
			onceTween.to = new Vector3(200, 31, 0f);
			onceTween.ResetToBeginning();
			onceTween.PlayForward();
		} else if(type == 2) {
			onceItem.gameObject.SetActive(false);
			tenItem.transform.localPosition = new Vector3(140,31,0);
			Grid.transform.localPosition = new Vector3(67,31,0);
			TweenPosition tenTween = MovieUtils.getComponent<TweenPosition>(tenItem);
			tenTween.delay = 0f;
			tenTween.duration = showTime;
			tenTween.from = new Vector3(140, 31, 0f);
			tenTween.to = new Vector3(-200, 31, 0f);
			tenTween.ResetToBeginning();
			tenTween.PlayForward();
		}

		rightBtn.transform.localPosition = new Vector3(27,35,0);
		leftBtn.transform.localPosition = new Vector3(-27,35,0);
		// The black strip starts narrow on x only (0.1) and widens to full width while the buttons
		// move out to x ±260.
		black.transform.localScale = new Vector3(0.1f,1f,1f);
		TweenPosition endrightTween = MovieUtils.getComponent<TweenPosition>(rightBtn);
		endrightTween.delay = 0f;
		endrightTween.duration = showTime;
		endrightTween.from = new Vector3(27, 35, 0f);
		endrightTween.to = new Vector3(260, 35, 0f);
		endrightTween.ResetToBeginning();
		endrightTween.PlayForward();
		TweenPosition endleftTween = MovieUtils.getComponent<TweenPosition>(leftBtn);
		endleftTween.delay = 0f;
		endleftTween.duration = showTime;
		endleftTween.from = new Vector3(-27, 35, 0f);
		endleftTween.to = new Vector3(-260, 35, 0f);
		endleftTween.ResetToBeginning();
		endleftTween.PlayForward();
		TweenScale endTween = MovieUtils.getComponent<TweenScale>(black);
		endTween.delay = 0f;
		endTween.duration = showTime;
		endTween.from = new Vector3(0.1f, 1f, 1f);
		endTween.to = new Vector3(1f, 1f, 1f);
		endTween.ResetToBeginning();
		endTween.PlayForward();
		// One-shot: after showTime, only the button that matches the type becomes clickable, both
		// items accept clicks again, and the grid appears laid out.
		EventDelegate.Add(endTween.onFinished,delegate(){
			rightBtn.GetComponent<BoxCollider>().enabled = type == 2;
			leftBtn.GetComponent<BoxCollider>().enabled = type == 1;
			onceItem.GetComponent<BoxCollider>().enabled = true;
			tenItem.GetComponent<BoxCollider>().enabled = true;
			Grid.gameObject.SetActive(true);
			Grid.Reposition();
		},true);
	}

	/// <summary>
	/// Runs OpenMovie's motions backward from their end positions, keeping the grid hidden and
	/// every collider off until the strip has shrunk.
	/// </summary>
	private void CloseMovie(int type){
		Grid.gameObject.SetActive(false);
		rightBtn.GetComponent<BoxCollider>().enabled = false;
		leftBtn.GetComponent<BoxCollider>().enabled = false;
		onceItem.GetComponent<BoxCollider>().enabled = false;
		tenItem.GetComponent<BoxCollider>().enabled = false;

		if(type == 1){
			onceItem.transform.localPosition = new Vector3(200,31,0);
			Grid.transform.localPosition = new Vector3(-67,31,0);
			TweenPosition onceTween = MovieUtils.getComponent<TweenPosition>(onceItem);
			onceTween.delay = 0f;
			onceTween.duration = showTime;
			onceTween.from = new Vector3(200, 31, 0f);
			onceTween.to = new Vector3(-140, 31, 0f);
			onceTween.ResetToBeginning();
			onceTween.PlayForward();
		} else if(type == 2) {
			tenItem.transform.localPosition = new Vector3(-200,31,0);
			Grid.transform.localPosition = new Vector3(67,31,0);
			TweenPosition tenTween = MovieUtils.getComponent<TweenPosition>(tenItem);
			tenTween.delay = 0f;
			tenTween.duration = showTime;
			tenTween.from = new Vector3(-200, 31, 0f);
			tenTween.to = new Vector3(140, 31, 0f);
			tenTween.ResetToBeginning();
			tenTween.PlayForward();
		}
		
		rightBtn.transform.localPosition = new Vector3(27,35,0);
		leftBtn.transform.localPosition = new Vector3(-27,35,0);
		black.transform.localScale = new Vector3(0.1f,1f,1f);
		TweenPosition endrightTween = MovieUtils.getComponent<TweenPosition>(rightBtn);
		endrightTween.delay = 0f;
		endrightTween.duration = showTime;
		endrightTween.from = new Vector3(260, 35, 0f);
		endrightTween.to = new Vector3(27, 35, 0f);
		endrightTween.ResetToBeginning();
		endrightTween.PlayForward();
		TweenPosition endleftTween = MovieUtils.getComponent<TweenPosition>(leftBtn);
		endleftTween.delay = 0f;
		endleftTween.duration = showTime;
		endleftTween.from = new Vector3(-260, 35, 0f);
		endleftTween.to = new Vector3(-27, 35, 0f);
		endleftTween.ResetToBeginning();
		endleftTween.PlayForward();
		TweenScale endTween = MovieUtils.getComponent<TweenScale>(black);
		endTween.delay = 0f;
		endTween.duration = showTime;
		endTween.from = new Vector3(1f, 1f, 1f);
		endTween.to = new Vector3(0.1f, 1f, 1f);
		endTween.ResetToBeginning();
		endTween.PlayForward();
		// Both items are shown again so the next show starts from a panel where either item can
		// move; deactivating the panel last ends the sequence.
		EventDelegate.Add(endTween.onFinished,delegate(){
			rightBtn.GetComponent<BoxCollider>().enabled = type == 2;
			leftBtn.GetComponent<BoxCollider>().enabled = type == 1;
			onceItem.gameObject.SetActive(true);
			tenItem.gameObject.SetActive(true);
			onceItem.GetComponent<BoxCollider>().enabled = true;
			tenItem.GetComponent<BoxCollider>().enabled = true;
			gameObject.SetActive(false);
		},true);
	}
}
