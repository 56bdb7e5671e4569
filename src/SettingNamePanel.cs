/*
 * Renames the role. show loads the current name, resizes the input's collider and shows either the
 * free label or the cost from change_name_req. Save sends Role_rename, behind a cost confirmation
 * when rename_num is above zero, and onRename stores the reply and sends the player back to login.
 */
using UnityEngine;

public class SettingNamePanel : BaseMonoBehaviour
{
	public UIInput nameTxt;
	public GameObject saveBtn;
	public GameObject closeBtn;
	public UILabel freeTxt;
	public UILabel reqTxt;

	setting_info change_name_req;
	void Awake()
	{
		UIEventListener.Get (saveBtn).onClick = onClick;
		UIEventListener.Get (closeBtn).onClick = onClick;
		// Cuts the name to 7 characters when the input is submitted.
		EventDelegate.Add(nameTxt.onSubmit, delegate() {
			if(nameTxt.value.Length>7)
			{
				nameTxt.value = nameTxt.value.Substring(0,7);
			}
		});
	}

	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (go == saveBtn) {
			// A positive rename_num means the rename costs diamonds, so it is confirmed first; the
			// cost setting is read again here.
			if(Data.role.rename_num>0)
			{
				change_name_req = (setting_info)Cache.SettingInfo["change_name_req"];
				ItemInfo _info = ResInfo.str2item(change_name_req.value);
				DiamondsDialog.show("提示", "本次改名需要"+_info.num+"彩钻(只消耗彩钻)",Data.checkDiamondsTip(DiamondsTip.RoleChangeName),delegate(bool boo,bool check) {
					if(boo)
					{
						LitJson.JsonData _data = new LitJson.JsonData();
						_data["name"] = nameTxt.value;
						Socket.Send(CMD.Role_rename,_data);

						if(check)
						{
							Data.addDiamondsTip(DiamondsTip.RoleChangeName);
						}
					}
				},null);
			}
			else
			{
				LitJson.JsonData _data = new LitJson.JsonData();
				_data["name"] = nameTxt.value;
				Socket.Send(CMD.Role_rename,_data);
			}
		} else if (go == closeBtn) {
			gameObject.SetActive (false);
		}
	}

	public void OnEnable()
	{
		if(Socket)
		{
			Socket.addCallBack(CMD.Role_rename,onRename);
		}
	}

	public void OnDisable()
	{
		if(Socket)
		{
			Socket.removeCallBack(CMD.Role_rename,onRename);
		}
	}

	private void onRename(LitJson.JsonData msg)
	{
		// The server's count and name replace the local ones before the return to login.
		Data.role.rename_num = (int)msg ["data"] ["num"];
		Data.role.role_name = msg ["data"] ["name"].ToString();

		Dialog.show ("提示","修改成功, 将退回到登录界面",delegate(bool yes) {
			if(yes)
			{
				if(!BralezaSDK.isLogin)
				{
					UnityEngine.SceneManagement.SceneManager.LoadScene("Login");
				}
				else
				{
					Manager.logout();
				}
			}
		});
	}
	public void show()
	{
		gameObject.SetActive (true);
		// Fixed placeholder text stands in when the role has no name.
		nameTxt.value = !string.IsNullOrEmpty(Data.role.role_name) ? Data.role.role_name : "我乃输入框";
		BoxCollider _box = nameTxt.GetComponent<BoxCollider> ();
		// The collider is reset to a 310 by 35 box centred on the input each time the panel opens.
		_box.center = new Vector3 (0f, 0f, 0f);
		_box.size = new Vector3 (310f, 35f, 0f);

		if (Data.role.rename_num > 0) {
			freeTxt.gameObject.SetActive(false);
			reqTxt.gameObject.SetActive(true);
			change_name_req = (setting_info)Cache.SettingInfo["change_name_req"];
			ItemInfo _info = ResInfo.str2item(change_name_req.value);
			reqTxt.text = string.Format("{0}{1}", "本次需要" ,_info.num);
		} else {
			freeTxt.gameObject.SetActive(true);
			reqTxt.gameObject.SetActive(false);
		}
	}
}
