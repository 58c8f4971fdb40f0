/*
 * Lists the available NDI sources in a dropdown and shows the receiver's connection state. Update
 * colours the state image yellow with "connecting..." for loadingState 0, green for 1, and red for
 * anything else. Start and each OnEnable refill the list, select the first source and reset the
 * state to -1. SelectName copies the caption into both of the receiver's name fields.
 */
using UnityEngine;
using UnityEngine.UI;
using Klak.Ndi;

public class NDIUIManager : MonoBehaviour
{
    public NdiReceiver _ndir;
    public Text _stateMsg;
    public Dropdown _dd;
    public Image _stateImg;

    void Start()
    {
        DropDownSelect();
        _ndir.loadingState = -1;
        _stateMsg.text = string.Empty;
    }

    /// <summary>
    /// Unity calls OnEnable before Start, so on the first activation the list is filled twice.
    /// </summary>
    void OnEnable()
    {
        DropDownSelect();
        _ndir.loadingState = -1;
        _stateMsg.text = string.Empty;
    }

    void OnDisable()
    {
        // Resetting to -1 here means the panel shows red when it is next enabled.
        _ndir.loadingState = -1;
    }

    void Update()
    {
        int i = _ndir.loadingState;

        switch (i)
        {
            case 0:
                _stateImg.color = Color.yellow;
                break;

            case 1:
                _stateImg.color = Color.green;
                break;

            default:
                _stateImg.color = Color.red;
                break;
        }

        // The message is cleared on every frame whose state is not 0.
        _stateMsg.text = (i == 0) ? "connecting..." : "";
    }

    public void SelectName()
    {
        Debug.Log(_dd.captionText.text);
        Debug.Log("change");
        // Both name fields are kept equal, as DropDownSelect does.
        _ndir.sourceName = _dd.captionText.text;
        _ndir._sourceName = _dd.captionText.text;
    }

    public void Refresh()
    {
        DropDownSelect();
    }

    public void DropDownSelect()
    {
        string[] names = NdiManager.GetSourceNames();
        // Clearing options leaves the previous selection behind, so the selection goes back to the
        // first entry and the caption is rewritten in both branches.
        _dd.options.Clear();

        if (names.Length > 0)
        {
            foreach (string name in names)
            {
                _dd.options.Add(new Dropdown.OptionData() { text = name });
            }

            _dd.captionText.text = _dd.options[0].text;
            _dd.value = 0;

            _ndir.sourceName = _dd.options[0].text;
            _ndir._sourceName = _dd.options[0].text;
            _dd.interactable = true;
        }
        else
        {
            // With no sources, the receiver keeps whatever source name it had before; only the
            // state is reset.
            _dd.captionText.text = "No NDI source availables";
            _dd.interactable = false;
            _ndir.loadingState = -1;
        }
    }
}
