// Stand-in for the Unity engine (the host, not rebuilt): editor gizmos, recorded as lines for the host to print.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Gizmos
	{
		/// <summary>One line per draw, in world space (after Gizmos.matrix); the host clears and prints it.</summary>
		public static List<string> Drawn = new List<string>();

		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;

		static string Vec(Vector3 v)
		{
			return "(" + GUI.Num(v.x) + ", " + GUI.Num(v.y) + ", " + GUI.Num(v.z) + ")";
		}

		static Vector3 At(Vector3 p)
		{
			return matrix.MultiplyPoint3x4(p);
		}

		// The matrix's scale: the lengths of its axes.
		static Vector3 Scale()
		{
			return new Vector3(matrix.MultiplyVector(Vector3.right).magnitude, matrix.MultiplyVector(Vector3.up).magnitude,
				matrix.MultiplyVector(Vector3.forward).magnitude);
		}

		static float Radius(float r)
		{
			Vector3 s = Scale();
			return r * Math.Max(s.x, Math.Max(s.y, s.z));
		}

		public static void DrawCube(Vector3 center, Vector3 size)
		{
			Drawn.Add("cube " + Vec(At(center)) + " size " + Vec(Vector3.Scale(size, Scale())) + " color " + GUI.Col(color));
		}

		public static void DrawSphere(Vector3 center, float radius)
		{
			Drawn.Add("sphere " + Vec(At(center)) + " radius " + GUI.Num(Radius(radius)) + " color " + GUI.Col(color));
		}

		public static void DrawWireSphere(Vector3 center, float radius)
		{
			Drawn.Add("wiresphere " + Vec(At(center)) + " radius " + GUI.Num(Radius(radius)) + " color " + GUI.Col(color));
		}

		public static void DrawLine(Vector3 from, Vector3 to)
		{
			Drawn.Add("line " + Vec(At(from)) + " " + Vec(At(to)) + " color " + GUI.Col(color));
		}

		public static void DrawIcon(Vector3 center, string name)
		{
			Drawn.Add("icon " + name + " " + Vec(At(center)));
		}

		/// <summary>allowScaling only changes how the editor sizes the icon on screen.</summary>
		public static void DrawIcon(Vector3 center, string name, bool allowScaling)
		{
			DrawIcon(center, name);
		}
	}
}
