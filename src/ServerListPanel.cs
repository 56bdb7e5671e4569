/*
 * A server list screen that swaps with the selection panel. show rebuilds both lists, and the
 * close button hides this screen and reactivates the selection panel.
 */
using UnityEngine;

public class ServerListPanel : BaseMonoBehaviour {

    public GameObject smallCloseBtn;
    public ServerList selfList;
    public ServerList allList;
    public ServerSelectPanel serverSelect;
	// Use this for initialization
 	void Awake ()
    {
        UIEventListener.Get(smallCloseBtn).onClick = onClick;
    }

    void onClick(GameObject go)
    {
		SoundUtils.PlaySFX (SoundUtils.effect.click);
        gameObject.SetActive(false);
        serverSelect.gameObject.SetActive(true);
    }

    public void show()
    {
        gameObject.SetActive(true);

        // Each list is cleared before refilling so entries aren't duplicated on reopening. Every
        // row gets serverSelect so its click reaches the selection panel.
        selfList.removeItems();
        for (int i = 0; i < Data.serverSelfList.Count; i++)
        {
            ServerInfo info = (ServerInfo)Data.serverSelfList[i];
            selfList.addItem(info, serverSelect);
        }
        selfList.Reposition();

        allList.removeItems();
        for (int i = 0; i < Data.serverAllList.Count; i++)
        {
            ServerInfo info = (ServerInfo)Data.serverAllList[i];
            allList.addItem(info,serverSelect);
        }
        allList.Reposition();
    }

}
