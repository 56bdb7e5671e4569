/*
 * Edits the role's signature: opening the panel fills the input with the current signature or a
 * random suggestion, save sends Role_sign, and the reply closes the panel and stores the sent
 * text.
 */
using UnityEngine;

public class SettingSetSignPanel : BaseMonoBehaviour
{
	public UIInput nameTxt;
	public GameObject saveBtn;
	public GameObject cancelBtn;
	private string sentSign;

	void Awake()
	{
		UIEventListener.Get (saveBtn).onClick = onClick;
		UIEventListener.Get (cancelBtn).onClick = onClick;
		// Cuts the signature to 15 characters on submit.
		EventDelegate.Add(nameTxt.onSubmit, delegate() {
			if(nameTxt.value.Length>15)
			{
				nameTxt.value = nameTxt.value.Substring(0,15);
			}
		});
	}

	public void OnEnable()
	{
		if(Socket)
		{
			Socket.addCallBack(CMD.Role_sign,onInfo);
			// personal_sign is a comma-separated list, and one entry is picked at random when the
			// role has no signature; without Socket the input is not refilled.
			setting_info info = (setting_info)Cache.SettingInfo["personal_sign"];
			string[] arr = info.value.Split(',');
			string txt = arr[Random.Range(0,arr.Length)];
			nameTxt.value = !string.IsNullOrEmpty(Data.role.sign) ? Data.role.sign : txt;
			BoxCollider _box = nameTxt.GetComponent<BoxCollider> ();
			_box.center = new Vector3 (0f, 2f, 0f);
			_box.size = new Vector3 (550f, 35f, 0f);
		}
	}

	public void OnDisable()
	{
		if(Socket)
		{
			Socket.removeCallBack(CMD.Role_sign, onInfo);
		}
	}
	
	private void onInfo(LitJson.JsonData msg)
	{
		gameObject.SetActive (false);
		// The saved signature is what was sent, whatever the field holds by now.
		Data.role.sign = sentSign;
		Tip.show ("设置成功！",20);
	}

	public void show()
	{
		gameObject.SetActive (true);
	}

	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		if (saveBtn == go) {
			LitJson.JsonData _data = new LitJson.JsonData ();
			sentSign = nameTxt.value;
			_data ["text"] = sentSign;
			Socket.Send (CMD.Role_sign, _data);
		} else {
			// Any other click closes without sending.
			gameObject.SetActive (false);
		}
	}
}
