/*
 * Keeps every light in _light at one intensity, driven by a slider. The first light is the
 * reference that Start and GetLightIntensity read. DimLight also saves the value to
 * "LightIntensity" in PlayerPrefs, and DimLightDown and DimLightUp toggle the controller's
 * _isSliderDown flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

public class LightControl : MonoBehaviour
{
    public Light[] _light;
    public Slider _lightSlider;
    public Text _lightValue;
    public FirstPersonController _fpsController;

    void Start()
    {
        // _light must hold at least one light, or this throws.
        _lightValue.text = _light[0].intensity.ToString("F2");
        _lightSlider.value = _light[0].intensity;
    }

    public void DimLight()
    {
        foreach (Light l in _light)
        {
            l.intensity = _lightSlider.value;
        }

        PlayerPrefs.SetFloat("LightIntensity", _lightSlider.value);
    }

    public void DimLightDown()
    {
        _fpsController._isSliderDown = true;
    }

    public void DimLightUp()
    {
        _fpsController._isSliderDown = false;
    }

    /// <summary>
    /// Unlike DimLight, this does not write PlayerPrefs; it only applies the value and moves the
    /// slider to match.
    /// </summary>
    public void SetLightIntensity(float i)
    {
        foreach (Light l in _light)
        {
                l.intensity = i;
        }

        _lightSlider.value = i;
    }

    public float GetLightIntensity(){
        return _light[0].intensity; //we get the first light
    }
}
