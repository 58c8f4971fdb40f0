using UnityEngine;
using UnityEngine.EventSystems;

 /// <summary>
 /// On each click, converts the pointer position into this RectTransform's local coordinates and
 /// stores it in _localCursor, which MapSystem polls every frame.
 /// </summary>
 public class MapCoord : EventTrigger
{
	public Vector2 _localCursor;
 
	public override void OnPointerClick( PointerEventData data )
	{
        //Get position of click relative to the GameObject.
		if(!RectTransformUtility.ScreenPointToLocalPointInRectangle(GetComponent<RectTransform>(), data.position,  data.pressEventCamera, out _localCursor))
        {
            // When the point cannot be projected onto the rectangle, the previous _localCursor is
            // kept.
            return;
        }

		Debug.Log("LocalCursor:" + _localCursor);
		Debug.Log("OnPointerClick called.");
	}
}
