// Stand-in for the iTween animation plug-in: MoveTo moves an object to a point over that much game time.
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 from, to;
	float time, elapsed;

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.from = target.transform.position;
		tween.to = position;
		tween.time = time;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float part = System.Math.Min(elapsed / time, 1);
		transform.position = from + (to - from) * part;
		if (part >= 1)
			Destroy(this);
	}
}
