/*
 * Moves the vertical texture offset of each material in _screen to _offsetY and sets its vertical
 * scale to the distance from 1. Update applies this only on frames where _offsetY differs from the
 * last value applied.
 */
using UnityEngine;

public class GLCamera : MonoBehaviour
{
    public Material[] _screen;
    public float _offsetY;
    private float _offsetYLastValue;

    private void Start()
    {
    }

    private void Update()
    {
        if (_offsetY != _offsetYLastValue) Horizon(_offsetY);
    }

    private void Horizon(float offsetY){
        // For example, 0.2 gives a scale of 0.8, while 1.3 gives -0.3, which the next line turns
        // into 0.3. The x offset and x scale are kept.
        float scaleY = 1f - offsetY;
        scaleY=(scaleY<0)? -scaleY : scaleY;

        foreach (Material m in _screen){
            var x = m.GetTextureOffset("_MainTex").x;
            var scaleXvalue = m.GetTextureScale("_MainTex").x;
            m.SetTextureOffset("_MainTex", new Vector2(x, offsetY));
            m.SetTextureScale("_MainTex", new Vector2(scaleXvalue, scaleY));
        }

        _offsetYLastValue = offsetY;
    }
}
