/*
 * Manages seven menu panels as a group where at most one is open. Each ShowHide method closes its
 * panel if it is active; otherwise it closes all panels and opens that one, and _isMenuOpen
 * follows the result. Start must run before any ShowHide call, because CloseAll walks _menuList,
 * which Start fills. _isButtonOver is a public flag set by the pointer enter and exit handlers.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuManager : MonoBehaviour
{
    public GameObject _menuVenues;
    public GameObject _menuModes;
    public GameObject _menuFormats;
    public GameObject _menuSettings;
    public GameObject _menuAudio;
    public GameObject _menuLicence;
    public GameObject _menuHelp;

    /// <summary>
    /// The seven slots are filled in Start in field order. An unassigned panel field makes CloseAll
    /// throw.
    /// </summary>
    private GameObject[] _menuList = new GameObject[7];

    public bool _isButtonOver;
    private bool _isMenuOpen;

    void Start()
    {
        _menuList[0] = _menuVenues;
        _menuList[1] = _menuModes;
        _menuList[2] = _menuFormats;
        _menuList[3] = _menuSettings;
        _menuList[4] = _menuAudio;
        _menuList[5] = _menuLicence;
        _menuList[6] = _menuHelp;

        CloseAll();
    }

    void Update()
    {
    }

    public void ShowHideVenues(){
        // If the panel is already open, a second press closes only that panel. Opening it goes
        // through CloseAll, so any other open panel is shut first.
        if (_menuVenues.active){
            _menuVenues.SetActive(false);
            _isMenuOpen = false;
        }
        else{
            CloseAll();
            _menuVenues.SetActive(true);
            _isMenuOpen = true;
        }
    }

    public void ShowHideModes(){
        if (_menuModes.active){
            _menuModes.SetActive(false);
            _isMenuOpen = false;
        }
        else{
            CloseAll();
            _menuModes.SetActive(true);
            _isMenuOpen = true;
        }
    }

    public void ShowHideFormats(){
        if (_menuFormats.active){
            _menuFormats.SetActive(false);
            _isMenuOpen = false;
        }
        else{
            CloseAll();
            _menuFormats.SetActive(true);
            _isMenuOpen = true;
        }
    }

    public void ShowHideSettings(){
        if (_menuSettings.active){
            _menuSettings.SetActive(false);
            _isMenuOpen = false;
        }
        else{
            CloseAll();
            _menuSettings.SetActive(true);
            _isMenuOpen = true;
        }
    }

    public void ShowHideAudio(){
        if (_menuAudio.active){
            _menuAudio.SetActive(false);
            _isMenuOpen = false;
        }
        else{
            CloseAll();
            _menuAudio.SetActive(true);
            _isMenuOpen = true;
        }
    }

    public void ShowHideLicence(){
        if (_menuLicence.active){
            _menuLicence.SetActive(false);
            _isMenuOpen = false;
        }
        else{
            CloseAll();
            _menuLicence.SetActive(true);
            _isMenuOpen = true;
        }
    }

    public void ShowHideHelp(){
        if (_menuHelp.active){
            _menuHelp.SetActive(false);
            _isMenuOpen = false;
        }
        else{
            CloseAll();
            _menuHelp.SetActive(true);
            _isMenuOpen = true;
        }
    }

    /// <summary>
    /// Closes Help whether or not it was open, without touching the other panels.
    /// </summary>
    public void CloseHelp(){
        _menuHelp.SetActive(false);
        _isMenuOpen = false;
    }

    private void CloseAll()
    {
        foreach (GameObject g in _menuList){
            g.SetActive(false);
        }
        _isMenuOpen = false;
    }

    public void OnButtonEnter()
    {
        _isButtonOver = true;
    }

    public void OnButtonExit()
    {
        _isButtonOver = false;
    }
}
