using UnityEngine;

/// <summary>
/// The union screen, as far as the tournament needs it: the tournament's close button comes back
/// here, and the return button goes on to the main screen.
/// </summary>
public class KnightPanel : BaseMonoBehaviour
{
	public GameObject returnBtn;

	public void Awake()
	{
		UIEventListener.Get(returnBtn).onClick=onClick;
	}

	private void onClick(GameObject go)
	{
		SoundUtils.PlaySFX(SoundUtils.effect.click);
		BaseMonoBehaviour.main.hideKnightPanel();
	}
}
