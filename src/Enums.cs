/// <summary>
/// Enumerations shared across the program: tween easing and end events, clips loaded by their
/// names, languages, currencies, skill states and mini-game operations, and folder and object kinds
/// passed to the resource loaders.
/// </summary>
public enum Folder
{
    UI,
    Atlas,
    Effect,
    Audio,
    Scene,
    Config,
    Discard,
}

public enum ObjType
{
    Null,
    Canvas,
    GroupA,
    GroupB,
    GroupC,
    GroupD,
    EventSystem,
    MainCamera,
    SkillItem,
    SignItem,
    FlowerItem,
    AchieveItem,
    Flower,
    Page,
    Garden,
    Music,
}

public enum Clip
{
    BtnClip,
    BubbleClip,
    CloseClip,
    CurrentClip,
}

public enum Curve
{
    Linear,
    /// <summary>
    /// TweenRoot.Ease maps t to t*(2-t), so 0.5 becomes 0.75.
    /// </summary>
    EaseOutQuad,
}

public enum EventType
{
    ForwardFinish,
    BackwardFinish,
}

public enum Lan
{
    None,
    English,
    ChineseSimplified,
    ChineseTraditional,
}

public enum Current
{
    Coin,
}

public enum SkillStatus
{
    Lock,
    UnLock,
    Upgrade,
}

public enum OpType
{
    Water,
    Fertilize,
    Rip,
}
