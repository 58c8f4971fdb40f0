using UnityEngine;

/// <summary>
/// Attempts to fade the plane's material alpha from 1 to 0.
/// </summary>
public class PlaneFadeInOut : MonoBehaviour
{
    Material _Plane;

    // Start is called before the first frame update
    void Start()
    {

        _Plane = GetComponent<Renderer>().material;

        // The whole loop runs inside Start in one frame, so only the last alpha near 0 is ever
        // drawn; no visible fade occurs.
        for (float i = 1.0f; i > 0.0f; i -= Time.deltaTime / 1000f)
        {
            _Plane.color = new Color(0.0f, 0.0f, 0.0f, i);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
