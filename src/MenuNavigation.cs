/*
 * Scene-select menu that slides the camera sideways between eight venue objects, with PrevBt and
 * NextBt wrapping through them in a fixed order. iTween drives both the camera moves and the
 * opening background fade. Colliders on all eight objects are switched off while the camera moves
 * and switched back on by the tween's oncomplete callback, so the objects cannot be clicked
 * mid-move. The menu also marks the Screen or Vive button red to match the static
 * MenuStart.computerMode.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuNavigation : MonoBehaviour
{
    public GameObject cam;
    public GameObject planeBg;
    /// <summary>
    /// The camera's y and z are captured once here; every move changes only x, setting it to the
    /// target object's x.
    /// </summary>
    float camPosY;
    float camPosZ;

    public Button ScreenBt;
    public Button ViveBt;
    public Button HelperBt;

    /// <summary>
    /// ColorBlock is a struct, so each colour change reads a copy from the button, edits it and
    /// assigns it back.
    /// </summary>
    ColorBlock ScreenBtColor;
    ColorBlock ViveBtColor;

    public GameObject dome180, dome18015, dome210, dome230;
    public GameObject planet180, planet18015, planet18025;
    public GameObject geode18033;

    string GameObjectName;

    int RayCastClick = 0;

    /// <summary>
    /// The current index, from 0 to 7, in the order planet180, planet18015, planet18025, dome180,
    /// dome18015, dome210, dome230, geode18033.
    /// </summary>
    int positionCount;

    /// <summary>
    /// Duration in seconds of the background fade and of every Prev/Next move. The opening camera
    /// move uses a fixed 3 seconds instead.
    /// </summary>
    public float transitionTime;

    void Start()
    {

        Screen.fullScreen = false;
        // This static flag stays true until showGuiLayer clears it when the opening fade
        // completes.
        MouseOverObject.loadingScene = true;


        camPosY = cam.transform.position.y;
        camPosZ = cam.transform.position.z;


        positionCount = 0;

        planet180.GetComponent<Collider>().enabled = false;

        initCameraPosition();

        // This runs after the activatedCollider call inside initCameraPosition, so all eight
        // colliders end up off. showGuiLayer later enables only planet180, and the rest come back
        // when the first Prev/Next move completes.
        deactivatedCollider();

        // Forced to 1 here, so Start shows the Screen button in red.
        MenuStart.computerMode = 1;


        if (MenuStart.computerMode == 1)
        {
            ScreenBtColor = ScreenBt.colors;
            ScreenBtColor.normalColor = Color.red;
            ScreenBt.colors = ScreenBtColor;

            ViveBtColor = ViveBt.colors;
            ViveBtColor.normalColor = Color.white;
            ViveBt.colors = ViveBtColor;
        }
        else
        {
            ScreenBtColor = ScreenBt.colors;
            ScreenBtColor.normalColor = Color.white;
            ScreenBt.colors = ScreenBtColor;

            ViveBtColor = ViveBt.colors;
            ViveBtColor.normalColor = Color.red;
            ViveBt.colors = ViveBtColor;
        }
    }


    public void PrevBt()
    {
        moveCameraPrevious();
    }

    public void NextBt()
    {
        moveCameraNext();
    }


    /// <summary>
    /// computerMode is static, so the chosen mode stays set across scene loads within the same run.
    /// </summary>
    public void HTCMode()
    {
        ScreenBtColor = ScreenBt.colors;
        ScreenBtColor.normalColor = Color.white;
        ScreenBt.colors = ScreenBtColor;

        ViveBtColor = ViveBt.colors;
        ViveBtColor.normalColor = Color.red;
        ViveBt.colors = ViveBtColor;

        MenuStart.computerMode = 0;
    }

    public void ScreenMode()
    {
        ScreenBtColor = ScreenBt.colors;
        ScreenBtColor.normalColor = Color.red;
        ScreenBt.colors = ScreenBtColor;

        ViveBtColor = ViveBt.colors;
        ViveBtColor.normalColor = Color.white;
        ViveBt.colors = ViveBtColor;

        MenuStart.computerMode = 1;
    }

    public void Help()
    {
        Application.LoadLevel("DomePortInstruction");
    }


    void initCameraPosition()
    {
        // CameraMovement
        Vector3 loc = new Vector3(planet180.transform.position.x, camPosY, camPosZ);
        Color color = new Color(0, 0, 0, 0);
        iTween.MoveTo(cam, loc, 3.0f);
        // iTween calls "showGuiLayer" by name on this object when the fade ends. Renaming that
        // method stops the callback without any compile error.
        iTween.ColorTo(planeBg, iTween.Hash("color", color, "time", transitionTime, "oncomplete", "showGuiLayer", "oncompletetarget", gameObject));
        activatedCollider();
    }


    /// <summary>
    /// Re-enables only the first object's collider and lets MouseOverObject's loadingScene flag go
    /// back to false.
    /// </summary>
    void showGuiLayer()
    {
        MouseOverObject.loadingScene = false;
        planet180.GetComponent<Collider>().enabled = true;
    }

    void moveCameraNext()
    {
        deactivatedCollider();

        // From 7, the index goes to 8 and wraps to 0, back to planet180.
        positionCount += 1;

        if (positionCount == 8)
        {
            positionCount = 0;
        }

        if (positionCount == 0)
        {
            Vector3 loc = new Vector3(planet180.transform.position.x, camPosY, camPosZ);
            // Since positionCount is in 0..7, exactly one branch of this chain runs. Its tween
            // re-enables the colliders by name through "activatedCollider" when it finishes.
            iTween.MoveTo(cam, iTween.Hash("position", loc, "time", transitionTime, "oncomplete", "activatedCollider", "oncompletetarget", gameObject));
        }

        if (positionCount == 1)
        {
            Vector3 loc = new Vector3(planet18015.transform.position.x, camPosY, camPosZ);
            iTween.MoveTo(cam, iTween.Hash("position", loc, "time", transitionTime, "oncomplete", "activatedCollider", "oncompletetarget", gameObject));
        }

        if (positionCount == 2)
        {
            Vector3 loc = new Vector3(planet18025.transform.position.x, camPosY, camPosZ);
            iTween.MoveTo(cam, iTween.Hash("position", loc, "time", transitionTime, "oncomplete", "activatedCollider", "oncompletetarget", gameObject));
        }

        if (positionCount == 3)
        {
            Vector3 loc = new Vector3(dome180.transform.position.x, camPosY, camPosZ);
            iTween.MoveTo(cam, iTween.Hash("position", loc, "time", transitionTime, "oncomplete", "activatedCollider", "oncompletetarget", gameObject));
        }

        if (positionCount == 4)
        {
            Vector3 loc = new Vector3(dome18015.transform.position.x, camPosY, camPosZ);
            iTween.MoveTo(cam, iTween.Hash("position", loc, "time", transitionTime, "oncomplete", "activatedCollider", "oncompletetarget", gameObject));
        }

        if (positionCount == 5)
        {
            Vector3 loc = new Vector3(dome210.transform.position.x, camPosY, camPosZ);
            iTween.MoveTo(cam, iTween.Hash("position", loc, "time", transitionTime, "oncomplete", "activatedCollider", "oncompletetarget", gameObject));
        }

        if (positionCount == 6)
        {
            Vector3 loc = new Vector3(dome230.transform.position.x, camPosY, camPosZ);
            iTween.MoveTo(cam, iTween.Hash("position", loc, "time", transitionTime, "oncomplete", "activatedCollider", "oncompletetarget", gameObject));
        }

        if (positionCount == 7)
        {
            Vector3 loc = new Vector3(geode18033.transform.position.x, camPosY, camPosZ);
            iTween.MoveTo(cam, iTween.Hash("position", loc, "time", transitionTime, "oncomplete", "activatedCollider", "oncompletetarget", gameObject));
        }
    }


    void moveCameraPrevious()
    {
        // As in moveCameraNext, colliders stay off until the tween's oncomplete calls
        // activatedCollider.
        deactivatedCollider();

        // From 0, the index goes to -1 and wraps to 7, geode18033.
        positionCount -= 1;

        if (positionCount == -1)
        {
            positionCount = 7;
        }

        if (positionCount == 0)
        {
            Vector3 loc = new Vector3(planet180.transform.position.x, camPosY, camPosZ);
            iTween.MoveTo(cam, iTween.Hash("position", loc, "time", transitionTime, "oncomplete", "activatedCollider", "oncompletetarget", gameObject));
        }

        if (positionCount == 1)
        {
            Vector3 loc = new Vector3(planet18015.transform.position.x, camPosY, camPosZ);
            iTween.MoveTo(cam, iTween.Hash("position", loc, "time", transitionTime, "oncomplete", "activatedCollider", "oncompletetarget", gameObject));
        }

        if (positionCount == 2)
        {
            Vector3 loc = new Vector3(planet18025.transform.position.x, camPosY, camPosZ);
            iTween.MoveTo(cam, iTween.Hash("position", loc, "time", transitionTime, "oncomplete", "activatedCollider", "oncompletetarget", gameObject));
        }

        if (positionCount == 3)
        {
            Vector3 loc = new Vector3(dome180.transform.position.x, camPosY, camPosZ);
            iTween.MoveTo(cam, iTween.Hash("position", loc, "time", transitionTime, "oncomplete", "activatedCollider", "oncompletetarget", gameObject));
        }

        if (positionCount == 4)
        {
            Vector3 loc = new Vector3(dome18015.transform.position.x, camPosY, camPosZ);
            iTween.MoveTo(cam, iTween.Hash("position", loc, "time", transitionTime, "oncomplete", "activatedCollider", "oncompletetarget", gameObject));
        }

        if (positionCount == 5)
        {
            Vector3 loc = new Vector3(dome210.transform.position.x, camPosY, camPosZ);
            iTween.MoveTo(cam, iTween.Hash("position", loc, "time", transitionTime, "oncomplete", "activatedCollider", "oncompletetarget", gameObject));
        }

        if (positionCount == 6)
        {
            Vector3 loc = new Vector3(dome230.transform.position.x, camPosY, camPosZ);
            iTween.MoveTo(cam, iTween.Hash("position", loc, "time", transitionTime, "oncomplete", "activatedCollider", "oncompletetarget", gameObject));
        }

        if (positionCount == 7)
        {
            Vector3 loc = new Vector3(geode18033.transform.position.x, camPosY, camPosZ);
            iTween.MoveTo(cam, iTween.Hash("position", loc, "time", transitionTime, "oncomplete", "activatedCollider", "oncompletetarget", gameObject));
        }
    }


    /// <summary>
    /// Each of the eight objects must carry a Collider; otherwise GetComponent returns null and
    /// this throws.
    /// </summary>
    void activatedCollider()
    {
        dome180.GetComponent<Collider>().enabled = true;
        dome18015.GetComponent<Collider>().enabled = true;
        dome210.GetComponent<Collider>().enabled = true;
        dome230.GetComponent<Collider>().enabled = true;
        planet180.GetComponent<Collider>().enabled = true;
        planet18015.GetComponent<Collider>().enabled = true;
        planet18025.GetComponent<Collider>().enabled = true;
        geode18033.GetComponent<Collider>().enabled = true;
    }


    void deactivatedCollider()
    {
        dome180.GetComponent<Collider>().enabled = false;
        dome18015.GetComponent<Collider>().enabled = false;
        dome210.GetComponent<Collider>().enabled = false;
        dome230.GetComponent<Collider>().enabled = false;
        planet180.GetComponent<Collider>().enabled = false;
        planet18015.GetComponent<Collider>().enabled = false;
        planet18025.GetComponent<Collider>().enabled = false;
        geode18033.GetComponent<Collider>().enabled = false;
    }
}
