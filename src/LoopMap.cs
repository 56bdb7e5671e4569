using UnityEngine;

/// <summary>
/// The floor's background, two copies side by side that scroll left while the team walks.
/// </summary>
public class LoopMap : BaseMonoBehaviour
{
    public UISprite bg1;
    public UISprite bg2;
    public bool move;
    public float speed;

    public void initMap(string background)
    {
        bg1.spriteName = bg2.spriteName = background;
        bg1.transform.localPosition = Vector3.zero;
        bg2.transform.localPosition = new Vector3(bg1.width, 0, 0);
    }

    void Update()
    {
        if (!move)
            return;
        foreach (UISprite bg in new[] { bg1, bg2 })
        {
            Vector3 pos = bg.transform.localPosition;
            pos.x -= speed;
            // A copy that has left the screen goes round behind the other.
            if (pos.x <= -bg.width)
                pos.x += 2 * bg.width;
            bg.transform.localPosition = pos;
        }
    }
}
