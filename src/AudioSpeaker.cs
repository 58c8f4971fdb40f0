/*
 * Switches the speaker mode by resetting the audio configuration and saves the choice under the
 * "Audio" PlayerPrefs key. Each public button method passes a fixed index to ChangeSpeaker. Start
 * reapplies the saved index, and OnApplicationQuit writes the last index again.
 */
using UnityEngine;

public class AudioSpeaker : MonoBehaviour {
    /// <summary>
    /// The index saved in "Audio": 0 Mono, 1 Quad, 2 Surround, 3 5.1, 4 7.1, 5 Stereo. This
    /// numbering differs from the dropdown order in AudioSetting.
    /// </summary>
    private int _activeAudio;

    public void Mono()
    {
        ChangeSpeaker(0);
    }

    public void Stereo()
    {
        // Stereo is index 5, not 1, because the indexes follow ChangeSpeaker's switch and not the
        // method order.
        ChangeSpeaker(5);
    }

    public void Quad()
    {
        ChangeSpeaker(1);
    }

    public void Surround()
    {
        ChangeSpeaker(2);
    }

    public void Mode51()
    {
        ChangeSpeaker(3);
    }

    public void Mode71()
    {
        ChangeSpeaker(4);
    }

    // Use this for initialization
    void Start () {
        if (PlayerPrefs.HasKey("Audio"))
        {
            ChangeSpeaker(PlayerPrefs.GetInt("Audio"));
        }
    }

    /// <summary>
    /// Changes the current configuration's speaker mode, records the index and saves it, then
    /// applies the configuration. Each case writes the preference immediately, so the choice
    /// survives even without OnApplicationQuit.
    /// </summary>
    void ChangeSpeaker(int index)
    {
        AudioConfiguration config = AudioSettings.GetConfiguration();

        switch(index)
        {
            case 0: config.speakerMode = AudioSpeakerMode.Mono;_activeAudio = 0;PlayerPrefs.SetInt("Audio", _activeAudio);break;
            case 1: config.speakerMode = AudioSpeakerMode.Quad;_activeAudio = 1;PlayerPrefs.SetInt("Audio", _activeAudio);break;
            case 2: config.speakerMode = AudioSpeakerMode.Surround; _activeAudio = 2;PlayerPrefs.SetInt("Audio", _activeAudio);break;
            case 3: config.speakerMode = AudioSpeakerMode.Mode5point1; _activeAudio = 3;PlayerPrefs.SetInt("Audio", _activeAudio);break;
            case 4: config.speakerMode = AudioSpeakerMode.Mode7point1; _activeAudio = 4;PlayerPrefs.SetInt("Audio", _activeAudio);break;
            case 5: config.speakerMode = AudioSpeakerMode.Stereo; _activeAudio = 5;PlayerPrefs.SetInt("Audio", _activeAudio);break;
            // An unknown index, such as 9 from an old preference, becomes Stereo and is saved as
            // 5.
            default: config.speakerMode = AudioSpeakerMode.Stereo; _activeAudio = 5; PlayerPrefs.SetInt("Audio", _activeAudio); break;
        }

        // AudioSettings.Reset reinitialises the audio system with the changed configuration. Only
        // after this does the new speaker mode take effect.
        AudioSettings.Reset(config);
        Debug.Log(AudioSettings.speakerMode);
    }

    void OnApplicationQuit()
    {
        PlayerPrefs.SetInt("Audio", _activeAudio);
    }
}
