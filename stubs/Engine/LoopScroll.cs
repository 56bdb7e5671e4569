// Stands in for the looping scroll list plug-in for NGUI: a shown row (its widget) and the data a row shows.
using UnityEngine;

public class LoopItemObject
{
    public UIWidget widget;
}

public class LoopItemData
{
}
