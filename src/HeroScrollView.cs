/*
 * Builds hero rows for an awakening list. addItem clones heroObject under the grid, or directly
 * under the scroll view when no grid is set, links the row to the given HeroAwakeList and has it
 * display the hero.
 */
using UnityEngine;

public class HeroScrollView : DynamicScrollView
{
    public GameObject heroObject;


    public void Start()
    {

    }

    public void OnEnable()
    {

    }

    public GameObject addItem(HeroInfo info, HeroAwakeList heroList)
    {
        GameObject addGo;
        GameObject item = heroObject;
        if (grid)
        {
            addGo = NGUITools.AddChild(grid.gameObject, item);
        }
        else
        {
            addGo = NGUITools.AddChild(scroll.gameObject, item);
        }

        HerolistItem herolistItem = addGo.GetComponent<HerolistItem>();
        herolistItem.list = heroList;

        herolistItem.show(info);

        return addGo;
    }



}
