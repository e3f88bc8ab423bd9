using UnityEngine;

/// <summary>
/// A swipe: while the mouse button or a finger is down and moving, isMove is set and deltaMove is
/// this frame's movement.
/// </summary>
public class GestureRecognition : MonoBehaviour
{
	public bool isMove;
	public Vector2 deltaMove;

	private bool pressed;
	private Vector3 lastPosition;

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			pressed = true;
			lastPosition = Input.mousePosition;
		}
		else if (Input.GetMouseButtonUp(0))
		{
			pressed = false;
		}
		Vector3 position = pressed ? Input.mousePosition : lastPosition;
		deltaMove = new Vector2(position.x - lastPosition.x, position.y - lastPosition.y);
		isMove = pressed && (deltaMove.x != 0 || deltaMove.y != 0);
		lastPosition = position;
	}
}
