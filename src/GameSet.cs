/// <summary>
/// 声音设置
/// </summary>
public class GameSet
{
    /// <summary>
    /// Saved to gameset.json through JsonMapper, so renaming a field loses that saved value.
    /// </summary>
    public int MusicMute;   //音乐静音 0:开 1:关
    public int SountMute;   //音效静音 0:开 1:关
    public int MusicVoice;  //音乐音量 0..100
    public int SoundVoice;  //音效音量 0..100
}
