/*
 * Shows itself only for a positive count with small set; while GlobalTools.isBanshu is set, show
 * changes nothing.
 */
using UnityEngine;

public class TipSign : MonoBehaviour
{
    public void show(int count,bool small=true)
    {
        if(GlobalTools.isBanshu)
            return;

        gameObject.SetActive(count > 0&&small);
    }

    public void hide()
    {
        gameObject.SetActive(false);
    }
}
