using UnityEngine;

/// <summary>
/// A label that counts up (or down) from the number it shows to a new one.
/// </summary>
public class DynamicCountLabel : MonoBehaviour
{
    public float duration = 1f;
    private int from, to;
    private float passed;

    public UILabel getLabel
    {
        get { return GetComponent<UILabel>(); }
    }

    void Awake()
    {
        enabled = false;
    }

    public void showCount(int count)
    {
        int.TryParse(getLabel.text, out from);
        to = count;
        passed = 0;
        enabled = true;
    }

    void Update()
    {
        passed += Time.deltaTime;
        float t = Mathf.Clamp01(passed / duration);
        getLabel.text = Mathf.RoundToInt(from + (to - from) * t).ToString();
        if (t >= 1)
            enabled = false;
    }
}
