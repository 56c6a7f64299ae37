// Stand-in for a community spline helper (not served by any registry), written from its one
// caller, CharacterMovement.LateUpdate: the position moves along a waypoint path toward the point
// at fraction t of the path's length.
using UnityEngine;

public enum EasingType
{
	None
}

public static class Spline
{
	/// <summary>
	/// While the goal (the point at fraction t of the path) lies within this frame's step and
	/// t &lt; 1, t grows by 1/smoothness; the position then moves toward the goal by the step.
	/// </summary>
	public static Vector3 MoveOnPath(Vector3[] path, Vector3 position, ref float t, float speed, float smoothness, EasingType ease, bool easeIn, bool easeOut)
	{
		float step = speed * Time.deltaTime;
		Vector3 goal = PointAt(path, t);
		while((goal - position).magnitude <= step && t < 1f)
		{
			t += 1f / smoothness;
			goal = PointAt(path, t);
		}
		Vector3 toGoal = goal - position;
		return toGoal.magnitude <= step ? goal : position + toGoal.normalized * step;
	}

	static Vector3 PointAt(Vector3[] path, float t)
	{
		float length = 0f;
		for(int i = 1; i < path.Length; i++)
		{
			length += (path[i] - path[i - 1]).magnitude;
		}
		float left = length * Mathf.Clamp01(t);
		for(int i = 1; i < path.Length; i++)
		{
			float segment = (path[i] - path[i - 1]).magnitude;
			if(left <= segment && segment > 0f)
			{
				return Vector3.Lerp(path[i - 1], path[i], left / segment);
			}
			left -= segment;
		}
		return path[path.Length - 1];
	}
}
