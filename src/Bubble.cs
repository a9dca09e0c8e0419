/*
 * Shows a single modal message bubble whose optional title, body, icon and buttons are held in
 * static references that RegistImmed looks up once. Show plays a sound, tweens the box and dim
 * background forward and wires the buttons, while Close plays both tweens backward. RegistImmed
 * must have run before Show or Close, since both use these statics.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Bubble : Regist
{
    public static Text Tit;
    public static Text Lab;
    public static Image Icon;
    public static Button Cancel;
    public static Button Confirm;
    public static Transform Box;
    public static Transform Background;

    public override bool RegistImmed()
    {
        if (base.RegistImmed()) return true;

        Box = ManaReso.Get("K_Bubble0");
        Background = ManaReso.Get("K_Bubble");
        Tit = ManaReso.Get<Text>("K_Tit");
        Lab = ManaReso.Get<Text>("K_Lab");
        Icon = ManaReso.Get<Image>("K_Icon");
        Cancel = ManaReso.Get<Button>("K_Cancel");
        Confirm = ManaReso.Get<Button>("K_Confirm");

        // The box grows from zero to full scale and the background fades in, both over a quarter
        // second; Show and Close only replay these tweens.
        Box.CreateTweenScale(Vector3.zero, Vector3.one, 0.25f, false, true, Curve.EaseOutQuad);
        Background.CreateTweenGra(0, 0.7058824f, 0.25f, false, true, Curve.EaseOutQuad, true);

        return false;
    }

    public static void Show(string tit = null, string lab = null, Sprite sprite = null,
        UnityAction confirmAction = null, UnityAction cancelAction = null, bool enableCancle = true)
    {
        ManaAudio.PlayClip(Clip.BubbleClip);

        Box.TweenForScale();
        Background.TweenForGra();

        //tit
        if (string.IsNullOrEmpty(tit))
        {
            Tit.SetActive(false);
        }
        else
        {
            Tit.SetActive(true);
            Tit.text = tit;
        }

        //lab
        if (string.IsNullOrEmpty(lab))
        {
            Lab.SetActive(false);
        }
        else
        {
            Lab.SetActive(true);
            Lab.text = lab;
        }

        //icon
        if (sprite == null)
        {
            Icon.SetActive(false);
        }
        else
        {
            Icon.SetActive(true);
            Icon.sprite = sprite;
        }

        // With no actions the cancel button hides and confirm just closes. Otherwise Close is
        // attached first to each button, which then plays the click sound and runs its own action
        // if given.
        if (cancelAction == null && confirmAction == null)
        {
            Cancel.SetActive(false);
            Confirm.SetButtonEvent(Close);
        }
        else
        {
            Cancel.SetActive(true);
            Cancel.SetButtonEvent(Close);
            Cancel.AddButtonEvent(() =>
            {
                ManaAudio.PlayClip(Clip.BtnClip);
            });
            if (cancelAction != null)
            {
                Cancel.AddButtonEvent(cancelAction);
            }
            else if (!enableCancle)
            {
                Cancel.SetActive(false);
            }

            Confirm.SetButtonEvent(Close);
            Confirm.AddButtonEvent(confirmAction);
            Confirm.AddButtonEvent(() =>
            {
                ManaAudio.PlayClip(Clip.BtnClip);
            });
        }
    }

    public static void Close()
    {
        Box.TweenBacScale();
        Background.TweenBacGra();

        ManaAudio.PlayClip(Clip.CloseClip);
    }
}
