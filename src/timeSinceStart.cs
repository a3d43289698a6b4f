using UnityEngine;

/// <summary>
/// Game time since the game started.
/// </summary>
public class timeSinceStart {
	public static float SinceTime { get { return Time.time; } }
}
