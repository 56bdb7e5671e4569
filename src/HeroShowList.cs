/*
 * A scroll list of HeroListHeadItem cells. The template is hidden on Awake, and addItem clones it
 * under the grid (or the scroll view when no grid is set), activates the clone and fills it from a
 * hero_info.
 */
using UnityEngine;

public class HeroShowList : DynamicScrollView
{

    public UIDragScrollView heroItem;

    void Awake()
    {
        heroItem.gameObject.SetActive(false);
    }


    public GameObject addItem(hero_info info)
    {
        GameObject addGo;
        GameObject item = heroItem.gameObject;
        if (grid)
        {
            addGo = NGUITools.AddChild(grid.gameObject, item);
        }
        else
        {
            addGo = NGUITools.AddChild(scroll.gameObject, item);
        }

        addGo.SetActive(true);
        HeroListHeadItem headitem = addGo.GetComponent<HeroListHeadItem>();
        headitem.show(info);

        return addGo;
    }
}
