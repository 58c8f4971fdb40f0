/*
 * Builds a horizontal catalog of artwork buttons from a comma-separated list sent by the server,
 * and plays the chosen video. LoadCatalog posts an app key, splits the reply into lines and fields
 * keyed by the first column, and starts one GetTexture coroutine per entry. Each downloaded image
 * becomes a button through CreateButton, and each missing or failed image decrements total. Update
 * waits until the number of buttons under Content matches total, then OrderArtwork sorts them by
 * image name and lays them out in a row. Clicking a button sends its video file name to the VCR
 * component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using RenderHeads.Media.AVProVideo;
using RenderHeads.Media.AVProVideo.Demos;
using UnityStandardAssets.Characters.FirstPerson;

public class CatalogGenerator : MonoBehaviour
{
    public Button _btn;
    public GameObject _VCR; // new vcr
    public Text _msg;
    public FirstPersonController _fpc;

    /// <summary>
    /// Keyed by the integer in the first column, with the whole split line as the value. Columns
    /// read later are 1 title, 3 resolution, 4 image, 5 video and 6 year.
    /// </summary>
    Dictionary<int, string[]> catalog = new Dictionary<int, string[]>();
    /// <summary>
    /// Holds the image file names of the created buttons. OrderArtwork sorts this list and uses it
    /// to find each button by name.
    /// </summary>
    List<string> _artworkName = new List<string>(); // contain the name of artwork

    int _catIndex;

    /// <summary>
    /// The number of buttons expected. It starts as the line count, drops by one for each entry
    /// with no image or a failed download, and is set to 0 by Update after layout.
    /// </summary>
    int total;
    int _artworkLoad;

    // Use this for initialization
    void Start()
    {
        // Zeroing offsetMax resets the Content rect's right and top edges before any button
        // exists. OrderArtwork widens it later.
        GameObject.Find("UICanvas/CatalogPanel/Scroll View/Viewport/Content/").GetComponent<RectTransform>().offsetMax = Vector2.zero;
        StartCoroutine(LoadCatalog());
    }

    IEnumerator LoadCatalog()
    {
        _msg.text = "Connecting to server ...";

        // create the post
        WWWForm _request = new WWWForm();
        _request.AddField("appkey", "YOUR_APP_KEY");

        // load catalog from csv
        UnityWebRequest www = UnityWebRequest.Post("https://store.example/paypal/php/catalog.php",_request);
        yield return www.SendWebRequest();

        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log(www.error);
            _msg.text = "Can't connect to the server.";
        }
        else
        {
            string content = www.downloadHandler.text;
            _msg.text = "Receiving data...";

            // Splitting on both '\r' and '\n' with RemoveEmptyEntries handles both line endings
            // and skips blank lines.
            string[] art = content.Split(new[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
            total = art.Length;
            Debug.Log("total : " + total);
            foreach (string s in art)
            {
                string[] a = s.Split(',');

                // A non-numeric first field makes int.Parse throw, and a repeated id makes Add
                // throw. Either one ends the coroutine before any GetTexture starts.
                catalog.Add(int.Parse(a[0]), a);
            }

            // The image downloads run at the same time, so buttons are created in completion
            // order. Their final order comes from the sort in OrderArtwork.
            foreach (KeyValuePair<int, string[]> art_cat in catalog)
            {
                string _title = art_cat.Value[1];
                string _resolution = art_cat.Value[3];
                string _img = art_cat.Value[4];
                string _video = art_cat.Value[5];
                string _year = art_cat.Value[6];

                // create button and sets it name
                StartCoroutine(GetTexture(_img, _title, _video, _year, _resolution));
            }
        }
        www.Dispose();
    }

    void CreateButton(Sprite spt, string img,string title, string video)
    {
        // create of button
        var _artwork = Instantiate(_btn);
        // The button is named after its image file, and OrderArtwork finds it under Content by
        // this name. Two entries with the same image therefore resolve to one object.
        _artwork.name = img;
        _artworkName.Add(_artwork.name);

        //video
        _artwork.onClick.AddListener(() =>
        {
            LoadVideoUrl(video);
        });

        // change text
        _artwork.GetComponentInChildren<Text>().text = title;

        // change image
        _artwork.GetComponent<Image>().sprite = spt;

        // set the correct parent
        _artwork.transform.SetParent(GameObject.Find("UICanvas/CatalogPanel/Scroll View/Viewport/Content").transform);
        // This is a temporary position until OrderArtwork places the button.
        _artwork.GetComponent<RectTransform>().anchoredPosition = new Vector2(-200f, -200f);

        _artworkLoad++;
        // Shows progress, for example "3 of 12".
        _msg.text = _artworkLoad.ToString() + " of " + total.ToString();
    }

    IEnumerator GetTexture(string img, string title, string video, string year, string resolution)
    {
        if(!string.IsNullOrEmpty(img))
        {
            string _link = "http://www.vendor.example/catalogue/img/" + img;

            UnityWebRequest www = UnityWebRequestTexture.GetTexture(_link);
            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                Debug.Log(www.error);
                // Decrementing total on a failure keeps the count in Update reachable. Without it
                // the layout would never run.
                total--;
            }
            else
            {
                Texture2D myTexture = ((DownloadHandlerTexture)www.downloadHandler).texture;
                // The sprite covers the whole texture, with a centre pivot and 100 pixels per
                // unit.
                Sprite spt = Sprite.Create(myTexture, new Rect(0.0f, 0.0f, myTexture.width, myTexture.height), new Vector2(0.5f, 0.5f), 100.0f);

                // create the button
                CreateButton(spt, img, title, video);
            }
            www.Dispose();
        }
        else
        {
            total--;
        }
    }

    IEnumerator DelayInstantiate()
    {
        yield return new WaitForSeconds(0.5f);
    }

    //method to create material
    Material CreateMat(Texture texture)
    {
        Material newMat = new Material(Shader.Find("Unlit/Texture"));   //the shader you want to use goes here.
        newMat.mainTexture = texture;
        return newMat;
    }

    void LoadVideoUrl(string url)
    {
        // The full video URL is the catalogue video base plus the file name from column 5.
        _VCR.GetComponent<VCR>().OnOpenVideoUrl("http://www.vendor.example/catalogue/video/" + url);
    }

    void Update()
    {
        // This compares Content's child count minus one with total. For example, 12 buttons plus
        // one other child gives 13 - 1 = 12, which matches a total of 12. After total is set to 0,
        // the check is true again whenever Content has exactly one child.
        if (GameObject.Find("UICanvas/CatalogPanel/Scroll View/Viewport/Content/").transform.childCount-1 == total)
        {
            OrderArtwork(_artworkName);
            total = 0;
        }

        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            NextPrev("prev"); // take the prev video
        }

        if(Input.GetKeyDown(KeyCode.RightArrow))
        {
            NextPrev("next"); // take the next video
        }
    }

    void NextPrev(string s)
    {
        // Only moves _catIndex up or down by one, with no bounds check.
        _catIndex = (s == "prev") ? _catIndex - 1 : _catIndex + 1;
    }

    // order the artworks
    void OrderArtwork(List<string> catName)
    {
        // Sorts by image file name with the default string comparer, so "a01.jpg" comes before
        // "a02.jpg".
        catName.Sort();
        float _xposFrag = 60f;
        int nbElement = 0;

        foreach (string s in catName)
        {
            // Buttons are placed left to right at y 10, starting at x 60 and stepping 125.
            GameObject.Find("UICanvas/CatalogPanel/Scroll View/Viewport/Content/" + s).GetComponent<RectTransform>().anchoredPosition = new Vector2(_xposFrag, 10f);
            _xposFrag += 125f;

            Debug.Log("List : " + s);

            nbElement++;
        }

        // Content is widened by 125 for each button beyond three, so 5 buttons give 250. With
        // fewer than three buttons the value is negative.
        float _expandContentFrag = (nbElement - 3) * 125f;
        GameObject.Find("UICanvas/CatalogPanel/Scroll View/Viewport/Content").GetComponent<RectTransform>().offsetMax = new Vector2(_expandContentFrag, 0f);
        _msg.text = "";
        Debug.Log(" - Nb Element : " + nbElement + " - final value of px : " + _xposFrag);
    }

    // Controller Scrolling
    public void ScrollDown()
    {
        // Sets the scroll flag read by the FirstPersonController. ScrollUp clears it.
        _fpc._isSliderDown = true;
    }

    public void ScrollUp()
    {
        _fpc._isSliderDown = false;
    }
}
