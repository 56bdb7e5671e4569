/*
 * Settings panel with music, sound and screen toggles saved through ES2, plus buttons that open
 * the sign, head, name and league panels or log out. OnEnable reads the saved toggles back and
 * enables the league button only after enough server days; onClick routes each button to its
 * handler.
 */
using UnityEngine;

public class SettingPanel : BaseMonoBehaviour
{
	public GameObject smallCloseBtn;
	public UIToggle musicBtn;
	public UIToggle voiceBtn;
	public UIToggle screenBtn;
	public GameObject quitBtn;
	public GameObject signBtn;
	public UIButton memberBtn;
	public GameObject headBtn;
	public GameObject nameBtn;
	public GameObject leagueBtn;
	public SettingSetSignPanel signPanel;
	public HeadPicturePanel headPanel;
	public SettingNamePanel namePanel;
	public SettingLeaguePanel leaguePanel;
	public UILabel leagueTipTxt;

	public void Awake()
	{
		UIEventListener.Get (smallCloseBtn).onClick = onClick;
		UIEventListener.Get(memberBtn.gameObject).onClick = onClick;
		UIEventListener.Get(quitBtn).onClick = onClick;
		UIEventListener.Get(musicBtn.gameObject).onClick = onClick;
		UIEventListener.Get(voiceBtn.gameObject).onClick = onClick;
		UIEventListener.Get(screenBtn.gameObject).onClick = onClick;
		UIEventListener.Get(signBtn.gameObject).onClick = onClick;
		UIEventListener.Get(headBtn.gameObject).onClick = onClick;
		UIEventListener.Get(nameBtn.gameObject).onClick = onClick;
		UIEventListener.Get(leagueBtn.gameObject).onClick = onClick;
		memberBtn.gameObject.SetActive (false);
	}

	private void onMusicChange()
	{
		// The toggle is saved as 1 or 0 under a tag in UserInfo.txt, which OnEnable reads back; 0
		// mutes the music.
		int i = (musicBtn.value == true ? 1 : 0);
		SoundManager.MuteMusic (!(i == 1));	
		ES2.Save<int>(i,"UserInfo.txt?tag=music");
	}

	private void onVoiceChange()
	{
		int i = (voiceBtn.value == true ? 1 : 0);
		SoundManager.MuteSFX(!(i==1));
		ES2.Save<int>(i,"UserInfo.txt?tag=sfx");

	}

	private void onScreenChange()
	{
		// On calls openScreen on main.adventrue, off calls closeScreen.
		int i = (screenBtn.value == true ? 1 : 0);
		if (i == 1) {
			BaseMonoBehaviour.main.adventrue.openScreen();
		} else {
			BaseMonoBehaviour.main.adventrue.closeScreen();
		}
		ES2.Save<int>(i,"UserInfo.txt?tag=screenmsg");
	}

	public void OnEnable()
	{
		// A tag never saved counts as 1, so each toggle starts on.
		int music = ES2.Exists ("UserInfo.txt?tag=music") ? ES2.Load<int> ("UserInfo.txt?tag=music") : 1;
		int sfx = ES2.Exists ("UserInfo.txt?tag=sfx") ? ES2.Load<int> ("UserInfo.txt?tag=sfx") : 1;
		int screenmsg = ES2.Exists ("UserInfo.txt?tag=screenmsg") ? ES2.Load<int> ("UserInfo.txt?tag=screenmsg") : 1;
		musicBtn.value = (music == 1);
		voiceBtn.value = (sfx == 1);
		screenBtn.value = (screenmsg == 1);
		setting_info info = (setting_info)Cache.SettingInfo ["change_league_day"];
		leagueTipTxt.text = string.Format ("{0}{1}{2}", "开服满", info.value, "天后可用");
		// With change_league_day 7 and server_day 5 the button is disabled and the tip shown; from
		// day 7 the button is enabled and the tip hidden.
		leagueBtn.GetComponent<UIButton> ().isEnabled = Data.role.server_day>=System.Convert.ToInt32(info.value);
		leagueTipTxt.gameObject.SetActive (Data.role.server_day<System.Convert.ToInt32(info.value));
	}

	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		// The member button is hidden in Awake; a click on it only shows a tip and returns.
		if (go == memberBtn.gameObject) {
			Tip.show("[00ff00]开发组尚且不敢出来见人呢（你有本事做游戏，你有本事见人啊）[-]",20);
			return;
		}
		if (smallCloseBtn == go) {
			BaseMonoBehaviour.main.hideSettingPanel ();
		} else if (quitBtn == go) {
			// Without an SDK login the Login scene loads directly; otherwise Manager.logout
			// handles leaving.
			if(!BralezaSDK.isLogin)
			{
				UnityEngine.SceneManagement.SceneManager.LoadScene("Login");
				return;
			}
			Manager.logout ();
		} else if (musicBtn.gameObject == go ) {
			onMusicChange();
		} else if (voiceBtn.gameObject == go) {
			onVoiceChange();
		} else if (screenBtn.gameObject == go) {
			onScreenChange();
		}else if (signBtn.gameObject == go ) {
			signPanel.gameObject.SetActive(true);
		} else if (headBtn == go) {
			headPanel.gameObject.SetActive(true);
		} else if (nameBtn == go) {
			// Name and league panels go through show so their contents refresh; sign and head
			// panels are only activated.
			namePanel.show();
		} else if (leagueBtn == go) {
			leaguePanel.show();
		}
	}
}
