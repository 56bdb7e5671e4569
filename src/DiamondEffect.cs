using UnityEngine;

/// <summary>
/// Diamonds raining over the screen for a while, as a lottery's win.
/// </summary>
public class DiamondEffect : BaseMonoBehaviour
{
    public UILabel countTxt;

    public void show(int count, float seconds)
    {
        gameObject.SetActive(true);
        countTxt.text = "+" + count;
        CancelInvoke("hide");
        Invoke("hide", seconds);
    }

    void hide()
    {
        gameObject.SetActive(false);
    }
}
