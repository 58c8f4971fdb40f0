using UnityEngine;

public class MaterialOrientation : MonoBehaviour
{
    /// <summary>
    /// The inspector slider keeps the offset between -1 and 1.
    /// </summary>
    [Range(-1, 1)]
    public float _orientation;
    private Renderer rend;
    private Vector2 _yOffset;

    // Start is called before the first frame update
    void Start()
    {
        rend = GetComponent<Renderer>();
        // Accessing material makes a per-renderer copy; the starting offset is kept so the
        // orientation adds to it.
        _yOffset = rend.material.GetTextureOffset("_MainTex");
    }

    // Update is called once per frame
    void Update()
    {
        // The x offset is forced to 0 each frame, discarding any horizontal offset.
        rend.material.SetTextureOffset("_MainTex", new Vector2(0, _orientation + _yOffset.y));
    }
}
