/*
 * Settings window for music and sound. Each click changes GameConfig.GameSetConfig, pushes the
 * change to SoundHelper, saves the settings and then redraws the labels from the stored values.
 */
using UnityEngine;

/// <summary>
/// 设置：音乐和音效的开关与音量，保存在 GameConfig.GameSetConfig，每次修改都写入本地文件
/// </summary>
public class UIFrmSeting : UIFrmBase
{
    [SerializeField]
    private UILabel lbMusic;
    [SerializeField]
    private UILabel lbSound;
    [SerializeField]
    private UILabel lbMusicVoice;
    [SerializeField]
    private UILabel lbSoundVoice;

    public override void Show()
    {
        base.Show();
        Refresh();
    }

    private void Refresh()
    {
        GameSet gs = GameConfig.GameSetConfig;
        // A mute value of 0 means on, and any other value shows as off.
        lbMusic.text = gs.MusicMute == 0 ? "开" : "关";
        lbSound.text = gs.SountMute == 0 ? "开" : "关";
        lbMusicVoice.text = gs.MusicVoice.ToString();
        lbSoundVoice.text = gs.SoundVoice.ToString();
    }

    public void sm_music_click()
    {
        GameSet gs = GameConfig.GameSetConfig;
        // The toggle sets 0 to 1 and turns any other value into 0.
        gs.MusicMute = gs.MusicMute == 0 ? 1 : 0;
        // SoundHelper is enabled exactly when the stored mute value is 0.
        SoundHelper.Self.BackSoundEnable = gs.MusicMute == 0;
        GameConfig.SaveGameSet();
        Refresh();
    }

    public void sm_sound_click()
    {
        GameSet gs = GameConfig.GameSetConfig;
        gs.SountMute = gs.SountMute == 0 ? 1 : 0;
        SoundHelper.Self.OtherSoundEnable = gs.SountMute == 0;
        GameConfig.SaveGameSet();
        Refresh();
    }

    public void sm_musicup_click()
    {
        SetVoice(10, 0);
    }

    public void sm_musicdown_click()
    {
        SetVoice(-10, 0);
    }

    public void sm_soundup_click()
    {
        SetVoice(0, 10);
    }

    public void sm_sounddown_click()
    {
        SetVoice(0, -10);
    }

    /// <summary>
    /// Volumes are kept as 0..100 and given to SoundHelper as 0..1.
    /// </summary>
    private void SetVoice(int music, int sound)
    {
        GameSet gs = GameConfig.GameSetConfig;
        // Each step is 10, clamped to the range 0 to 100. For example, a volume of 95 plus 10
        // gives 105, which is clamped to 100 and passed on as 1.0.
        gs.MusicVoice = Mathf.Clamp(gs.MusicVoice + music, 0, 100);
        gs.SoundVoice = Mathf.Clamp(gs.SoundVoice + sound, 0, 100);
        // Both volumes are reapplied even though a click changes only one of them.
        SoundHelper.Self.SoundValBack = gs.MusicVoice / 100f;
        SoundHelper.Self.SoundValOther = gs.SoundVoice / 100f;
        GameConfig.SaveGameSet();
        Refresh();
    }

    public void sm_close_click()
    {
        Hide();
    }
}
