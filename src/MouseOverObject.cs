/*
 * Gives a menu object a hover highlight and click-to-load behaviour. iTween fades its colour to
 * red on mouse enter and back to grey on exit. Releasing the mouse over it sets the shared
 * loadingScene flag, moves cam to target, and then loads the scene named in levelName. Unity only
 * sends these mouse callbacks while the object's Collider is enabled, which MenuNavigation
 * switches on and off.
 */
using UnityEngine;

public class MouseOverObject : MonoBehaviour
{
    public static string levelNameLoad;
    public static bool loadingScene;
    public GameObject cam;
    public GUILayer camGui;
    public Transform target;

    Color OriginalColor = new Color(0.2f, 0.2f, 0.2f, 1);
    Color HighlightColor = new Color(0.62f, 0f, 0f, 1);
    public string levelName = "";

    void Start()
    {
        // loadingScene is static, so the Start of every instance resets the one shared value.
        loadingScene = false;
    }

    void Update()
    {

    }

    void OnMouseEnter()
    {
        print("MouseOver");
        HighLight();
    }

    void OnMouseExit()
    {
        print("MouseExit");
        Original();
    }

    void OnMouseUp()
    {
        print("UnClick");
        loadingScene = true;
        LoadingSeq(cam, target);

    }

    void OnMouseDown()
    {
        print("Click");
    }

    void HighLight()
    {
        iTween.ColorTo(gameObject, HighlightColor, 0.5f);
    }

    void Original()
    {
        iTween.ColorTo(gameObject, OriginalColor, 0.5f);
    }

    void LoadingSeq(GameObject c, Transform t)
    {
        iTween.MoveTo(c, t.position, 2);
        // The scene load depends on this second tween's oncomplete, which calls LoadSelectScene by
        // name, passing levelName.
        iTween.MoveTo(c, iTween.Hash("position", t, "time", 3, "oncomplete", "LoadSelectScene", "oncompletetarget", gameObject, "oncompleteparams", levelName));
    }

    void LoadSelectScene(string l)
    {
        Application.LoadLevel(l);
    }
}
