using UnityEngine;
using UnityEngine.UI;

// Fits this object's RectTransform (the text's background) to the width of its localized text.
public class ResizeByLocalizationText : MonoBehaviour
{
    public float Padding = 80f;

    private Text _txt;

    public void SetTxt(Text t)
    {
        _txt = t;
    }

    public void Resize()
    {
        RectTransform rect = transform as RectTransform;
        rect.sizeDelta = new Vector2(_txt.preferredWidth + Padding, rect.sizeDelta.y);
    }
}
