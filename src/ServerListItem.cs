/*
 * One row in a server list: show stores the server info and its selection panel and fills the
 * labels, and a click hands the server to that panel.
 */
using UnityEngine;

public class ServerListItem : BaseMonoBehaviour
{

    public UISprite stateSign;
    public UILabel shortTxt;
    public UILabel nameTxt;
    ServerInfo _info;
    ServerSelectPanel _serverSelect;

    public void Awake()
    {
        UIEventListener.Get(gameObject).onClick = onClick;
    }

	private void onClick (GameObject go){
		SoundUtils.PlaySFX (SoundUtils.effect.click);
		// Servers with open code "3" are refused to non-VIP players with their tips text; show
		// must have run before any click.
		if (_info.open == "3" && !GlobalTools.VIP) {
			Tip.show(_info.tips, 20);
			return;
		}
		_serverSelect.showServerInfo(_info); 
	}

    public void OnEnable()
    {
        
    }

    public void OnDisable()
    {

    }

    public void show(ServerInfo info,ServerSelectPanel serverSelect)
    {
        this._serverSelect = serverSelect;
        this._info = info;
		stateSign.spriteName = ServerInfo.getStatusIconStr(_info.status, _info.open);
        shortTxt.text = info.@short;
        nameTxt.text = "[FFE818]" + info.title + "[-]" + ServerInfo.getStatusStr(info.status, info.open,_info.date);

    }
}
