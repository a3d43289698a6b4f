// Stand-in for the mobile touch pad script: IsFingerDown is true while the pointer is held on its area.
using UnityEngine;

public class Joystick : MonoBehaviour
{
	public Rect area;

	public bool IsFingerDown()
	{
		return Input.GetMouseButton(0) && area.Contains(Input.mousePosition);
	}
}
