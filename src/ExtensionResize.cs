using UnityEngine;
using UnityEngine.UI;

public class ExtensionResize
{
    /// <summary>
    /// Sizes the text's rect to its characters at its font size.
    /// </summary>
    public static void Resize(Text text, bool resize)
    {
        text.GetComponent<RectTransform>().sizeDelta = new Vector2(text.text.Length * text.fontSize, text.fontSize);
    }

    /// <summary>
    /// Sizes the image's rect to its sprite, scaled.
    /// </summary>
    public static void Resize(Image image, bool resize, float scaleX, float scaleY)
    {
        image.GetComponent<RectTransform>().sizeDelta = new Vector2(image.sprite.rect.width * scaleX, image.sprite.rect.height * scaleY);
    }
}
