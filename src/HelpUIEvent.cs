/*
 * Sets the controller's _isSliderDown flag in ScrollDown and clears it in ScrollUp.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class HelpUIEvent : MonoBehaviour
{
    public FirstPersonController _fpc;

    public void ScrollDown(){
        _fpc._isSliderDown = true;
    }

    public void ScrollUp(){
        _fpc._isSliderDown = false;
    }
}
