// Stand-in for the GoKit tween plug-in: a path of straight segments through its points. Not GoKit's code.
using System.Collections.Generic;
using UnityEngine;

public class GoSpline
{
	private List<Vector3> points;
	private float length;

	public GoSpline(List<Vector3> nodes)
	{
		points = new List<Vector3>(nodes);
		for (int i = 1; i < points.Count; i++)
			length += Vector3.Distance(points[i - 1], points[i]);
	}

	public GoSpline(Vector3[] nodes) : this(new List<Vector3>(nodes))
	{
	}

	/// <summary>The point at fraction t (0..1) of the path's length.</summary>
	public Vector3 getPointOnPath(float t)
	{
		float d = t * length;
		for (int i = 1; i < points.Count; i++)
		{
			float segment = Vector3.Distance(points[i - 1], points[i]);
			if (d <= segment) return Vector3.Lerp(points[i - 1], points[i], segment > 0 ? d / segment : 1);
			d -= segment;
		}
		return points[points.Count - 1];
	}

	public void drawGizmos(float resolution)
	{
		Vector3 from = getPointOnPath(0);
		for (int i = 1; i <= resolution; i++)
		{
			Vector3 to = getPointOnPath(i / resolution);
			Gizmos.DrawLine(from, to);
			from = to;
		}
	}
}
