/*
 * Shows this panel for one second the first time show is called, then hides it and runs the
 * callback; while the static isShow flag is set, the callback runs at once with nothing shown.
 */
using System;
using UnityEngine;

public class BanquanPanel : BaseMonoBehaviour
{

	public GameObject black;


	public static bool isShow;
	public BanquanPanel()
	{
	}

	void Awake(){
	}

	public void Start()
	{

	}

	public void show(Action callback)
	{
		if(isShow){
			if(callback!=null)
				callback();
			return;
		}
		
		// The flag is set before the delayed hide, so a second call during that second skips the
		// display.
		isShow = true;
		this.gameObject.SetActive(true);
		MovieUtils.delayCall(this.gameObject,1.0f,()=>{
			this.gameObject.SetActive(false);
			if(callback!=null)
				callback();
		});
	}


	void onClick(GameObject go){
		
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		this.gameObject.SetActive(false);
	}
}
