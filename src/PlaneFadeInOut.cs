using System.Collections;
using UnityEngine;

/// <summary>
/// Fades the plane's material alpha from 1 to 0 over one second.
/// </summary>
public class PlaneFadeInOut : MonoBehaviour
{
    Material _Plane;

    // Start is called before the first frame update
    IEnumerator Start()
    {

        _Plane = GetComponent<Renderer>().material;

        // Start runs as a coroutine: one step a frame, each the frame's time in seconds.
        for (float i = 1.0f; i > 0.0f; i -= Time.deltaTime)
        {
            _Plane.color = new Color(0.0f, 0.0f, 0.0f, i);
            yield return null;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
