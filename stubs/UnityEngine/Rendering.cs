// Stand-in for the Unity engine (the host, not rebuilt): renderers, materials, textures, meshes,
// text meshes, lights and Perlin noise. Nothing is drawn; the data is kept for the scripts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Texture2D : Texture
	{
		/// <summary>Host: a blank placeholder image; the host sets its name.</summary>
		public Texture2D(int width, int height) { }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		internal Renderer owner;

		/// <summary>Host: an empty material; the host sets its name and mainTexture.</summary>
		public Material() { }

		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
			offsets = new Dictionary<string, Vector2>(source.offsets);
		}

		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			offsets[propertyName] = offset;
		}

		public Vector2 GetTextureOffset(string propertyName)
		{
			Vector2 o;
			return offsets.TryGetValue(propertyName, out o) ? o : Vector2.zero;
		}
	}

	/// <summary>Reading material or materials gives this renderer its own copies of the materials
	/// it was given, as in Unity; setting them shares the given ones again. A clone (its array is
	/// copied by Instantiate) makes its own copies when read.</summary>
	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] mats = new Material[0];

		public Material material
		{
			get { return mats.Length > 0 ? Own(0) : null; }
			set
			{
				if (mats.Length == 0)
					mats = new Material[1];
				mats[0] = value;
			}
		}

		/// <summary>The first material as given, not copied.</summary>
		public Material sharedMaterial
		{
			get { return mats.Length > 0 ? mats[0] : null; }
		}

		public Material[] materials
		{
			get
			{
				for (int i = 0; i < mats.Length; i++)
					Own(i);
				return (Material[])mats.Clone();
			}
			set { mats = (Material[])value.Clone(); }
		}

		Material Own(int i)
		{
			if (mats[i] != null && mats[i].owner != this) {
				mats[i] = new Material(mats[i]) { name = mats[i].name + " (Instance)", owner = this };
			}
			return mats[i];
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer { }

	public class MeshFilter : Component
	{
		/// <summary>The mesh as given, maybe shared with other filters.</summary>
		public Mesh sharedMesh;

		/// <summary>Reading gives this filter its own copy of the shared mesh (a new mesh if none).</summary>
		public Mesh mesh
		{
			get
			{
				if (sharedMesh == null)
					sharedMesh = new Mesh();
				else if (sharedMesh.owner != this)
					sharedMesh = sharedMesh.Copy();
				sharedMesh.owner = this;
				return sharedMesh;
			}
			set { sharedMesh = value; }
		}
	}

	public class Mesh : Object
	{
		Vector3[] verts = new Vector3[0];
		Vector3[] norms = new Vector3[0];
		Vector2[] uvs = new Vector2[0];
		int[] tris = new int[0];
		internal MeshFilter owner;

		public Bounds bounds { get; private set; }

		/// <summary>Copies in and out, as in Unity.</summary>
		public Vector3[] vertices
		{
			get { return (Vector3[])verts.Clone(); }
			set { verts = (Vector3[])value.Clone(); }
		}

		public Vector3[] normals
		{
			get { return (Vector3[])norms.Clone(); }
			set { norms = (Vector3[])value.Clone(); }
		}

		public Vector2[] uv
		{
			get { return (Vector2[])uvs.Clone(); }
			set { uvs = (Vector2[])value.Clone(); }
		}

		/// <summary>Setting the triangles recalculates the bounds.</summary>
		public int[] triangles
		{
			get { return (int[])tris.Clone(); }
			set { tris = (int[])value.Clone(); RecalculateBounds(); }
		}

		internal Mesh Copy()
		{
			return new Mesh { name = name + " Instance", verts = verts, norms = norms, uvs = uvs, tris = tris, bounds = bounds };
		}

		public void Clear()
		{
			verts = new Vector3[0];
			norms = new Vector3[0];
			uvs = new Vector2[0];
			tris = new int[0];
			bounds = new Bounds();
		}

		public void RecalculateBounds()
		{
			if (verts.Length == 0) {
				bounds = new Bounds();
				return;
			}
			Vector3 min = verts[0], max = verts[0];
			foreach (Vector3 v in verts) {
				min = new Vector3(MathF.Min(min.x, v.x), MathF.Min(min.y, v.y), MathF.Min(min.z, v.z));
				max = new Vector3(MathF.Max(max.x, v.x), MathF.Max(max.y, v.y), MathF.Max(max.z, v.z));
			}
			bounds = new Bounds((min + max) * 0.5f, max - min);
		}

		/// <summary>Each vertex gets the average of the unit normals of the triangles that use it
		/// (clockwise front faces, as in Unity).</summary>
		public void RecalculateNormals()
		{
			norms = new Vector3[verts.Length];
			for (int t = 0; t + 2 < tris.Length; t += 3) {
				Vector3 a = verts[tris[t]], b = verts[tris[t + 1]], c = verts[tris[t + 2]];
				Vector3 n = Vector3.Cross(b - a, c - a).normalized;
				for (int k = 0; k < 3; k++)
					norms[tris[t + k]] += n;
			}
			for (int i = 0; i < norms.Length; i++)
				norms[i] = norms[i].normalized;
		}

		/// <summary>Nothing to reorder here.</summary>
		public void Optimize() { }
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public static partial class Mathf
	{
		static readonly int[] noisePerm = NoisePermutation();

		/// <summary>2D gradient (Perlin) noise in 0..1, smooth, repeating every 256 units.</summary>
		public static float PerlinNoise(float x, float y)
		{
			int xi = (int)MathF.Floor(x), yi = (int)MathF.Floor(y);
			float fx = x - xi, fy = y - yi;
			float u = NoiseFade(fx), v = NoiseFade(fy);
			float n00 = NoiseGrad(xi, yi, fx, fy), n10 = NoiseGrad(xi + 1, yi, fx - 1, fy);
			float n01 = NoiseGrad(xi, yi + 1, fx, fy - 1), n11 = NoiseGrad(xi + 1, yi + 1, fx - 1, fy - 1);
			float a = n00 + (n10 - n00) * u, b = n01 + (n11 - n01) * u;
			// unit gradients keep the noise within +-sqrt(1/2)
			return Clamp01(0.5f + (a + (b - a) * v) * 0.70710678f);
		}

		static float NoiseFade(float t)
		{
			return t * t * t * (t * (t * 6 - 15) + 10);
		}

		/// <summary>Dot of the lattice point's unit gradient (one of 16 directions) with the offset.</summary>
		static float NoiseGrad(int ix, int iy, float dx, float dy)
		{
			float angle = noisePerm[(noisePerm[ix & 255] + iy) & 255] % 16 * (MathF.PI / 8);
			return MathF.Cos(angle) * dx + MathF.Sin(angle) * dy;
		}

		/// <summary>A fixed shuffle of 0..255 (a seeded Fisher-Yates).</summary>
		static int[] NoisePermutation()
		{
			int[] p = new int[256];
			for (int i = 0; i < 256; i++)
				p[i] = i;
			uint s = 12345;
			for (int i = 255; i > 0; i--) {
				s = s * 1664525 + 1013904223;
				int j = (int)((s >> 8) % (uint)(i + 1));
				(p[i], p[j]) = (p[j], p[i]);
			}
			return p;
		}
	}
}
