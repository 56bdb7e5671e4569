/*
 * Shell of the league screen: the back button returns to the index panel. show passes a nonzero
 * type on to LeagueInfoPanel.show, which opens the honor panel at that type; a type of 0 does
 * nothing here.
 */
using UnityEngine;
using LitJson;

public class LeaguePanel : BaseMonoBehaviour
{
	public GameObject backBtn;
	public GameObject btn1;
	public GameObject btn2;
	public GameObject btn3;
	public LeagueInfoPanel info;


	private void Awake() {
		UIEventListener.Get(backBtn).onClick = onClick;
		UIEventListener.Get(btn1).onClick = onClick;
		UIEventListener.Get(btn2).onClick = onClick;
		UIEventListener.Get(btn3).onClick = onClick;
	}

	public void OnEnable() {
		if (Socket) {
			
		}
	}
	
	public void OnDisable() {
		if (Socket) {
			
		}
	}

	public void show(int type = 0) {
		if (type != 0) {
			info.show(type);
		}
	}

	private void onClick(GameObject go) {
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (backBtn == go) {
			main.showIndexPanel();
		}
	}
}
