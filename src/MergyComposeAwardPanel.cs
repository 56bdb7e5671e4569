/*
 * Shows a single item in its box with its power line, and hides itself when the close button is
 * clicked; show leaves the panel's active state alone.
 */
using UnityEngine;

/// <summary>
/// The piece just forged, over the reward effects that NewEquipMergePanel plays.
/// </summary>
public class MergyComposeAwardPanel : BaseMonoBehaviour
{
    public GameObject mBg;
    public GameObject infoBg;
    public UISpriteAnimation effect1;
    public UISpriteAnimation effect2;
    public UISpriteAnimation effectStar;
    public GameObject effectRound;
    public ItemBox itemBox;
    public UILabel cpiTxt;
    public GameObject closeBtn;

    void Awake()
    {
        // Closing only deactivates the panel, so a later show simply overwrites the box and label.
        UIEventListener.Get(closeBtn).onClick = go => gameObject.SetActive(false);
    }

    public void show(ItemInfo info)
    {
        itemBox.show(info, false);
        cpiTxt.text = "战力:" + info.cpi;
    }
}
