/*
 * Builds and wires the game's UI once its prefabs are available. InitialInstantiate creates a UI
 * root under the transform that RegistImmed stored. It then spawns the canvas, camera and event
 * system, plus four groups under the canvas, and the Complete flag makes it run only once per
 * successful pass. RegistValueA fetches named UI objects through ManaReso, registers their texts
 * with ManaLan, creates the tweens that open and close each panel and attaches click handlers.
 * Several panels hide C_Main when they start opening and bring it back when they finish closing,
 * chaining one tween's callbacks into the next. LoginCallback and UpdateHint are later hooks that
 * update the reconnect label and the C_Manage outline.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using LitJson;

/// <summary>
/// Keeps its scene references in static fields so that static helpers such as InitialInstantiate
/// and UpdateHint can reach them without an instance; Instance itself is only set once RegistValueA
/// has run.
/// </summary>
public class ManaUI : Regist
{
    /// <summary>
    /// Becomes true only at the end of a successful InitialInstantiate; an early return for a
    /// missing UI bundle leaves it false, so a later call can try again.
    /// </summary>
    public static bool Complete;
    public static ManaUI Instance;

    /// <summary>
    /// Filled by InitialInstantiate from the spawned prefabs; they stay null until that method has
    /// succeeded.
    /// </summary>
    public static Transform Canvas, Camera;
    /// <summary>
    /// Transform is copied from this component in RegistImmed and becomes the parent of the
    /// generated UI root, so RegistImmed has to run before InitialInstantiate; otherwise the parent
    /// is set to null, which in Unity puts the root at the top level of the scene.
    /// </summary>
    public static Transform Transform, EventSystem;

    public static void InitialInstantiate()
    {
        // Calls after a successful run return here, which also keeps the Canvas entry from being
        // added to TraDic a second time.
        if (Complete) return;
        // Without the UI bundle nothing is created and Complete stays false.
        if (Bundle.UI == null)
        {
            return;
        }
        // A plain GameObject named UI groups the canvas, camera and event system under the stored
        // Transform.
        Transform groupUI = new GameObject("UI").transform;
        groupUI.parent = Transform;

        // The canvas has to exist before the four groups below, because each of them is parented
        // to it.
        Canvas = ManaReso.Get("Canvas", Folder.UI, false, groupUI, false, ObjType.Canvas);
        Camera = ManaReso.Get("MainCamera", Folder.UI, true, groupUI, false, ObjType.MainCamera);
        EventSystem = ManaReso.Get("EventSystem", Folder.UI, false, groupUI, false, ObjType.EventSystem);
        Transform group;
        // GroupA to GroupD are created under the canvas in this order, which sets their sibling
        // order, and each one is activated right after it is created.
        group = ManaReso.Get("GroupA", Folder.UI, true, Canvas, false, ObjType.GroupA, null);
        group.SetActive(true);
        group = ManaReso.Get("GroupB", Folder.UI, true, Canvas, false, ObjType.GroupB, null);
        group.SetActive(true);
        group = ManaReso.Get("GroupC", Folder.UI, true, Canvas, false, ObjType.GroupC, null);
        group.SetActive(true);
        group = ManaReso.Get("GroupD", Folder.UI, true, Canvas, false, ObjType.GroupD, null);
        group.SetActive(true);

        // The canvas is registered in TraDic under its GameObject name, and only then is
        // completion recorded.
        ManaReso.TraDic.Add(Canvas.name, Canvas);
        Complete = true;
    }

    /// <summary>
    /// When the base RegistImmed returns true, this returns true at once and leaves Transform
    /// unset; otherwise it records this component's transform and returns false.
    /// </summary>
    public override bool RegistImmed()
    {
        if (base.RegistImmed()) return true;
        Transform = transform;
        return false;
    }
    /// <summary>
    /// Delegates to the static InitialInstantiate, so its Complete guard also covers repeated
    /// Instantiate calls.
    /// </summary>
    public override void Instantiate()
    {
        InitialInstantiate();
    }
    /// <summary>
    /// Every lookup below goes through ManaReso by object name, so the prefabs from
    /// InitialInstantiate must already be spawned; handlers and tween callbacks mostly look their
    /// objects up again when they fire instead of holding references.
    /// </summary>
    public override void RegistValueA()
    {
        Instance = this;
        // str is reused as the current object name from block to block; every lambda below uses
        // literal names rather than str, so later reassignments of str do not change what a
        // handler acts on.
        string str;
        { //Group A
            { //A_Notice SignIn
                ManaReso.SetText("Ba_Lab");
                ManaReso.SetText("Ba_ConfirmLab");
                ManaReso.SetText("Bb_Title");
                ManaReso.SetText("Bb_GetLab");
                ManaReso.SetText("Bb_ConfirmLab");
                { //Content A
                    // B_SignIn fades between 0 and 1 with a 0.5 argument. While it opens, the
                    // C_Group0 buttons are played backward; once it has fully closed they are
                    // played forward again and C_Group's tween is marked InOrigin.
                    TweenRoot tween0 = ExtensionAnim.CreateTweenCG(ManaReso.Get("B_SignIn"), 0, 1, 0.5f, false, true, Curve.EaseOutQuad);
                    tween0.OnForwardStart += () =>
                    {
                        Transform trans = ManaReso.Get("C_Group0");
                        ExtensionAnim.TweenBacCG(trans);
                    };
                    tween0.OnBackwardFinish += () =>
                    {
                        Transform trans = ManaReso.Get("C_Group0");
                        ExtensionAnim.TweenForCG(trans);
                        trans = ManaReso.Get("C_Group");
                        ExtensionAnim.GetTweenCG(trans).InOrigin = true;
                    };
                }
                { //Content B
                    ExtensionAnim.CreateTweenCG(ManaReso.Get("Ba_Notice"), 0, 1, 0.5f, false, true, Curve.EaseOutQuad);
                }
                // Ba_Confirm chooses between opening the daily sign-in panel and simply closing
                // the notice.
                ManaReso.AddButtonEvent("Ba_Confirm", () =>
                {
                    ManaAudio.PlayClip(Clip.CurrentClip);
                    // The three differences compare server time with the last sign-in field by
                    // field, not as one elapsed span. Example: a last sign-in on 30 Jan and a
                    // server date of 2 Feb in the same year give day = -28, year = 0, month = 1,
                    // so the month test opens the sign-in; the same date on both sides gives all
                    // zeros and the notice closes.
                    int day = ManaServer.Time.Day - ManaSign.SignTime.Day;
                    int year = ManaServer.Time.Year - ManaSign.SignTime.Year;
                    int month = ManaServer.Time.Month - ManaSign.SignTime.Month;
                    if (day >= 1 || year >= 1 || month >= 1)
                    {
                        Transform trans;
                        trans = ManaReso.Get("Ba_Notice");
                        ExtensionAnim.TweenBacCG(trans);
                        trans = ManaReso.Get("Bb_SignIn");
                        ExtensionAnim.TweenForCG(trans);
                        // Ba_Notice is deactivated straight after its backward tween has been
                        // started.
                        ManaReso.SetActive("Ba_Notice", false);
                    }
                    else
                    {
                        // Nothing to claim: B_SignIn and the notice are both played backward, and
                        // B_SignIn's backward-finish callback then brings C_Group0 back.
                        Transform trans;
                        trans = ManaReso.Get("B_SignIn");
                        ExtensionAnim.TweenBacCG(trans);
                        trans = ManaReso.Get("Ba_Notice");
                        ExtensionAnim.TweenBacCG(trans);
                    }
                });
            }
            { //B_SignIn SignIn
                // Claiming calls ManaSign.Get and then swaps Bb_Get for the rotate effect and the
                // confirm button, so the claim button cannot be pressed twice while the panel
                // stays open.
                ManaReso.AddButtonEvent("Bb_Get", () =>
                {
                    ManaSign.Get();
                    ManaReso.SetActive("Bb_Get", false);
                    ManaReso.SetActive("Bb_Rotate", true);
                    ManaReso.SetActive("Bb_Confirm", true);
                    ManaAudio.PlayClip(Clip.CurrentClip);
                });
                { //Start
                    // Each time Bb_SignIn starts opening, it resets to the unclaimed layout: Get
                    // visible, both icons, Rotate and Confirm hidden.
                    TweenRoot tween0 = ExtensionAnim.CreateTweenCG(ManaReso.Get("Bb_SignIn"), 0, 1, 0.5f, false, true, Curve.EaseOutQuad);
                    tween0.OnForwardStart += () =>
                    {
                        ManaReso.SetActive("Bb_Get", true);
                        ManaReso.SetActive("Bb_IconB", false);
                        ManaReso.SetActive("Bb_IconA", false);
                        ManaReso.SetActive("Bb_Rotate", false);
                        ManaReso.SetActive("Bb_Confirm", false);
                    };
                }
                // Confirm closes all three sign-in layers, the already hidden notice included, so
                // B_SignIn's backward finish restores C_Group0 as usual.
                ManaReso.AddButtonEvent("Bb_Confirm", () =>
                {
                    Transform trans;
                    trans = ManaReso.Get("B_SignIn");
                    ExtensionAnim.TweenBacCG(trans);
                    trans = ManaReso.Get("Ba_Notice");
                    ExtensionAnim.TweenBacCG(trans);
                    trans = ManaReso.Get("Bb_SignIn");
                    ExtensionAnim.TweenBacCG(trans);
                    ManaAudio.PlayClip(Clip.BtnClip);
                });
            }
        }
        { //Group B
            // The mini-game label is registered for localization here, and again each time the
            // C_MiniGame shrink is reversed.
            str = "C_MiniGameLab";
            ManaLan.Add(ManaReso.Get<Text>(str), new LanStr("UI", str));
            { //Content A
                // C_Main is the main screen layer; most panels below play it backward when they
                // open and forward when they close.
                ExtensionAnim.CreateTweenCG(ManaReso.Get("C_Main"), 0, 1, 0.25f, false, true, Curve.EaseOutQuad);
            }
            { //Content A, B, C, D, E
                ExtensionAnim.CreateTweenCG(ManaReso.Get("C_Group"), 0, 1, 0.25f, false, true, Curve.EaseOutQuad);
                ExtensionAnim.CreateTweenCG(ManaReso.Get("C_Group0"), 0, 1, 0.25f, false, true, Curve.EaseOutQuad);
            }
            { //C_Setting
                str = "C_Setting";
                // Opens settings; L_Setting's own forward-start callback is what hides C_Main.
                ManaReso.SetButtonEvent(str, () =>
                {
                    ManaAudio.PlayClip(Clip.BtnClip);
                    Transform trans = ManaReso.Get("L_Setting");
                    ExtensionAnim.TweenForCG(trans);
                });
            }
            { //C_Achieve
                str = "C_Achieve";
                // A pulsing outline with end values 0 and 0.7882353 and a 1 argument; with
                // PingPong set, it keeps running back and forth.
                TweenRoot tween0 = ExtensionAnim.CreateTweenOutline(ManaReso.Get("C_Achieve"), 0, 0.7882353f, 1, true, true, Curve.EaseOutQuad);
                tween0.PingPong = true;
                // The click only starts the slide of M_Achieve0; that slide's forward-start
                // callback then hides C_Main and activates M_Achieve.
                ManaReso.AddButtonEvent("C_Achieve", () => 
                {
                    Transform trans = ManaReso.Get("M_Achieve0");
                    ExtensionAnim.TweenForVec(trans);
                    ManaAudio.PlayClip(Clip.BtnClip);
                });
            }
            { //C_Manage
                str = "C_Manage";
                // This is the outline that UpdateHint pauses or resumes depending on whether any
                // skill is unlocked.
                TweenRoot tween0 = ExtensionAnim.CreateTweenOutline(ManaReso.Get("C_Manage"), 0, 0.7882353f, 1, true, true, Curve.EaseOutQuad);
                tween0.PingPong = true;
                ManaReso.AddButtonEvent("C_Manage", () =>
                {
                    // The click only starts the slide of F_Manage0; the slide's callbacks handle
                    // C_Main and the F_Manage fade.
                    Transform trans = ManaReso.Get("F_Manage0");
                    ExtensionAnim.TweenForVec(trans);
                    ManaAudio.PlayClip(Clip.BtnClip);
                });
            }
            { //C_MiniGame
                str = "C_MiniGame";
                // The rect tween shrinks C_MiniGame to half its current sizeDelta. Example: a 200
                // x 120 button goes to 100 x 60; the Vector2 becomes a Vector3 with z = 0, so only
                // x and y matter.
                RectTransform rect = ManaReso.Get<RectTransform>(str);
                Vector3 src = rect.sizeDelta;
                Vector3 des = src * 0.5f;
                TweenRoot tweenRoot = ExtensionAnim.CreateTweenRect(ManaReso.Get(str), src, des, 1, true, true, Curve.EaseOutQuad, true);
                // Assigned with =, which replaces any handler already set. Starting the shrink
                // stops the outline pulse: PingPong is turned off and the outline runs backward.
                tweenRoot.OnForwardStart = () => 
                {
                    TweenOutline tweenLocal = ExtensionAnim.GetTweenOutline(ManaReso.Get("C_MiniGame"));
                    tweenLocal.PingPong = false;
                    tweenLocal.StartBackward();
                };
                // At full shrink the outline component is disabled and the button stops taking
                // clicks.
                tweenRoot.OnForwardFinish = () => 
                {
                    TweenOutline tweenLocal = ExtensionAnim.GetTweenOutline(ManaReso.Get("C_MiniGame"));
                    tweenLocal.Target.enabled = false;
                    ManaReso.Get<Button>("C_MiniGame").interactable = false;
                };
                // Growing back undoes both steps: the outline is resumed, restarted forward with
                // PingPong on and re-enabled, the label is registered with ManaLan again, and the
                // button becomes clickable.
                tweenRoot.OnBackwardFinish = () =>
                {
                    TweenOutline tweenLocal = ExtensionAnim.GetTweenOutline(ManaReso.Get("C_MiniGame"));
                    tweenLocal.Resume();
                    tweenLocal.StartForward();
                    tweenLocal.PingPong = true;
                    tweenLocal.Target.enabled = true;
                    string lanKey = "C_MiniGameLab";
                    { //Language
                        Text textComponent = ManaReso.Get<Text>(lanKey);
                        ManaLan.Add(textComponent, new LanStr("UI", lanKey));
                    }
                    ManaReso.Get<Button>("C_MiniGame").interactable = true;
                };
                {
                    // tweenRoot is reused for the outline tween. The callbacks above do not
                    // capture it; they fetch the outline through GetTweenOutline when they fire,
                    // so this reassignment does not affect them. The outline being created after
                    // those callbacks is harmless, since they run only later.
                    tweenRoot = ExtensionAnim.CreateTweenOutline(ManaReso.Get(str), 0, 0.7058824f, 1, true, true, Curve.EaseOutQuad);
                    tweenRoot.PingPong = true;
                    tweenRoot.StartBackward();
                    // A fade tween on C_MiniGame sits alongside its rect and outline tweens.
                    ExtensionAnim.CreateTweenCG(ManaReso.Get(str), 0, 1, 0.25f, false, true, Curve.EaseOutQuad);
                }
                // Entering the mini game plays GardenMini's vector tween forward and opens
                // D_MiniGame, whose forward start hides C_Main and fades the theme music, and then
                // calls GameEnter.
                ManaReso.AddButtonEvent(str, () => 
                {
                    Transform trans = ManaReso.Get("GardenMini");
                    ExtensionAnim.TweenForVec(trans);
                    trans = ManaReso.Get("D_MiniGame");
                    ExtensionAnim.TweenForCG(trans);
                    ManaMiniGame.GameEnter();
                    ManaAudio.PlayClip(Clip.BubbleClip);
                });
                // C_IncomeLab gets a graphic tween from 1 to 0 and a 2D move toward C_Pos, both
                // with a 2 argument; C_Pos's position is read once, here, not when the tween
                // plays.
                ExtensionAnim.CreateTweenGra(ManaReso.Get("C_IncomeLab"), 1, 0, 2, true, false, Curve.EaseOutQuad);
                ExtensionAnim.CreateTweenVec2D(ManaReso.Get("C_IncomeLab"), ManaReso.Get("C_Pos").position, 2, false, true, false, Curve.EaseOutQuad);
            }
            { //C_Visit
                str = "C_Visit";
                ManaReso.AddButtonEvent(str, () => 
                {
                    // A visit costs ManaVisit.Cost in coins, and everything below runs only inside
                    // Pay's success callback.
                    Current pay = Current.Coin;
                    ManaCenter.Pay(string.Empty, ManaVisit.Cost, pay, () => 
                    {
                        // Both flags are cleared before GetArchive starts; TweenComplete becomes
                        // true only once the black mask has finished its backward run.
                        ManaVisit.LoadComplete = false;
                        ManaVisit.TweenComplete = false;
                        ManaVisit.GetArchive();
                        ManaAudio.PlayClip(Clip.BubbleClip);
                        ManaReso.SetActive("C_Return", false);
                        { //Cool Time
                            // With a nonzero CoolTime the visit button is locked, and a one-time
                            // handler unlocks it when the C_VisitLab scale stream finishes
                            // forward.
                            if (ManaVisit.CoolTime != 0)
                            {
                                ManaReso.Get<Button>("C_Visit").interactable = false;
                                TweenRoot tweenRoot = ExtensionAnim.StreamReForScale(ManaReso.Get("C_VisitLab"));
                                tweenRoot.AddEventOnetime(EventType.ForwardFinish, () => { ManaReso.Get<Button>("C_Visit").interactable = true; });
                            }
                        }
                        TweenRoot tween0 = ExtensionAnim.GetTweenCG(ManaReso.Get("I_BlackMask"));
                        // The mask was created with a 2.5 argument; its Duration is set to 0.5
                        // here, and nothing in this class sets it back.
                        tween0.Duration = 0.5f;
                        tween0.StartBackward();
                        // Enter runs only after the mask's backward run ends; the handler is
                        // one-time, so each visit registers a fresh one.
                        tween0.AddEventOnetime(EventType.BackwardFinish, () =>
                        {
                            ManaVisit.TweenComplete = true;
                            ManaVisit.Enter();
                        });
                    }, false);
                });
            }
            { //C_Return
                str = "C_Return";
                ManaReso.AddButtonEvent(str, () => 
                {
                    // Returning hides both buttons first, so neither can be pressed while the mask
                    // runs, and calls Exit when the mask's backward run ends.
                    ManaReso.SetActive("C_Visit", false);
                    ManaReso.SetActive("C_Return", false);
                    TweenRoot tween0 = ExtensionAnim.GetTweenCG(ManaReso.Get("I_BlackMask"));
                    tween0.Duration = 0.5f;
                    tween0.StartBackward();
                    tween0.AddEventOnetime(EventType.BackwardFinish, () =>
                    {
                        ManaVisit.Exit();
                    });
                    ManaAudio.PlayClip(Clip.BubbleClip);
                });
            }
        }
        { //Group C
            //Main
            ManaReso.SetText("D_ScoreLab");
            // Sets the mini-game labels at registration; the same three texts are set again each
            // time D_MiniGame starts opening.
            ManaReso.SetText("D_BeginLab", Language.GetStr("UI", "D_BeginLab0"));
            ManaReso.SetText("D_StatusLab", Language.GetStr("UI", "D_StatusLab0"));
            { //Info
                // These pause and result texts are registered with ManaLan, using their own object
                // names as keys in the UI table.
                str = "Da_Lab";
                ManaLan.Add(ManaReso.Get<Text>(str), new LanStr("UI", str));
                str = "Da_QuitLab";
                ManaLan.Add(ManaReso.Get<Text>(str), new LanStr("UI", str));
                str = "Da_ScoreTit";
                ManaLan.Add(ManaReso.Get<Text>(str), new LanStr("UI", str));
                str = "Da_CancelLab";
                ManaLan.Add(ManaReso.Get<Text>(str), new LanStr("UI", str));
                str = "Da_GetAwardLab";
                ManaLan.Add(ManaReso.Get<Text>(str), new LanStr("UI", str));
            }
            { //D_Rip2
                str = "D_Rip2";
                // Each action button only forwards its operation type to ManaMiniGame.Operate.
                ManaReso.AddButtonEvent(str, () => 
                {
                    ManaMiniGame.Operate(OpType.Rip);
                });
                { //AniScale
                    // A quick bounce: the scale goes from 1 to 1.2 with a 0.1 argument and, on
                    // reaching 1.2, plays itself backward. The click handler above does not start
                    // it.
                    TweenRoot tweenScale = ExtensionAnim.CreateTweenScale(ManaReso.Get(str), new Vector3(1, 1, 1), new Vector3(1.2f, 1.2f, 1.2f), 0.1f, true, true, Curve.EaseOutQuad);
                    tweenScale.OnForwardFinish += () => { ExtensionAnim.TweenBacScale(ManaReso.Get("D_Rip2")); };
                }
            }
            { //D_Quit
                str = "D_Quit";
                ManaReso.AddButtonEvent(str, () =>
                {
                    // Quitting mid-game opens Da_Info as a confirmation dialog and sets Pause;
                    // Da_Cancel is what clears Pause again.
                    ManaAudio.PlayClip(Clip.CloseClip);
                    {
                        Transform trans;
                        trans = ManaReso.Get("Da_Info");
                        ExtensionAnim.TweenForCG(trans);
                        ManaMiniGame.Pause = true;
                    }
                    { //ExtensionAnim
                        // The coin and diamond groups' scale tweens are marked InDestination, as
                        // the flower group's is below when it is shown.
                        ExtensionAnim.GetTweenScale(ManaReso.Get("Da_CoinGroup")).InDestination = true;
                        ExtensionAnim.GetTweenScale(ManaReso.Get("Da_DiamondGroup")).InDestination = true;
                    }
                    ManaReso.SetText("Da_Tit", Language.GetStr("UI", "Da_Tit0"));
                    // Fixed reward texts; both labels are then resized and the groups'
                    // ContentSizeFitter components are enabled, so the group sizes follow the new
                    // text.
                    ManaReso.SetText("Da_CoinLab", "100+");
                    ManaReso.SetText("Da_DiamondLab", "10+");
                    ManaReso.SetActive("Da_Lab", true);
                    ManaReso.SetActive("Da_Quit", true);
                    ManaReso.SetActive("Da_Cancel", true);
                    ManaReso.SetActive("Da_CoinLab", true);
                    ManaReso.SetActive("Da_DiamondLab", true);
                    // Quit-mode layout: the message, Quit, Cancel and both amounts are visible,
                    // while the second row, score title, award button and flower group are hidden.
                    ManaReso.SetActive("Da_HGroup1", false);
                    ManaReso.SetActive("Da_ScoreTit", false);
                    ManaReso.SetActive("Da_GetAward", false);
                    ManaReso.SetActive("Da_FlowerGroup", false);
                    ManaReso.SetActive("Da_DiamondGroup", true);
                    ExtensionResize.Resize(ManaReso.Get<Text>("Da_CoinLab"), true);
                    ExtensionResize.Resize(ManaReso.Get<Text>("Da_DiamondLab"), true);
                    {
                        ContentSizeFitter container;
                        container = ManaReso.Get<ContentSizeFitter>("Da_CoinGroup");
                        container.enabled = true;
                        container = ManaReso.Get<ContentSizeFitter>("Da_DiamondGroup");
                        container.enabled = true;
                    }
                    // The flower row is filled only when the award flower is unlocked;
                    // FlowerInfoDic is indexed with Award.FlowerID, so that ID must be present in
                    // it.
                    if (!Award.FlowerLock)
                    {
                        ExtensionAnim.GetTweenScale(ManaReso.Get("Da_FlowerGroup")).InDestination = true;
                        int flowerID = Award.FlowerID;
                        FlowerInfo info = ManaGarden.FlowerInfoDic[flowerID];
                        ManaReso.SetActive("Da_Flower", true);
                        ManaReso.Get<Image>("Da_FlowerIcon").sprite = info.Icon;
                        ExtensionResize.Resize(ManaReso.Get<Image>("Da_FlowerIcon"), true, 0.2f, 0.2f);
                        // The name key is Flower followed by the info's ID, looked up in the
                        // FlowerName table; for example, ID 3 gives Flower3.
                        ManaReso.SetText("Da_FlowerLab", Language.GetStr("FlowerName","Flower" + info.ID ));
                        // DelayCall, with argument 2, later marks the label's layout dirty, which
                        // makes Unity rebuild that label's layout.
                        Auxiliary.Instance.DelayCall(() => { ManaReso.Get<Text>("Da_FlowerLab").SetLayoutDirty(); }, 2);
                    }
                });
            }
            { //D_Begin
                str = "D_Begin";
                ManaReso.AddButtonEvent(str, () => 
                {
                    // D_Begin only starts preparation through GamePrepare and plays the button
                    // clip.
                    ManaMiniGame.GamePrepare();
                    ManaAudio.PlayClip(Clip.BtnClip);
                });
            }
            { //D_Water2
                str = "D_Water2";
                ManaReso.AddButtonEvent(str, () => 
                {
                    ManaMiniGame.Operate(OpType.Water);
                });
                //AniScale
                {
                    TweenRoot tween0 = ExtensionAnim.CreateTweenScale(ManaReso.Get(str), new Vector3(1, 1, 1), new Vector3(1.2f, 1.2f, 1.2f), 0.1f, true, true, Curve.EaseOutQuad);
                    tween0.OnForwardFinish += () => { ExtensionAnim.TweenBacScale(ManaReso.Get("D_Water2")); };
                }
            }
            { //D_Fertilize2
                str = "D_Fertilize2";
                ManaReso.AddButtonEvent(str, () => 
                {
                    ManaMiniGame.Operate(OpType.Fertilize);
                });
                { //AniScale
                    TweenRoot tween0 = ExtensionAnim.CreateTweenScale(ManaReso.Get(str), new Vector3(1, 1, 1), new Vector3(1.2f, 1.2f, 1.2f), 0.1f, true, true, Curve.EaseOutQuad);
                    tween0.OnForwardFinish += () => { ExtensionAnim.TweenBacScale(ManaReso.Get("D_Fertilize2")); };
                }
            }
            { //Material
                str = "D_TimerIcon";
                Image image = ManaReso.Get<Image>(str);
                image.material = ManaReso.Load<Material>("TimerMat", Folder.UI, ObjType.Null);
            }
            { //D_MiniGame
                Transform trans = ManaReso.Get("D_MiniGame");
                // D_MiniGame's tween switches between the main screen and the mini game; the
                // C_MiniGame button opens it, and Da_Quit and Da_GetAward close it.
                TweenRoot tween0 = ExtensionAnim.CreateTweenCG(trans, 0, 1, 0.5f, false, true, Curve.EaseOutQuad);
                tween0.OnForwardStart += () =>
                {
                    {
                        // trans here is the outer local captured by the lambda, so after this
                        // callback it no longer refers to D_MiniGame; no later code in this block
                        // reads it.
                        trans = ManaReso.Get("C_Main");
                        ExtensionAnim.TweenBacCG(trans);
                        ExtensionAnim.TweenBacAudio(ManaAudio.MusicTheme);
                    }
                    ManaReso.SetText("D_ScoreLab");
                    ManaReso.SetText("D_BeginLab", Language.GetStr("UI", "D_BeginLab0"));
                    ManaReso.SetText("D_StatusLab", Language.GetStr("UI", "D_StatusLab0"));
                    // MiniLock is false while the mini game is open; the backward finish sets it
                    // to true again.
                    ManaGarden.MiniLock = false;
                };
                // Music crossfade: the theme fades out as the panel starts opening, the mini-game
                // music fades in once it has opened, and the reverse happens on closing.
                tween0.OnForwardFinish += () => { ExtensionAnim.TweenForAudio(ManaAudio.MusicMini); };
                tween0.OnBackwardStart += () => { ExtensionAnim.TweenBacAudio(ManaAudio.MusicMini); };
                tween0.OnBackwardFinish += () =>
                {
                    {
                        trans = ManaReso.Get("C_Main");
                        ExtensionAnim.TweenForCG(trans);
                        trans = ManaReso.Get("C_Group");
                        ExtensionAnim.GetTweenCG(trans).InOrigin = true;
                        ExtensionAnim.TweenForAudio(ManaAudio.MusicTheme);
                        ManaGarden.MiniLock = true;
                    }
                    // Cleanup covers the active mode's lists: OpList when GameA is set, FadeList
                    // when GameB is set, and IdleList always.
                    if (ManaMiniGame.GameA)
                    {
                        // RemoveAt(i--) removes the item just retrieved and steps i back, so i is
                        // 0 on every pass and the loop ends with the list empty. Example: three
                        // items give three passes, each retrieving and removing index 0.
                        for (int i = 0; i < ManaMiniGame.OpList.Count; i++)
                        {
                            ManaMiniGame.OpList[i].Retrieve();
                            ManaMiniGame.OpList.RemoveAt(i--);
                        }
                    }
                    if (ManaMiniGame.GameB)
                    {
                        for (int i = 0; i < ManaMiniGame.FadeList.Count; i++)
                        {
                            // Each fading flower's icon tween is marked InOrigin before the item
                            // itself is retrieved.
                            ExtensionAnim.GetTweenSr(ManaMiniGame.FadeList[i].FlowerIcon).InOrigin = true;
                            ManaMiniGame.FadeList[i].Retrieve();
                            ManaMiniGame.FadeList.RemoveAt(i--);
                        }
                    }
                    for (int i = 0; i < ManaMiniGame.IdleList.Count; i++)
                    {
                        ManaMiniGame.IdleList[i].Retrieve();
                        ManaMiniGame.IdleList.RemoveAt(i--);
                    }
                };
            }
            { //Prepare
                // Builds the 3, 2, 1 countdown as a scale stream on D_PrepareLab.
                Text lab = ManaReso.Get<Text>("D_PrepareLab");
                Transform preComponent = ManaReso.Get("D_PrepareLab");
                List<float> src = new List<float> { 0.5f, 0, 0.5f, 0, 0.5f, 0, 0.5f };
                // des, stateChange and the action list each have eight entries, one per step.
                List<float> des = new List<float> { 0.25f, 0.25f, 0.25f, 0.25f, 0.25f, 0.25f, 0.25f, 0.125f };
                // Each VecPair takes six numbers. The steps alternate between (2,2,2)/(1,1,1) and
                // (1,1,1)/(0,0,0) three times, then (0,0,0)/(1,1,1), and finally
                // (1,1,1)/(1.5,0,1).
                List<VecPair> stateChange = new List<VecPair>
                {
                    new VecPair(2, 2, 2, 1, 1, 1),
                    new VecPair(1, 1, 1, 0, 0, 0),
                    new VecPair(2, 2, 2, 1, 1, 1),
                    new VecPair(1, 1, 1, 0, 0, 0),
                    new VecPair(2, 2, 2, 1, 1, 1),
                    new VecPair(1, 1, 1, 0, 0, 0),
                    new VecPair(0, 0, 0, 1, 1, 1),
                    new VecPair(1, 1, 1, 1.5f, 0, 1),
                };
                bool pingPong = false;
                bool reverse = false;
                bool resume = false;
                // Actions run per step: steps 0, 2 and 4 set the label to 3, 2 and 1 with a bubble
                // clip, step 6 sets the localized D_PrepareLab text with the current clip, and the
                // odd steps do nothing.
                List<UnityAction> eventForwardAction = new List<UnityAction> {
                    () => { lab.text = "3"; ManaAudio.PlayClip(Clip.BubbleClip); },
                    () => { },
                    () => { lab.text = "2"; ManaAudio.PlayClip(Clip.BubbleClip); },
                    () => { },
                    () => { lab.text = "1"; ManaAudio.PlayClip(Clip.BubbleClip); },
                    () => { },
                    () => { lab.text = Language.GetStr("UI", "D_PrepareLab"); ManaAudio.PlayClip(Clip.CurrentClip); },
                    () => { },
                };
                ExtensionAnim.CreateStreamScale(preComponent, src, des, stateChange, pingPong, reverse, Curve.EaseOutQuad, resume, eventForwardAction);
            }
            { //Star
                // The result stars scale in from zero to full size with a 0.25 argument.
                ExtensionAnim.CreateTweenScale(ManaReso.Get("Da_Star1"), Vector3.zero, new Vector3(1, 1, 1), 0.25f, false, true, Curve.EaseOutQuad);
                ExtensionAnim.CreateTweenScale(ManaReso.Get("Da_Star2"), Vector3.zero, new Vector3(1, 1, 1), 0.25f, false, true, Curve.EaseOutQuad);
                ExtensionAnim.CreateTweenScale(ManaReso.Get("Da_Star3"), Vector3.zero, new Vector3(1, 1, 1), 0.25f, false, true, Curve.EaseOutQuad);
            }
            { //Score
                // Da_Info is the shared dialog for both quitting and showing results.
                ExtensionAnim.CreateTweenCG(ManaReso.Get("Da_Info"), 0, 1, 0.25f, false, true, Curve.EaseOutQuad);
                // Quitting closes the dialog and reverses GardenMini and D_MiniGame, whose
                // backward finish clears the mini-game lists and restores C_Main; it then calls
                // GameEnd.
                ManaReso.AddButtonEvent("Da_Quit", () => 
                {
                    ManaAudio.PlayClip(Clip.CloseClip);
                    ExtensionAnim.TweenBacCG(ManaReso.Get("Da_Info"));
                    ExtensionAnim.TweenBacVec(ManaReso.Get("GardenMini"));
                    ExtensionAnim.TweenBacCG(ManaReso.Get("D_MiniGame"));
                    ManaMiniGame.GameEnd();
                });
                // The score title's font tween runs between 1 and 25 with a 0.25 argument.
                ExtensionAnim.CreateTweenFont(ManaReso.Get("Da_ScoreTit"), 1, 25, 0.25f, false, true, Curve.EaseOutQuad);
                // Cancel closes the dialog and resumes the game by clearing Pause.
                ManaReso.AddButtonEvent("Da_Cancel", () => 
                {
                    ManaAudio.PlayClip(Clip.BtnClip);
                    ExtensionAnim.TweenBacCG(ManaReso.Get("Da_Info"));
                    ManaMiniGame.Pause = false;
                });
                ExtensionAnim.CreateTweenCG(ManaReso.Get("Da_GetAward"), 0, 1, 0.25f, false, true, Curve.EaseOutQuad);
                // Collecting the award closes the same three layers as Da_Quit and shows
                // Award.Info through ManaInfo.Show with 10; it does not call GameEnd itself.
                ManaReso.AddButtonEvent("Da_GetAward", () => 
                {
                    ManaAudio.PlayClip(Clip.CurrentClip);
                    ExtensionAnim.TweenBacCG(ManaReso.Get("Da_Info"));
                    ExtensionAnim.TweenBacVec(ManaReso.Get("GardenMini"));
                    ExtensionAnim.TweenBacCG(ManaReso.Get("D_MiniGame"));
                    ManaInfo.Show(Award.Info, 10f);
                });
            }
            { //Effect
                // The reward groups scale in from zero, matching the stars.
                ExtensionAnim.CreateTweenScale(ManaReso.Get("Da_CoinGroup"), Vector3.zero, new Vector3(1, 1, 1), 0.25f, false, true, Curve.EaseOutQuad);
                ExtensionAnim.CreateTweenScale(ManaReso.Get("Da_FlowerGroup"), Vector3.zero, new Vector3(1, 1, 1), 0.25f, false, true, Curve.EaseOutQuad);
                ExtensionAnim.CreateTweenScale(ManaReso.Get("Da_DiamondGroup"), Vector3.zero, new Vector3(1, 1, 1), 0.25f, false, true, Curve.EaseOutQuad);
            }
            {
                // D_Mask gets a graphic tween from 0 to 0.7058824 with a 0.25 argument.
                ExtensionAnim.CreateTweenGra(ManaReso.Get("D_Mask"), 0, 0.7058824f, 0.25f, false, true, Curve.EaseOutQuad);
                TweenRoot root;
                { //Blooming
                    // Each of the six icons D_FlowerIcon1 to D_FlowerIcon6 flashes from white
                    // toward Color(1, 0.7, 0.7) and back, because its forward finish starts its
                    // own backward run.
                    str = "D_FlowerIcon";
                    #region Lazy
                    {
                        root = ExtensionAnim.CreateTweenGra(ManaReso.Get(str + 1), new Color(1, 1, 1), new Color(1, 0.7f, 0.7f), 0.25f, true, true, Curve.EaseOutQuad);
                        // root0 is a block-local copy, so the callback keeps this icon's tween.
                        // root itself is reassigned by each following block, and a lambda
                        // capturing root would act on whatever tween root holds when the callback
                        // fires.
                        TweenRoot root0 = root;
                        root.OnForwardFinish = () =>
                        {
                            root0.StartBackward();
                        };
                    }
                    {
                        root = ExtensionAnim.CreateTweenGra(ManaReso.Get(str + 2), new Color(1, 1, 1), new Color(1, 0.7f, 0.7f), 0.25f, true, true, Curve.EaseOutQuad);
                        TweenRoot root0 = root;
                        root.OnForwardFinish = () =>
                        {
                            root0.StartBackward();
                        };
                    }
                    {
                        root = ExtensionAnim.CreateTweenGra(ManaReso.Get(str + 3), new Color(1, 1, 1), new Color(1, 0.7f, 0.7f), 0.25f, true, true, Curve.EaseOutQuad);
                        TweenRoot root0 = root;
                        root.OnForwardFinish = () =>
                        {
                            root0.StartBackward();
                        };
                    }
                    {
                        root = ExtensionAnim.CreateTweenGra(ManaReso.Get(str + 4), new Color(1, 1, 1), new Color(1, 0.7f, 0.7f), 0.25f, true, true, Curve.EaseOutQuad);
                        TweenRoot root0 = root;
                        root.OnForwardFinish = () =>
                        {
                            root0.StartBackward();
                        };
                    }
                    {
                        root = ExtensionAnim.CreateTweenGra(ManaReso.Get(str + 5), new Color(1, 1, 1), new Color(1, 0.7f, 0.7f), 0.25f, true, true, Curve.EaseOutQuad);
                        TweenRoot root0 = root;
                        root.OnForwardFinish = () =>
                        {
                            root0.StartBackward();
                        };
                    }
                    {
                        root = ExtensionAnim.CreateTweenGra(ManaReso.Get(str + 6), new Color(1, 1, 1), new Color(1, 0.7f, 0.7f), 0.25f, true, true, Curve.EaseOutQuad);
                        // This last block captures root directly; root is not assigned again
                        // afterwards, so the callback refers to D_FlowerIcon6's tween.
                        root.OnForwardFinish = () =>
                        {
                            root.StartBackward();
                        };
                    }
                    #endregion

                    {
                        // Each flower button passes its slot number and a second value to Operate,
                        // in the pairs 1 and 1, 2 and 2, 3 and 4, 4 and 5, 5 and 7, and 6 and 8.
                        str = "D_FlowerBtn";
                        ManaReso.AddButtonEvent(str + 1, () => { ManaMiniGame.Operate(1, 1); });
                        ManaReso.AddButtonEvent(str + 2, () => { ManaMiniGame.Operate(2, 2); });
                        ManaReso.AddButtonEvent(str + 3, () => { ManaMiniGame.Operate(3, 4); });
                        ManaReso.AddButtonEvent(str + 4, () => { ManaMiniGame.Operate(4, 5); });
                        ManaReso.AddButtonEvent(str + 5, () => { ManaMiniGame.Operate(5, 7); });
                        ManaReso.AddButtonEvent(str + 6, () => { ManaMiniGame.Operate(6, 8); });
                    }
                }
            }
        }
        { //Group D
            { //E_Group
                str = "E_ShowBtn";
                // Toggles E_Group based on its own active state; hiding it also hides Ea_Central,
                // and the button label switches between two fixed strings that are not registered
                // with ManaLan.
                ManaReso.SetButtonEvent(str, () => 
                {
                    if (ManaReso.Get("E_Group").gameObject.activeSelf)
                    {
                        ManaReso.SetActive("E_Group", false);
                        ManaReso.SetActive("Ea_Central", false);
                        ManaReso.SetText("E_ShowLab", "显示");
                    }
                    else
                    {
                        ManaReso.SetActive("E_Group", true);
                        ManaReso.SetText("E_ShowLab", "隐藏");
                    }
                });

                str = "E_CentralBtn";
                // Opens the Ea_Central panel, whose buttons call straight into other managers.
                ManaReso.AddButtonEvent(str, () => 
                {
                    ManaReso.SetActive("Ea_Central", true);
                });
                { //Ea_Central
                    ManaReso.AddButtonEvent("Ea_Free", () =>
                    {
                        // Sets ManaTutorial.PayExempt; nothing in this class clears it.
                        ManaTutorial.PayExempt = true;
                    });
                    ManaReso.AddButtonEvent("Ea_Send", () =>
                    {
                        ManaServer.Save();
                    });
                    ManaReso.AddButtonEvent("Ea_Close", () =>
                    {
                        ManaReso.SetActive("Ea_Central", false);
                    });
                    // Resets the player config, writes it with SaveXml and then quits. Saving has
                    // to come before Application.Quit, which does nothing inside the Unity editor,
                    // so there the app keeps running.
                    ManaReso.AddButtonEvent("Ea_Reset", () =>
                    {
                        ManaData.ResetPlayerConfig();
                        ManaData.SaveXml();
                        Application.Quit();
                    });
                    ManaReso.AddButtonEvent("Ea_Unlock", () =>
                    {
                        ManaGarden.UnlockSlot();
                    });
                }
            }
            { //F_Manage
                { //Main
                    // Tab labels of the manage panel, registered under their own names.
                    str = "F_ElfLab";
                    ManaLan.Add(ManaReso.Get<Text>(str), new LanStr("UI", str));
                    str = "F_StoreLab";
                    ManaLan.Add(ManaReso.Get<Text>(str), new LanStr("UI", str));
                    str = "F_MagicLab";
                    ManaLan.Add(ManaReso.Get<Text>(str), new LanStr("UI", str));
                    str = "F_GardenLab";
                    ManaLan.Add(ManaReso.Get<Text>(str), new LanStr("UI", str));
                }
                { //Content
                    {
                        str = "Fg_Tit";
                        ManaLan.Add(ManaReso.Get<Text>(str), new LanStr("UI", str));
                        str = "Fg_Lab";
                        // Fg_Lab starts with the Fg_Lab0 key rather than its own name; Fg_Btn, the
                        // reconnect tween and LoginCallback later overwrite it through SetText
                        // with the Fg_Lab0 to Fg_Lab3 texts.
                        ManaLan.Add(ManaReso.Get<Text>(str), new LanStr("UI", "Fg_Lab0"));
                        str = "Fg_BtnLab";
                        ManaLan.Add(ManaReso.Get<Text>(str), new LanStr("UI", str));
                    }
                }
                // Closing only reverses F_Manage's fade. Its backward finish then slides F_Manage0
                // out, and that slide's backward finish shows C_Main and deactivates F_Manage.
                ManaReso.AddButtonEvent("F_Close", () => 
                {
                    Transform trans;
                    ManaAudio.PlayClip(Clip.CloseClip);
                    trans = ManaReso.Get("F_Manage");
                    ExtensionAnim.TweenBacGra(trans);
                });
                // F_Flower opens G_Flower, which hides C_Main while it is open.
                ManaReso.AddButtonEvent("F_Flower", () => 
                {
                    Transform trans = ManaReso.Get("G_Flower");
                    ExtensionAnim.TweenForCG(trans);
                });
                #region Do Tween, Anim
                // The tab buttons grow from 1 to 1.1 when selected and shrink back when another
                // tab is chosen.
                ExtensionAnim.CreateTweenScale(ManaReso.Get("F_Elf"), new Vector3(1, 1, 1), new Vector3(1.1f, 1.1f, 1.1f), 0.25f, true, true, Curve.EaseOutQuad);
                ExtensionAnim.CreateTweenScale(ManaReso.Get("F_Store"), new Vector3(1, 1, 1), new Vector3(1.1f, 1.1f, 1.1f), 0.25f, true, true, Curve.EaseOutQuad);
                ExtensionAnim.CreateTweenScale(ManaReso.Get("F_Magic"), new Vector3(1, 1, 1), new Vector3(1.1f, 1.1f, 1.1f), 0.25f, true, true, Curve.EaseOutQuad);
                ExtensionAnim.CreateTweenScale(ManaReso.Get("F_Garden"), new Vector3(1, 1, 1), new Vector3(1.1f, 1.1f, 1.1f), 0.25f, true, true, Curve.EaseOutQuad);

                // Every tab handler follows the same pattern: enlarge itself and shrink the other
                // three, become the last sibling while the others take indices 0 to 2, turn itself
                // non-interactable and the others interactable, and show only its own panel and
                // icon. Only the Garden tab shows Ff_SkillBar.
                ManaReso.AddButtonEvent("F_Elf", () => 
                {
                    ManaAudio.PlayClip(Clip.BtnClip);
                    ExtensionAnim.TweenForScale(ManaReso.Get("F_Elf"));
                    ExtensionAnim.TweenBacScale(ManaReso.Get("F_Store"));
                    ExtensionAnim.TweenBacScale(ManaReso.Get("F_Magic"));
                    ExtensionAnim.TweenBacScale(ManaReso.Get("F_Garden"));
                    // In Unity UI later siblings draw on top, so the enlarged selected tab covers
                    // its neighbours.
                    ManaReso.Get("F_Elf").SetAsLastSibling();
                    ManaReso.Get("F_Store").SetSiblingIndex(0);
                    ManaReso.Get("F_Magic").SetSiblingIndex(1);
                    ManaReso.Get("F_Garden").SetSiblingIndex(2);
                    ManaReso.Get<Button>("F_Elf").interactable = false;
                    ManaReso.Get<Button>("F_Store").interactable = true;
                    ManaReso.Get<Button>("F_Magic").interactable = true;
                    ManaReso.Get<Button>("F_Garden").interactable = true;
                    ManaReso.SetActive("Fd_Elf", true);
                    ManaReso.SetActive("Fc_Store", false);
                    ManaReso.SetActive("Fb_Magic", false);
                    ManaReso.SetActive("Fa_Garden", false);
                    ManaReso.SetActive("F_ElfIcon", true);
                    ManaReso.SetActive("F_StoreIcon", false);
                    ManaReso.SetActive("F_MagicIcon", false);
                    ManaReso.SetActive("F_GardenIcon", false);
                    ManaReso.SetActive("Ff_SkillBar", false);
                });
                // Store tab: the same steps as F_Elf, with Magic, Elf and Garden placed at indices
                // 0, 1 and 2.
                ManaReso.AddButtonEvent("F_Store", () =>
                {
                    ManaAudio.PlayClip(Clip.BtnClip);
                    ExtensionAnim.TweenBacScale(ManaReso.Get("F_Elf"));
                    ExtensionAnim.TweenForScale(ManaReso.Get("F_Store"));
                    ExtensionAnim.TweenBacScale(ManaReso.Get("F_Magic"));
                    ExtensionAnim.TweenBacScale(ManaReso.Get("F_Garden"));
                    ManaReso.Get("F_Elf").SetSiblingIndex(1);
                    ManaReso.Get("F_Store").SetAsLastSibling();
                    ManaReso.Get("F_Magic").SetSiblingIndex(0);
                    ManaReso.Get("F_Garden").SetSiblingIndex(2);
                    ManaReso.Get<Button>("F_Elf").interactable = true;
                    ManaReso.Get<Button>("F_Store").interactable = false;
                    ManaReso.Get<Button>("F_Magic").interactable = true;
                    ManaReso.Get<Button>("F_Garden").interactable = true;
                    ManaReso.SetActive("Fd_Elf", false);
                    ManaReso.SetActive("Fc_Store", true);
                    ManaReso.SetActive("Fb_Magic", false);
                    ManaReso.SetActive("Fa_Garden", false);
                    ManaReso.SetActive("F_ElfIcon", false);
                    ManaReso.SetActive("F_StoreIcon", true);
                    ManaReso.SetActive("F_MagicIcon", false);
                    ManaReso.SetActive("F_GardenIcon", false);
                    ManaReso.SetActive("Ff_SkillBar", false);
                });
                // Magic tab: Store, Elf and Garden go to indices 0, 1 and 2.
                ManaReso.AddButtonEvent("F_Magic", () =>
                {
                    ManaAudio.PlayClip(Clip.BtnClip);
                    ExtensionAnim.TweenBacScale(ManaReso.Get("F_Elf"));
                    ExtensionAnim.TweenBacScale(ManaReso.Get("F_Store"));
                    ExtensionAnim.TweenForScale(ManaReso.Get("F_Magic"));
                    ExtensionAnim.TweenBacScale(ManaReso.Get("F_Garden"));
                    ManaReso.Get("F_Elf").SetSiblingIndex(1);
                    ManaReso.Get("F_Store").SetSiblingIndex(0);
                    ManaReso.Get("F_Magic").SetAsLastSibling();
                    ManaReso.Get("F_Garden").SetSiblingIndex(2);
                    ManaReso.Get<Button>("F_Elf").interactable = true;
                    ManaReso.Get<Button>("F_Store").interactable = true;
                    ManaReso.Get<Button>("F_Magic").interactable = false;
                    ManaReso.Get<Button>("F_Garden").interactable = true;
                    ManaReso.SetActive("Fd_Elf", false);
                    ManaReso.SetActive("Fc_Store", false);
                    ManaReso.SetActive("Fb_Magic", true);
                    ManaReso.SetActive("Fa_Garden", false);
                    ManaReso.SetActive("F_ElfIcon", false);
                    ManaReso.SetActive("F_StoreIcon", false);
                    ManaReso.SetActive("F_MagicIcon", true);
                    ManaReso.SetActive("F_GardenIcon", false);
                    ManaReso.SetActive("Ff_SkillBar", false);
                });
                // Garden tab: Store, Magic and Elf go to indices 0, 1 and 2, and this is the only
                // tab that activates Ff_SkillBar.
                ManaReso.AddButtonEvent("F_Garden", () =>
                {
                    ManaAudio.PlayClip(Clip.BtnClip);
                    ExtensionAnim.TweenBacScale(ManaReso.Get("F_Elf"));
                    ExtensionAnim.TweenBacScale(ManaReso.Get("F_Store"));
                    ExtensionAnim.TweenBacScale(ManaReso.Get("F_Magic"));
                    ExtensionAnim.TweenForScale(ManaReso.Get("F_Garden"));
                    ManaReso.Get("F_Elf").SetSiblingIndex(2);
                    ManaReso.Get("F_Store").SetSiblingIndex(0);
                    ManaReso.Get("F_Magic").SetSiblingIndex(1);
                    ManaReso.Get("F_Garden").SetAsLastSibling();
                    ManaReso.Get<Button>("F_Elf").interactable = true;
                    ManaReso.Get<Button>("F_Store").interactable = true;
                    ManaReso.Get<Button>("F_Magic").interactable = true;
                    ManaReso.Get<Button>("F_Garden").interactable = false;
                    ManaReso.SetActive("Fd_Elf", false);
                    ManaReso.SetActive("Fc_Store", false);
                    ManaReso.SetActive("Fb_Magic", false);
                    ManaReso.SetActive("Fa_Garden", true);
                    ManaReso.SetActive("F_ElfIcon", false);
                    ManaReso.SetActive("F_StoreIcon", false);
                    ManaReso.SetActive("F_MagicIcon", false);
                    ManaReso.SetActive("F_GardenIcon", true);
                    ManaReso.SetActive("Ff_SkillBar", true);
                });
                #endregion
                { //Fade In/Out
                    // F_Manage's graphic tween goes toward Color(0, 0, 0, 0.7058824). Duration is
                    // set to 0.5 when it starts forward and to 0.25 when it starts backward, so
                    // opening is slower than closing; tweenRoot is not reassigned in this block,
                    // so the lambdas can capture it directly.
                    TweenRoot tweenRoot = ExtensionAnim.CreateTweenGra(ManaReso.Get("F_Manage"), new Color(0, 0, 0, 0.7058824f), 0.5f, true, true, Curve.EaseOutQuad);
                    tweenRoot.OnForwardStart += () => { tweenRoot.Duration = 0.5f; };
                    tweenRoot.OnBackwardStart += () => { tweenRoot.Duration = 0.25f; };
                    tweenRoot.OnBackwardFinish += () =>
                    {
                        Transform trans;
                        trans = ManaReso.Get("F_Manage0");
                        ExtensionAnim.TweenBacVec(trans);
                    };
                }
                { //Slide
                    // F_Manage0 slides to F_PosTra's position, which is read once here; forward
                    // start hides C_Main and activates F_Manage, and forward finish starts the
                    // fade.
                    TweenRoot tween = ExtensionAnim.CreateTweenVec2D(ManaReso.Get("F_Manage0"), ManaReso.Get("F_PosTra").position, 0.5f, false, false, true, Curve.EaseOutQuad);
                    tween.OnForwardStart += () =>
                    {
                        Transform trans;

                        trans = ManaReso.Get("C_Main");
                        ExtensionAnim.TweenBacCG(trans);
                        ManaReso.SetActive("F_Manage", true);
                    };
                    tween.OnForwardFinish += () =>
                    {
                        Transform trans;
                        trans = ManaReso.Get("F_Manage");
                        ExtensionAnim.TweenForGra(trans);
                    };
                    // Last link of the close chain: C_Main comes back and F_Manage is deactivated.
                    tween.OnBackwardFinish += () =>
                    {
                        Transform trans;

                        trans = ManaReso.Get("C_Main");
                        ExtensionAnim.TweenForCG(trans);
                        ManaReso.SetActive("F_Manage", false);
                    };
                }
                ManaReso.AddButtonEvent("F_PersonBtn", () => 
                {
                    ManaAudio.PlayClip(Clip.BtnClip);
                    string add = string.Empty;
                    // The Buff suffix is added when SkillPerson is not Equal to 0 with 0.0005 as
                    // the second argument.
                    if (!ManaCenter.SkillPerson.Equal(0, 0.0005f)) add = Language.GetStr("Common", "Buff");
                    Bubble.Show(Language.GetStr("UI", "F_PersonBtn0") + add, Language.GetStr("UI", "F_PersonBtn1"), ManaReso.LoadSprite("4大技能1", Folder.UI));
                });
                str = "F_PersonLab";
                {
                    TweenRoot tweenOutline;
                    // F_PersonLab gets the same pulsing outline as the C_Achieve and C_Manage
                    // buttons.
                    tweenOutline = ExtensionAnim.CreateTweenOutline(ManaReso.Get(str), 0, 0.7882353f, 1, true, true, Curve.EaseOutQuad);
                    tweenOutline.PingPong = true;
                }
                ManaReso.AddButtonEvent("F_CoinPersonBtn", () =>
                {
                    ManaAudio.PlayClip(Clip.BtnClip);
                    string add = string.Empty;
                    // Same pattern as the person button, but based on SkillCoinPerson.
                    if (!ManaCenter.SkillCoinPerson.Equal(0, 0.0005f)) add = Language.GetStr("Common", "Buff");
                    Bubble.Show(Language.GetStr("UI", "F_CoinPersonBtn0") + add, Language.GetStr("UI", "F_CoinPersonBtn1"), ManaReso.LoadSprite("绿-免费金币", Folder.UI));
                });
                str = "F_CoinPersonLab";
                {
                    TweenRoot tweenOutline;
                    tweenOutline = ExtensionAnim.CreateTweenOutline(ManaReso.Get(str), 0, 0.7882353f, 1, true, true, Curve.EaseOutQuad);
                    tweenOutline.PingPong = true;
                }
            }
            { //F_Manage.Info
                {
                    // Fe_Info fades with a 0.1 argument, quicker than most panels here.
                    ExtensionAnim.CreateTweenCG(ManaReso.Get("Fe_Info"), 0, 1f, 0.1f, false, true, Curve.EaseOutQuad);
                    ManaReso.AddButtonEvent("Fe_Close", () => 
                    {
                        ManaAudio.PlayClip(Clip.CloseClip);
                        ExtensionAnim.TweenBacCG(ManaReso.Get("Fe_Info"));
                    });
                }
                {
                    // Reconnect disables the button and shows the Fg_Lab1 text until LoginCallback
                    // re-enables the button and sets the outcome text.
                    ManaReso.AddButtonEvent("Fg_Btn", () => 
                    {
                        ManaAudio.PlayClip(Clip.BtnClip);
                        ManaReso.Get<Button>("Fg_Btn").interactable = false;
                        ManaReso.SetText("Fg_Lab", Language.GetStr("UI", "Fg_Lab1"));
                        ManaServer.Login(LoginCallback);
                    });
                    ManaReso.AddButtonEvent("Fg_Close", () =>
                    {
                        ManaAudio.PlayClip(Clip.CloseClip);
                        ExtensionAnim.TweenBacCG(ManaReso.Get("Fg_Reconnect"));
                    });
                    {
                        TweenRoot tween0 = ExtensionAnim.CreateTweenCG(ManaReso.Get("Fg_Reconnect"), 0, 1f, 0.1f, false, true, Curve.EaseOutQuad);
                        // Each time the reconnect dialog starts opening, Fg_Lab goes back to the
                        // Fg_Lab0 text, so an earlier outcome text does not remain.
                        tween0.OnForwardStart += () =>
                        {
                            ManaReso.SetText("Fg_Lab", Language.GetStr("UI", "Fg_Lab0"));
                        };
                    }
                }
            }
            { //G_Flower
                #region Main
                {
                    str = "G_Tit";
                    ManaLan.Add(ManaReso.Get<Text>(str), new LanStr("UI", str));
                    str = "G_SpecialLab";
                    ManaLan.Add(ManaReso.Get<Text>(str), new LanStr("UI", str));
                    str = "G_RegularLab";
                    ManaLan.Add(ManaReso.Get<Text>(str), new LanStr("UI", str));
                    str = "G_RetrieveLab";
                    ManaLan.Add(ManaReso.Get<Text>(str), new LanStr("UI", str));
                }
                #endregion
                ManaReso.AddButtonEvent("G_Close", () =>
                {
                    ManaAudio.PlayClip(Clip.CloseClip);
                    ExtensionAnim.TweenBacCG(ManaReso.Get("G_Flower"));
                });
                {
                    TweenRoot tween0 = ExtensionAnim.CreateTweenCG(ManaReso.Get("G_Flower"), 0, 1, 0.25f, false, true, Curve.EaseOutQuad);
                    // Opening the flower list plays a clip and hides C_Main; when MyFlowerSpec is
                    // 0, the Special tab is deactivated.
                    tween0.OnForwardStart += () =>
                    {
                        ManaAudio.PlayClip(Clip.BubbleClip);
                        Transform trans;
                        trans = ManaReso.Get("C_Main");
                        ExtensionAnim.TweenBacCG(trans);
                        if (ManaGarden.MyFlowerSpec == 0)
                        {
                            ManaReso.SetActive("G_Special", false);
                        }
                    };
                    // When closing starts, every flower's UI particle animator gets the Stop
                    // trigger, so each FlowerInfoDic value needs its UIPartical and Animator set.
                    tween0.OnBackwardStart += () =>
                    {
                        foreach (KeyValuePair<int, FlowerInfo> info in ManaGarden.FlowerInfoDic)
                        {
                            info.Value.UIPartical.Animator.SetTrigger("Stop");
                        }
                    };
                    // After closing, C_Main returns and C_Group's tween is marked InOrigin, as
                    // after the sign-in panel.
                    tween0.OnBackwardFinish += () =>
                    {
                        Transform trans;
                        trans = ManaReso.Get("C_Main");
                        ExtensionAnim.TweenForCG(trans);
                        trans = ManaReso.Get("C_Group");
                        ExtensionAnim.GetTweenCG(trans).InOrigin = true;
                    };
                }
                // Special and Regular switch between the two scroll areas; the shown one's button
                // is disabled, so only the other can be pressed.
                ManaReso.AddButtonEvent("G_Special", () =>
                {
                    ManaAudio.PlayClip(Clip.BtnClip);
                    ManaReso.SetActive("G_SpecialScrr", true);
                    ManaReso.SetActive("G_RegularScrr", false);
                    ManaReso.Get<Button>("G_Special").interactable = false;
                    ManaReso.Get<Button>("G_Regular").interactable = true;
                });
                // G_Regular's 2D tween runs between the positions of G_PosTraL and G_PosTraR, both
                // read here.
                ExtensionAnim.CreateTweenVec2D(ManaReso.Get("G_Regular"), ManaReso.Get("G_PosTraL").position, ManaReso.Get("G_PosTraR").position, 0.25f, false, true, true, Curve.EaseOutQuad);
                ManaReso.AddButtonEvent("G_Regular", () =>
                {
                    ManaAudio.PlayClip(Clip.BtnClip);
                    ManaReso.SetActive("G_SpecialScrr", false);
                    ManaReso.SetActive("G_RegularScrr", true);
                    ManaReso.Get<Button>("G_Special").interactable = true;
                    ManaReso.Get<Button>("G_Regular").interactable = false;
                });
                #region Retrieve
                // Retrieve-all closes the list first and then calls RetriveFlowerAll.
                ManaReso.AddButtonEvent("G_Retrieve", () =>
                {
                    ManaAudio.PlayClip(Clip.CloseClip);
                    ExtensionAnim.TweenBacCG(ManaReso.Get("G_Flower"));
                    ManaGarden.RetriveFlowerAll();
                });
                #endregion
            }
            { //H_Flowercard
                #region Main
                {
                    str = "H_RetrieveLab";
                    ManaLan.Add(ManaReso.Get<Text>(str), new LanStr("UI", str));
                }
                #endregion
                ManaReso.AddButtonEvent("H_Close", () =>
                {
                    ManaAudio.PlayClip(Clip.CloseClip);
                    ExtensionAnim.TweenBacCG(ManaReso.Get("H_FlowerCard"));
                });
                // Retrieving a single flower closes the card before calling RetriveFlower.
                ManaReso.AddButtonEvent("H_Retrieve", () =>
                {
                    ManaAudio.PlayClip(Clip.BtnClip);
                    ExtensionAnim.TweenBacCG(ManaReso.Get("H_FlowerCard"));
                    ManaGarden.RetriveFlower();
                });
                {
                    TweenRoot tween0 = ExtensionAnim.CreateTweenCG(ManaReso.Get("H_FlowerCard"), 0, 1, 0.25f, false, true, Curve.EaseOutQuad);
                    // Opening a flower card hides C_Main.
                    tween0.OnForwardStart += () =>
                    {
                        Transform trans;
                        trans = ManaReso.Get("C_Main");
                        ExtensionAnim.TweenBacCG(trans);
                    };
                }
            }
            { //I_BlackMask
                // The black mask fades from 1 to 0 with a 2.5 argument; the visit and return
                // handlers change its Duration to 0.5 and play it backward.
                ExtensionAnim.CreateTweenCG(ManaReso.Get("I_BlackMask"), 1, 0, 2.5f, true, false, Curve.EaseOutQuad);
            }
        }
        { //Group E
            { //J_Tips
                ExtensionAnim.CreateTweenCG(ManaReso.Get("J_Info"), 0, 0.9f, 0.25f, false, true, Curve.EaseOutQuad);
            }
            { //K_Bubble
                // Attaches the Bubble script to K_Bubble and localizes its two buttons with the
                // Common table's Cancel and Confirm keys.
                Extension.AddScript<Bubble>(ManaReso.Get("K_Bubble"));
                ManaLan.Add(ManaReso.Get<Text>("K_CancelLab"), new LanStr("Common", "Cancel"));
                ManaLan.Add(ManaReso.Get<Text>("K_ConfirmLab"), new LanStr("Common", "Confirm"));
            }
            { //L_Setting
                { //Main
                    str = "L_Tit";
                    ManaLan.Add(ManaReso.Get<Text>(str), new LanStr("UI", str));
                    str = "L_UserTit";
                    ManaLan.Add(ManaReso.Get<Text>(str), new LanStr("UI", str));
                    str = "L_AudioTit";
                    ManaLan.Add(ManaReso.Get<Text>(str), new LanStr("UI", str));
                    str = "L_SupportTit";
                    ManaLan.Add(ManaReso.Get<Text>(str), new LanStr("UI", str));
                    str = "L_LanguageTit";
                    ManaLan.Add(ManaReso.Get<Text>(str), new LanStr("UI", str));
                    // The user label shows the stored player ID as plain text and is not
                    // registered with ManaLan.
                    ManaReso.SetText("L_UserLab", ManaData.GetPlayerString("ID"));
                    {
                        str = "L_AudioLab";
                        ManaLan.Add(ManaReso.Get<Text>(str), new LanStr("UI", str));
                        str = "L_MusicLab";
                        ManaLan.Add(ManaReso.Get<Text>(str), new LanStr("UI", str));
                        str = "L_ReportLab";
                        ManaLan.Add(ManaReso.Get<Text>(str), new LanStr("UI", str));
                        str = "L_ChangeLab";
                        ManaLan.Add(ManaReso.Get<Text>(str), new LanStr("UI", str));
                        str = "L_ShareLab";
                        ManaLan.Add(ManaReso.Get<Text>(str), new LanStr("UI", str));
                        str = "L_ConfirmLab";
                        ManaLan.Add(ManaReso.Get<Text>(str), new LanStr("UI", str));
                        str = "L_TraChiLab";
                        ManaLan.Add(ManaReso.Get<Text>(str), new LanStr("UI", str));
                        str = "L_SimChiLab";
                        ManaLan.Add(ManaReso.Get<Text>(str), new LanStr("UI", str));
                        str = "L_EnglishLab";
                        ManaLan.Add(ManaReso.Get<Text>(str), new LanStr("UI", str));
                    }
                }
                // Settings hides C_Main while it opens and shows it again once it has fully
                // closed.
                TweenRoot tween = ExtensionAnim.CreateTweenCG(ManaReso.Get("L_Setting"), 0, 1, 0.25f, false, true, Curve.EaseOutQuad);
                tween.OnForwardStart += () =>
                {
                    Transform trans = ManaReso.Get("C_Main");
                    ExtensionAnim.TweenBacCG(trans);
                };
                tween.OnBackwardFinish += () =>
                {
                    Transform trans = ManaReso.Get("C_Main");
                    ExtensionAnim.TweenForCG(trans);
                };
                ManaReso.SetButtonEvent("L_Confirm", () => 
                {
                    ManaAudio.PlayClip(Clip.CloseClip);
                    Transform trans = ManaReso.Get("L_Setting");
                    ExtensionAnim.TweenBacCG(trans);
                });
                ManaReso.SetButtonEvent("L_ShareBtn", () =>
                {
                    ManaIAP.Share();
                    ManaAudio.PlayClip(Clip.BtnClip);
                });
                // On non-mobile platforms sharing is disabled, although the handler stays
                // attached.
                if (!Application.isMobilePlatform)
                    ManaReso.Get<Button>("L_ShareBtn").interactable = false;
                ManaReso.SetButtonEvent("L_AudioBtn", () => 
                {
                    // The audio switch runs before the click clip plays; the music handler below
                    // plays the clip first and switches afterwards.
                    ManaAudio.Instance.AudioSwitch(); 
                    ManaAudio.PlayClip(Clip.BtnClip);
                });
                ManaReso.SetButtonEvent("L_MusicBtn", () =>
                {
                    ManaAudio.PlayClip(Clip.BtnClip);
                    ManaAudio.Instance.MusicSwitch();
                });
                ManaReso.SetButtonEvent("L_ReportBtn", () =>
                {
                    ManaAudio.PlayClip(Clip.BtnClip);
                    Transform trans = ManaReso.Get("Lb_Info");
                    ExtensionAnim.TweenForCG(trans);
                });
                ManaReso.AddButtonEvent("L_ChangeBtn", () =>
                {
                    ManaAudio.PlayClip(Clip.BtnClip);
                    Transform trans = ManaReso.Get("La_Info");
                    ExtensionAnim.TweenForCG(trans);
                });
                // The language buttons keep a single selection: the chosen one is disabled and
                // colored Shortcut.Orange, the other two are enabled and Shortcut.LightGray, and
                // then ManaLan switches the language.
                ManaReso.SetButtonEvent("L_TraChi", () =>
                {
                    ManaAudio.PlayClip(Clip.BtnClip);
                    ManaReso.Get<Button>("L_TraChi").interactable = false;
                    ManaReso.Get<Button>("L_SimChi").interactable = true;
                    ManaReso.Get<Button>("L_English").interactable = true;
                    ManaReso.Get<Button>("L_TraChi").image.color = Shortcut.Orange;
                    ManaReso.Get<Button>("L_SimChi").image.color = Shortcut.LightGray;
                    ManaReso.Get<Button>("L_English").image.color = Shortcut.LightGray;
                    ManaLan.SwitchLanguage(Lan.ChineseTraditional);
                });
                ManaReso.SetButtonEvent("L_SimChi", () =>
                {
                    ManaAudio.PlayClip(Clip.BtnClip);
                    ManaReso.Get<Button>("L_TraChi").interactable = true;
                    ManaReso.Get<Button>("L_SimChi").interactable = false;
                    ManaReso.Get<Button>("L_English").interactable = true;
                    ManaReso.Get<Button>("L_TraChi").image.color = Shortcut.LightGray;
                    ManaReso.Get<Button>("L_SimChi").image.color = Shortcut.Orange;
                    ManaReso.Get<Button>("L_English").image.color = Shortcut.LightGray;
                    ManaLan.SwitchLanguage(Lan.ChineseSimplified);
                });
                ManaReso.SetButtonEvent("L_English", () =>
                {
                    ManaAudio.PlayClip(Clip.BtnClip);
                    ManaReso.Get<Button>("L_TraChi").interactable = true;
                    ManaReso.Get<Button>("L_SimChi").interactable = true;
                    ManaReso.Get<Button>("L_English").interactable = false;
                    ManaReso.Get<Button>("L_TraChi").image.color = Shortcut.LightGray;
                    ManaReso.Get<Button>("L_SimChi").image.color = Shortcut.LightGray;
                    ManaReso.Get<Button>("L_English").image.color = Shortcut.Orange;
                    ManaLan.SwitchLanguage(Lan.English);
                });
            }
            { //La_Info
                {//Main
                    str = "La_Tit";
                    ManaLan.Add(ManaReso.Get<Text>(str), new LanStr("UI", str));
                    str = "La_CancelLab";
                    // The Cancel and Confirm labels use the Common table's keys rather than their
                    // own names.
                    ManaLan.Add(ManaReso.Get<Text>(str), new LanStr("Common", "Cancel"));
                    str = "La_ConfirmLab";
                    ManaLan.Add(ManaReso.Get<Text>(str), new LanStr("Common", "Confirm"));
                    str = "La_Placeholder";
                    ManaLan.Add(ManaReso.Get<Text>(str), new LanStr("UI", str));
                }
                {
                    ExtensionAnim.CreateTweenCG(ManaReso.Get("La_Info"), 0, 1f, 0.25f, false, true, Curve.EaseOutQuad);
                    ManaReso.AddButtonEvent("La_Cancel", () => 
                    {
                        ManaAudio.PlayClip(Clip.CloseClip);
                        ExtensionAnim.TweenBacCG(ManaReso.Get("La_Info"));
                    });
                    ManaReso.AddButtonEvent("La_Confirm", () => 
                    {
                        ManaAudio.PlayClip(Clip.BtnClip);
                        // The typed ID is compared with ManaServer.ID after ToLower on both, so
                        // abc1 and ABC1 count as the same ID. A match shows the IdenticalID bubble
                        // and stops; any other input, empty text included, goes to
                        // ManaCenter.Download.
                        string input = ManaReso.Get<InputField>("La_InputField").text;
                        if (input.ToLower() == ManaServer.ID.ToLower())
                        {
                            Bubble.Show(null, Language.GetStr("Common", "IdenticalID"));
                            return;
                        }
                        ManaCenter.Download(input);
                    });
                }
            }
            { //Lb_Info
                { //Txt
                    str = "Lb_Tit";
                    ManaLan.Add(ManaReso.Get<Text>(str), new LanStr("UI", str));
                    str = "Lb_CancelLab";
                    ManaLan.Add(ManaReso.Get<Text>(str), new LanStr("Common", "Cancel"));
                    str = "Lb_ConfirmLab";
                    ManaLan.Add(ManaReso.Get<Text>(str), new LanStr("Common", "Confirm"));
                    str = "Lb_Placeholder";
                    ManaLan.Add(ManaReso.Get<Text>(str), new LanStr("UI", str));

                }
                {
                    ExtensionAnim.CreateTweenCG(ManaReso.Get("Lb_Info"), 0, 1f, 0.25f, false, true, Curve.EaseOutQuad);
                    ManaReso.AddButtonEvent("Lb_Cancel", () => 
                    {
                        ManaAudio.PlayClip(Clip.CloseClip);
                        ExtensionAnim.TweenBacCG(ManaReso.Get("Lb_Info"));
                    });
                    ManaReso.AddButtonEvent("Lb_Confirm", () => 
                    {
                        ManaAudio.PlayClip(Clip.BtnClip);
                        // Confirm plays a clip and calls ManaServer.Report; the dialog is not
                        // closed here.
                        ManaServer.Report();
                    });
                }
            }
            { //M_Achieve
                { //Main
                    str = "M_Tit";
                    ManaLan.Add(ManaReso.Get<Text>(str), new LanStr("UI", str));
                }
                // Closing follows the same chain as F_Close: the fade reverses first, then the
                // M_Achieve0 slide.
                ManaReso.AddButtonEvent("M_Close", () =>
                {
                    ManaAudio.PlayClip(Clip.CloseClip);
                    Transform trans = ManaReso.Get("M_Achieve");
                    ExtensionAnim.TweenBacGra(trans);
                });
                {
                    TweenRoot tweenRoot = ExtensionAnim.CreateTweenGra(ManaReso.Get("M_Achieve"), new Color(0, 0, 0, 0.7058824f), 0.5f, true, true, Curve.EaseOutQuad);
                    // tween0 keeps the graphic tween for the duration callbacks, because tweenRoot
                    // is reassigned to the slide tween below; lambdas capturing tweenRoot would
                    // then change the slide's Duration instead.
                    TweenRoot tween0 = tweenRoot;
                    tweenRoot.OnForwardStart += () => { tween0.Duration = 0.5f; };
                    tweenRoot.OnBackwardStart += () => { tween0.Duration = 0.25f; };
                    tweenRoot.OnBackwardFinish += () =>
                    {
                        Transform trans;
                        trans = ManaReso.Get("M_Achieve0");
                        ExtensionAnim.TweenBacVec(trans);
                    };
                    // M_Achieve0 slides to M_PosTra's position, read once here, just as F_Manage0
                    // does.
                    tweenRoot = ExtensionAnim.CreateTweenVec2D(ManaReso.Get("M_Achieve0"), ManaReso.Get("M_PosTra").position, 0.5f, false, false, true, Curve.EaseOutQuad);
                    tweenRoot.OnForwardStart += () =>
                    {
                        Transform trans;
                        trans = ManaReso.Get("C_Main");
                        ExtensionAnim.TweenBacCG(trans);
                        ManaReso.SetActive("M_Achieve", true);
                    };
                    tweenRoot.OnForwardFinish += () =>
                    {
                        Transform trans;

                        trans = ManaReso.Get("M_Achieve");
                        ExtensionAnim.TweenForGra(trans);
                    };
                    tweenRoot.OnBackwardFinish += () =>
                    {
                        Transform trans;

                        trans = ManaReso.Get("C_Main");
                        ExtensionAnim.TweenForCG(trans);
                        ManaReso.SetActive("M_Achieve", false);
                        // Closing also deactivates M_Achieve0, a step that the F_Manage chain does
                        // not take for F_Manage0.
                        ManaReso.SetActive("M_Achieve0", false);
                    };
                }
            }
            { //O_Toast
                // Attaches the Toast script and creates the fades for the tutorial mask, arrow,
                // panel and confirm button.
                Extension.AddScript<Toast>(ManaReso.Get("O_Toast"));
                ExtensionAnim.CreateTweenGra(ManaReso.Get("N_Mask"), 0, 0.7058824f, 0.25f, false, true, Curve.EaseOutQuad);
                ExtensionAnim.CreateTweenCG(ManaReso.Get("N_Arrow"), 0, 1, 0.25f, false, true, Curve.EaseOutQuad);
                ExtensionAnim.CreateTweenCG(ManaReso.Get("N_Tutorial"), 0, 1, 0.25f, false, true, Curve.EaseOutQuad);
                ExtensionAnim.CreateTweenCG(ManaReso.Get("N_Confirm"), 0, 1, 0.25f, false, true, Curve.EaseOutQuad);
                {
                    // Outside tutorial A, the C_MiniGame button gets a HudTarget placed from the
                    // player's EnterGameTra child, so ChildDic must hold that key; during tutorial
                    // A this is left to TutorialToRegular.
                    if (!ManaTutorial.TutorialA)
                    {
                        HudTarget hudTarget = ExtensionComponent.AddComponent<HudTarget>(ManaReso.Get("C_MiniGame"));
                        hudTarget.PosTra = ManaPlayer.Player.ChildDic["EnterGameTra"];
                    }
                }
            }
        }
    }

    /// <summary>
    /// Adds the same HudTarget to C_MiniGame that RegistValueA adds outside tutorial A, with the
    /// same EnterGameTra lookup.
    /// </summary>
    public override void TutorialToRegular()
    {
        HudTarget hudTarget = ExtensionComponent.AddComponent<HudTarget>(ManaReso.Get("C_MiniGame"));
        hudTarget.PosTra = ManaPlayer.Player.ChildDic["EnterGameTra"];
    }

    /// <summary>
    /// Callback passed to ManaServer.Login by Fg_Btn; it ignores jsonData and reads
    /// ManaServer.Connect. Both branches re-enable Fg_Btn; success also closes the reconnect dialog
    /// and shows the Fg_Lab2 text, while failure leaves the dialog open with the Fg_Lab3 text.
    /// </summary>
    public void LoginCallback(JsonData jsonData)
    {
        if (ManaServer.Connect)
        {
            ExtensionAnim.TweenBacCG(ManaReso.Get("Fg_Reconnect"));
            ManaReso.Get<Button>("Fg_Btn").interactable = true;
            ManaReso.SetText("Fg_Lab", Language.GetStr("UI", "Fg_Lab2"));
        }
        else
        {
            ManaReso.Get<Button>("Fg_Btn").interactable = true;
            ManaReso.SetText("Fg_Lab", Language.GetStr("UI", "Fg_Lab3"));
        }
    }

    /// <summary>
    /// Keeps the C_Manage outline pulsing while any skill in SkillList has the UnLock status and
    /// stops it otherwise; during tutorial A it changes nothing.
    /// </summary>
    public static void UpdateHint()
    {
        if (ManaTutorial.TutorialA) return;
        TweenOutline tween = ExtensionAnim.GetTweenOutline(ManaReso.Get("C_Manage"));
        // Stops at the first unlocked skill; for example, statuses of other, UnLock, UnLock return
        // at index 1. A paused outline is resumed and re-enabled, and one that is not paused is
        // started forward again.
        for (int i = 0; i < ManaCenter.SkillList.Count; i++)
        {
            if (ManaCenter.SkillList[i].ItemStatus == SkillStatus.UnLock)
            {
                if (tween.InPause)
                {
                    tween.Resume();
                    tween.Target.enabled = true;
                }
                else
                    tween.StartForward();
                return;
            }
        }
        // Reached when no skill is UnLock, an empty SkillList included: the outline component is
        // disabled and the tween paused, which is the state the InPause check above later detects.
        tween.Target.enabled = false;
        tween.Pause();
    }
}
