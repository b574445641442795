// Stand-in for the outside math library Dest.Math (not the library itself): only what the game's
// scripts call.
using System.Collections.Generic;
using UnityEngine;

namespace Dest.Math
{
	public enum SplineTypes
	{
		Open
	}

	// A uniform Catmull-Rom spline through the points; at the open ends the missing neighbour is the
	// end point mirrored about its inner neighbour. Each segment takes an equal share of 0..1.
	public class CatmullRomSpline3 : MonoBehaviour
	{
		private List<Vector3> points;

		public static CatmullRomSpline3 Create(IList<Vector3> points, SplineTypes type)
		{
			CatmullRomSpline3 spline = new GameObject("CatmullRomSpline3").AddComponent<CatmullRomSpline3>();
			spline.points = new List<Vector3>(points);
			return spline;
		}

		public Vector3 EvalPosition(float t)
		{
			int segments = points.Count - 1;
			if (segments < 1)
			{
				return points[0];
			}
			float s = Mathf.Clamp01(t) * segments;
			int i = Mathf.Min((int)s, segments - 1);
			return Segment(i, s - i);
		}

		public float CalcTotalLength()
		{
			const int steps = 32;
			float length = 0;
			for (int i = 0; i < points.Count - 1; i++)
			{
				Vector3 previous = points[i];
				for (int k = 1; k <= steps; k++)
				{
					Vector3 next = Segment(i, k / (float)steps);
					length += Vector3.Distance(previous, next);
					previous = next;
				}
			}
			return length;
		}

		private Vector3 Segment(int i, float u)
		{
			Vector3 p1 = points[i];
			Vector3 p2 = points[i + 1];
			Vector3 p0 = i > 0 ? points[i - 1] : 2 * p1 - p2;
			Vector3 p3 = i + 2 < points.Count ? points[i + 2] : 2 * p2 - p1;
			float u2 = u * u;
			float u3 = u2 * u;
			return 0.5f * (2 * p1 + (p2 - p0) * u + (2 * p0 - 5 * p1 + 4 * p2 - p3) * u2 + (3 * p1 - p0 - 3 * p2 + p3) * u3);
		}
	}

	public static class Mathfex
	{
		// Eases from value0 to value1 along a half sine wave: slow at both ends.
		public static float SinInterp(float value0, float value1, float factor)
		{
			return value0 + (value1 - value0) * (1 - Mathf.Cos(factor * Mathf.PI)) * 0.5f;
		}
	}
}
