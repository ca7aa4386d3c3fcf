/*
 * Animates a mesh surface by setting each interior vertex height from time-scrolled Perlin noise,
 * while vertices on the grid's outer edge keep their original positions.
 */
using UnityEngine;

[RequireComponent (typeof(MeshFilter))]
[AddComponentMenu("Scripts/FX/FX_Wave")]
public class FX_Wave : MonoBehaviour
{
	Vector3[] mBaseVercs;    
	MeshFilter mMeshFilter;
	Mesh mMesh;

	public float scale = 2f;
	public float speed = 0.7f;
	public Vector2 wavesScale = new Vector2(0.25f, 1.5f);
	public Vector2 border=Vector2.zero;

	// Use this for initialization
	void Start () {
		mMeshFilter = GetComponent<MeshFilter>();
		mMesh = mMeshFilter.mesh;
		mBaseVercs = mMesh.vertices;
	}
	
	// Update is called once per frame
	void Update () {
		float time = (Time.time * speed)+0.1365143f;
		float time2 = (Time.time * speed)+1.21688f;

		Vector3 v;
		int mesCount=mBaseVercs.Length;
		for (int i = 0; i < mesCount; i++)
		{
			v = mBaseVercs[i];
			// border.x is read as vertices per row and border.y as the row count; for example,
			// border (10,10) and i=23 give row 2, column 3, an interior vertex.
			int row=(int)(i/border.x);
			int column=(int)(i-(int)(row*border.x));
			if(row==0 || row==border.y-1 || column==0 || column==border.x-1)
				continue;
			// Only x and z feed the noise, so rewriting the cached array each frame never builds
			// up height.
			v.y = Mathf.PerlinNoise(time + v.x * wavesScale.x, time2 + v.z * wavesScale.y) * scale;
			mBaseVercs[i] = v;
		}
		mMesh.vertices = mBaseVercs;
		mMesh.RecalculateNormals(); 
		mMesh.RecalculateBounds();  
	}
}
