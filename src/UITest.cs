/*
 * Debug window. It shows and cycles the A/B test game mode, toggles the no-video hint flag, jumps
 * to a typed level and sets the coin value. It also logs the audio state at start and whenever P
 * toggles the global audio pause.
 */
using UnityEngine;
using UnityEngine.UI;
using Torvilor;
using DG.Tweening;

public class UITest : UIWindowBase
{
    public Text Label_GM_ABTest;
    public Text Label_GM_HintNoVideo;
    public InputField Input_GM_Level;

    private void Start()
    {
        Label_GM_ABTest.text = $"{GameData.Version_ABTest}-{GameData.ABGameType}";
        Label_GM_HintNoVideo.text = $"HintNoVideo: {GameSetting.GM_HintNoVideo}";
        TestLog();
    }

    void TestLog()
    {
        Debug.Log("===Applovin Mediation Hide Volume: "+AudioListener.volume);
        Debug.Log("===Applovin Mediation Hide Pause: " + AudioListener.pause);
        // Logs the listener count and reports on the first listener found, printing null when the
        // scene has none.
        var ls = FindObjectsOfType<AudioListener>();
        Debug.Log("===Applovin Mediation listeners count: " + ls.Length);
        AudioListener listener = (ls.Length>0)? ls[0] :null;
        Debug.Log("===Applovin Mediation Object Active: " + (listener == null ? "null" : listener.gameObject.activeSelf.ToString()));
        Debug.Log("===Applovin Mediation Hide listener: " + listener+"=="+ (listener == null ? "null" : listener.enabled.ToString()));
        Debug.Log("===Applovin Mediation Hide Mute: " + WJSound2D.Mute);
        Debug.Log("===Applovin Mediation Hide MuteBackground: " + WJSound2D.MuteBackground);
        Debug.Log("===Applovin Mediation Hide MuteSoundEffect: " + WJSound2D.MuteSoundEffect);
        Debug.Log("===Applovin Mediation Hide BgAudioSource isPlaying: " + WJSound2D.BgAudioSource.isPlaying);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            AudioListener.pause = !AudioListener.pause;
            TestLog();
        }
    }

    public override void Close()
    {
        base.Close();
        UIManager.Instance.OpenWindow<UIMainMenu>(EUIName.MainMenu);
    }

    public void ButtonEvent_GM_ABTest()
    {
        // Cycles through the enum by integer value and wraps to 0. With three modes, type 2
        // becomes 3, which is out of range, so it goes back to 0. This relies on the values
        // running 0, 1, 2 without gaps.
        int num = System.Enum.GetValues(typeof(GameData.GameModeType)).Length;
        int type = (int)GameData.ABGameType + 1;
        if(type >= num)
        {
            type = 0;
        }
        GameData.SetTestModeABType((GameData.GameModeType)type);
        Label_GM_ABTest.text = $"{GameData.Version_ABTest}-{GameData.ABGameType}";
    }

    public void OnEndInputLevel(string input)
    {
        UIManager.Instance.CloseAllWindow();
        int value = 0;
        int.TryParse(input, out value);
        // The input is 1-based, so 5 opens index 4. Text that fails to parse leaves 0, which
        // clamps to the first level, and values past the end clamp to the last.
        value = Mathf.Clamp(value - 1, 0, LevelSetting.Instance.Levels.Count - 1);
        UIManager.Instance.OpenWindow<UIPreloading>(EUIName.Preloading, (win) =>
        {
            win.OpenLevel(LevelSetting.Instance.GetLevelByIndex(value));
        });
    }

    public void Button_HintNoVideo()
    {
        GameSetting.GM_HintNoVideo = !GameSetting.GM_HintNoVideo;
        Label_GM_HintNoVideo.text = $"HintNoVideo: {GameSetting.GM_HintNoVideo}";
    }

    public void ButtonEvent_Money()
    {
        GameData.SetCoin(10000);
    }
}
