using UnityEngine;

public class TipSign : MonoBehaviour
{
    public void show(int count,bool check=true)
    {
        // When isBanshu is set, the badge is never changed, so it keeps its current visibility.
        if(GlobalTools.isBanshu)
            return;

        gameObject.SetActive(count > 0&&check);
    }

    public void hide()
    {
        gameObject.SetActive(false);
    }
}
