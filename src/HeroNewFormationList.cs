/*
 * A scroll list of formation hero rows cloned from a hidden template. Each clone's HeroInfoItem
 * and its child FormationDragItem are tied to the same NewFormationPanel, with this list as the
 * drag item's scroll. The list can clear every row's selection or refresh the cpi display of rows
 * whose pid matches a given hero.
 */
using UnityEngine;

public class HeroNewFormationList : DynamicScrollView
{
    public GameObject heroItem;

    /// <summary>
    /// The template stays hidden so only activated clones appear in the grid.
    /// </summary>
    void Awake()
    {
        heroItem.gameObject.SetActive(false);
    }

    public GameObject addItem(HeroInfo info, NewFormationPanel formation)
    {
        GameObject item = NGUITools.AddChild(grid.gameObject, heroItem);
        item.SetActive(true);
        HeroInfoItem it = item.GetComponent<HeroInfoItem>();
        it.formation = formation;

        FormationDragItem f = item.GetComponentInChildren<FormationDragItem>();
        f.scroll = this;
        f.formation = formation;
        it.show(info, true);
        return item;
    }

    public void hideSelect()
    {
        int childs = Length();
        for (int i = 0; i < childs; i++)
        {
            GameObject item = getChild(i);
            HeroInfoItem it = item.GetComponent<HeroInfoItem>();

            it.hideSelect();
        }
    }

    public void showCpi(HeroInfo info)
    {
        int childs = Length();
        for (int i = 0; i < childs; i++)
        {
            GameObject item = getChild(i);
            HeroInfoItem it = item.GetComponent<HeroInfoItem>();
            // Every row with a matching pid is updated, not only the first.
            if (info.pid == it.info.pid)
            {
                it.showCpi(info);
            }
        }
    }
}
