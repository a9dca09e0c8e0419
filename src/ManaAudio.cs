using UnityEngine;

public class ManaAudio : Regist
{
    public static ManaAudio Instance;
    public static AudioSource MusicTheme;
    public static AudioSource MusicMini;

    private AudioSource Source;

    /// <summary>
    /// The two music sources come from the Music prefab; sound and music follow player data.
    /// </summary>
    public override void Instantiate()
    {
        Instance = this;
        Source = gameObject.AddComponent<AudioSource>();
        ManaReso.Get("Music", Folder.Audio, false, transform, false, ObjType.Music);
        MusicTheme = ManaReso.Get<AudioSource>("MusicTheme");
        MusicMini = ManaReso.Get<AudioSource>("MusicMini");
        MusicTheme.CreateTweenAudio(0, 1, 1, true, true, Curve.EaseOutQuad);
        MusicMini.CreateTweenAudio(0, 1, 1, true, true, Curve.EaseOutQuad);
        Source.mute = ManaData.GetPlayerString("Audio") != "True";
        MusicTheme.mute = MusicMini.mute = ManaData.GetPlayerString("Music") != "True";
        MusicTheme.TweenForAudio();
    }

    /// <summary>
    /// Plays the clip of that name unless sound is off.
    /// </summary>
    public static void PlayClip(Clip clip)
    {
        Instance.Source.PlayOneShot(ManaReso.Load<AudioClip>(clip.ToString(), Folder.Audio));
    }

    public void AudioSwitch()
    {
        Source.mute = !Source.mute;
        ManaData.SetPlayerString("Audio", !Source.mute);
    }

    public void MusicSwitch()
    {
        MusicTheme.mute = MusicMini.mute = !MusicTheme.mute;
        ManaData.SetPlayerString("Music", !MusicTheme.mute);
    }
}
