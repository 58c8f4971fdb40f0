/*
 * Sets Unity's global AudioSettings.speakerMode from the value of a dropdown when SpeakerMode is
 * called. Start only logs the current mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioSetting : MonoBehaviour {

    public Dropdown _ddSpeakerMode;

	// Use this for initialization
	void Start () {
        Debug.Log(AudioSettings.speakerMode);
    }
	
    public void SpeakerMode()
    {
        SetSpeakerMode(_ddSpeakerMode.value);
    }

    /// <summary>
    /// Indexes 0 to 7 follow the order Raw, Mono, Stereo, Quad, Surround, 5.1, 7.1 and Prologic, so
    /// the dropdown options must be listed in that order. Any other index falls back to Stereo.
    /// </summary>
    void SetSpeakerMode(int v)
    {
        switch(v)
        {
            case 0: AudioSettings.speakerMode = AudioSpeakerMode.Raw;break;
            case 1: AudioSettings.speakerMode = AudioSpeakerMode.Mono;break;
            case 2: AudioSettings.speakerMode = AudioSpeakerMode.Stereo;break;
            case 3: AudioSettings.speakerMode = AudioSpeakerMode.Quad;break;
            case 4: AudioSettings.speakerMode = AudioSpeakerMode.Surround;break;
            case 5: AudioSettings.speakerMode = AudioSpeakerMode.Mode5point1;break;
            case 6: AudioSettings.speakerMode = AudioSpeakerMode.Mode7point1;break;
            case 7: AudioSettings.speakerMode = AudioSpeakerMode.Prologic;break;
            default: AudioSettings.speakerMode = AudioSpeakerMode.Stereo;break;
        }
    }
}
