/*
 * A result popup for a skill level-up. show writes the level into the text and number sprite and
 * opens the panel with its effects hidden. showEffect then replays a scale tween and a one-shot
 * star animation, and a click on the overlay closes the panel.
 */
using UnityEngine;

public class HeroSkillSuccessPanel : BaseMonoBehaviour
{
    public UILabel currentTxt;
    public UILabel nextTxt;
    public UISprite numSign;

    public GameObject black;
    public GameObject effect;
    public UISpriteAnimation winStar;

    public void Awake()
    {
        UIEventListener.Get(black).onClick = OnClick;

    }

    private void OnClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        gameObject.SetActive(false);
    }

    private void showEffect()
    {
        SoundUtils.PlaySFX("win");
        effect.SetActive(true);
        winStar.gameObject.SetActive(true);
        var tweenScale = effect.GetComponent<TweenScale>();
        tweenScale.duration = 0.5f;
        tweenScale.delay = 0;
        tweenScale.enabled = true;
        tweenScale.ResetToBeginning();
        tweenScale.PlayForward();

        winStar.ResetToBeginning();
        winStar.Play();
        
        // The handler is added as one-shot, so it is removed after hiding the star once instead of
        // building up across shows.
        EventDelegate.Add(winStar.onFinished, () =>
        {
            winStar.gameObject.SetActive(false);
        }, true);
    }

    public void show(int skillLevel)
    {
        currentTxt.text = "勇者所有技能提升到" + skillLevel + "级！";
        numSign.spriteName = skillLevel + "s";

        gameObject.SetActive(true);
        // Both effects are turned off first so showEffect always starts from a hidden state.
        effect.SetActive(false);
        winStar.gameObject.SetActive(false);
        showEffect();
    }
}
