/*
 * Resizes the mask's width to a fraction of the width it had at Start; 0.6 on 200 gives 120.
 * instance refers to whichever bar woke last.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiHealthBar : MonoBehaviour
{
    public Image mask;
    float originalSize;
    public static UiHealthBar instance { get; private set; }

    private void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        originalSize = mask.rectTransform.rect.width;
    }

    public void SetValue(float value)
    {
        mask.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, originalSize * value);
    }
}
