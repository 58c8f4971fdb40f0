/*
 * Teleports the first-person object to the spot clicked on a map by polling MapCoord's
 * _localCursor each frame. When the cursor changes, _fps moves to the map x and y scaled by 0.17,
 * mapped onto world x and z, with a height chosen by _floorConfig. On frames with no change, the
 * _pos marker follows the player with the camera's rotation, and the view cone is scaled by the
 * field of view.
 */
using UnityEngine;

public class MapSystem : MonoBehaviour
{
	public FloorType _floorConfig;
	public GameObject _fps, _camObj, _camCone, _pos;
    public MapCoord _coord;
    public float _floorAngleMin, _floorAngleMax;
    Camera _cam;
    Vector2 _lastCoord, _nowCoord;

    void Start()
    {
        _cam = _camObj.GetComponent<Camera>();
        _lastCoord = _coord._localCursor;
        _nowCoord = _coord._localCursor;
    }

    void Update()
    {
        _nowCoord = _coord._localCursor;
        if(_nowCoord != _lastCoord)
        {
            // On the frame of a jump, _pos takes the player's position from before the move.
            float y = SetFloorConfig(_floorConfig);
            _pos.transform.position = _fps.transform.position;
            _pos.transform.rotation = _camObj.transform.rotation;
            // For example, a cursor at (100, -50) places the player at (17, y, -8.5).
            _fps.transform.position = new Vector3(_nowCoord.x * 0.17f, y, _nowCoord.y * 0.17f);
        }
        else{
            _pos.transform.position = _fps.transform.position;
            _pos.transform.rotation = _camObj.transform.rotation;
            _camCone.transform.localScale = new Vector3(_cam.fieldOfView * 10, _cam.fieldOfView * 10, 250);
        }

        _lastCoord = _coord._localCursor;
    }

    //Remap float value
    private float Remap(float v, float min, float max)
    {
        var h = _fps.GetComponent<CharacterController>().height;
        // Linearly maps v from [min, max] onto [_floorAngleMin, _floorAngleMax], then adds the
        // controller height. For example, with min 0, max 100, angles 0 to 2 and height 2, v = 25
        // gives 0.5 + 2 = 2.5.
        var r = _floorAngleMin + (v - min)*(_floorAngleMax - _floorAngleMin)/(max-min) + h;
        return r;
    }

    // Select floor type
    private float SetFloorConfig(FloorType ft)
    {
        var x = _coord._localCursor.x;
        var y = _coord._localCursor.y;
        float r = 0;
        switch (ft)
        {
            case FloorType.Flat:
                // A flat floor keeps the player's current height.
                r = _fps.transform.position.y;
            break;

            case FloorType.Linear:
                // v = 50 - y, so y = 50 maps to the low end of the range and y = -50 to the high
                // end.
                var v = (y - 50) * -1;
                r = Remap(v, 0f, 100f);
            break;

            case FloorType.Circular:
                // The height comes from the smaller of |x| and |y|, remapped from -50..50, so a
                // distance of 0 lands midway between the two angles. For example, a cursor at (10,
                // -30) uses 10, which maps to 60% of the way from _floorAngleMin to
                // _floorAngleMax.
                var a = (x < 0) ? x * -1 : x;
                var b = (y < 0) ? y * -1 : y;

                if(a != b)
                {
                    r = (a < b) ? Remap(a, -50f, 50f) : Remap(b, -50f, 50f);
                }
                else
                {
                    r = Remap(a, -50f, 50f);
                }
            break;

            default:
                // Any other floor type puts the player at height 0.
                r = 0f;
            break;
        }

        return r;
    }
}
