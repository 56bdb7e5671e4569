/*
 * Rebuilds the city list each time the panel opens, from Data.leagueWar.mapList. There is one
 * button per city whose status is 1, and the city matching the current cityInfo id is marked. A
 * tap hides the list and hands the city to the war screen's confirm panel.
 */
using UnityEngine;

/// <summary>
/// The cities whose fights are on, to change to another city's battle.
/// </summary>
public class LeagueWarCityListPanel : BaseMonoBehaviour
{
    public GameObject closeBtn;
    public UIGrid grid;
    public GameObject cityItem;

    void Awake()
    {
        cityItem.SetActive(false);
        UIEventListener.Get(closeBtn).onClick = go => gameObject.SetActive(false);
    }

    void OnEnable()
    {
        TransformUtils.removeAllChilds(grid.gameObject, true);
        foreach (LeagueWarData.Map info in Data.leagueWar.mapList)
        {
            if (info.status != 1)
            {
                continue;
            }
            GameObject item = NGUITools.AddChild(grid.gameObject, cityItem);
            item.name = "war" + info.id;
            item.SetActive(true);
            // The current-city suffix is added only where the map id equals
            // Data.leagueWar.cityInfo.id.
            string now = info.id == Data.leagueWar.cityInfo.id ? "（当前）" : "";
            item.transform.Find("nameTxt").GetComponent<UILabel>().text = info.city.name + now;
            IndexPanel.RegistUIButton(item, go =>
            {
                gameObject.SetActive(false);
                main.leagueWarPanel.warOkPanel.checkEnter(info);
            });
        }
        grid.Reposition();
    }
}
