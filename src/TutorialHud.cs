/*
 * HudTarget keeps a UI element over a world transform, and HudText shows floating text that waits,
 * then fades and rises before handing its object to ManaReso.Save.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class HudTarget : MonoBehaviour
{
    public Transform PosTra;

    void FixedUpdate()
    {
        // Converts to screen space each fixed step, so PosTra must be set and a main camera
        // present.
        transform.position = Camera.main.WorldToScreenPoint(PosTra.position);
    }
}

public class HudText : Regist
{
    public Text Text_;
    public Text Text
    {
        get
        {
            if (Text_ == null)
            {
                Text_ = GetComponent<Text>();
            }
            return Text_;
        }
        set
        {
            Text_ = value;
        }
    }
    public float Speed;
    public float StayTimer;
    public bool Lock;

    public override bool RegistImmed()
    {
        if (base.RegistImmed()) return true;

        enabled = true;

        return false;
    }

    void FixedUpdate()
    {
        StayTimer -= Time.fixedDeltaTime;
        if (StayTimer < 0)
        {
            // Lock makes the fade start only once per Show, while the upward drift continues every
            // step.
            if (!Lock)
            {
                Lock = true;
                Text.TweenForCG();
            }
            transform.position += new Vector3(0, Speed * Time.fixedDeltaTime, 0);
        }
    }

    public void Show(string str, Color color, int size, float speed, float time, float stay)
    {
        Text.text = str;
        Text.color = color;
        Text.fontSize = size;

        Lock = false;

        Speed = speed;
        StayTimer = stay;
        // Alpha is reset to 1 so a reused text starts fully visible; for example stay 1 and speed
        // 50 hold it for a second, then it rises 50 units per second while fading.
        var tweenCG = Text.CreateTweenCG(1, 0, time, true, true, Curve.EaseOutQuad);
        tweenCG.CanvasGroup.alpha = 1;
        tweenCG.AddEventOnetime(EventType.ForwardFinish, () =>
        {
            ManaReso.Save(gameObject, false);
        });
    }
}
