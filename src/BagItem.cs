using UnityEngine;

/// <summary>
/// An item in a bag row, with its selection frame.
/// </summary>
public class BagItem : ItemBox
{
    public GameObject select;
}
