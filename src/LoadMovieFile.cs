using UnityEngine;

/// <summary>
/// Empty component; it has no effect on the scene.
/// </summary>
public class LoadMovieFile : MonoBehaviour
{
    // Start is called before the first frame update
    private void Start()
    {
        
    }

    // Update is called once per frame
    private void Update()
    {
        
    }
}
