/*
 * Shows each direct child's box collider in two ways: in the editor as a translucent cube gizmo,
 * and at runtime as a quad mesh drawn with mat on the box's +x face. A mesh filter and mesh
 * renderer are added where missing.
 */
using UnityEngine;

public class Fx_ColliView2 : MonoBehaviour
{
	public Material 	mat;
	public Color		colorAny 		= new Color( 0.1f, 1f, 0f, 0.2f);
	
	public void OnDrawGizmos()
	{
		string 			tag 		= string.Empty;
		BoxCollider 	collider 	= null;
		
		foreach ( Transform n in transform)
		{
			tag = n.tag;
			collider = n.GetComponent<BoxCollider>();
			if (collider==null)
				continue;
			
			Gizmos.color = colorAny;
			Gizmos.matrix = n.localToWorldMatrix;
			Gizmos.DrawCube ( collider.center, collider.size);
		}
	}
	
	public void Start()
	{
		foreach ( Transform n in transform)
		{
			// Children without a box collider get no mesh.
			if (n.GetComponent<BoxCollider>()==null)
				continue;

			MeshFilter meshFilter = n.gameObject.GetComponent<MeshFilter>();
			if ( meshFilter == null ) 
			{
			    meshFilter = n.gameObject.AddComponent(typeof(MeshFilter)) as MeshFilter;
			}
			
			
			MeshRenderer meshRenderer = n.gameObject.GetComponent<MeshRenderer>();
			if ( meshRenderer == null ) 
			{
			    meshRenderer = n.gameObject.AddComponent(typeof(MeshRenderer)) as MeshRenderer;
			}
			meshRenderer.material = mat;
			
			Mesh m = new Mesh();
			m.Clear();
			BoxCollider collider = n.GetComponent<BoxCollider>();
			Vector3 c = collider.center;
			Vector3 size = collider.size;

 			// These are the four corners of the box's +x face in local space. For example, center
 			// 0 and size (2,4,6) give x = 1, y at ±2 and z at ±3, ordered top then bottom with z
 			// negative before positive.
 			m.vertices = new Vector3[] 
			{  	new Vector3(0.5f*size.x+c.x,0.5f*size.y+c.y,-0.5f*size.z+c.z),
 				new Vector3(0.5f*size.x+c.x,0.5f*size.y+c.y,0.5f*size.z+c.z),
 				new Vector3(0.5f*size.x+c.x,-0.5f*size.y+c.y,-0.5f*size.z+c.z),
				new Vector3(0.5f*size.x+c.x,-0.5f*size.y+c.y,0.5f*size.z+c.z)};

			
			
    			// Two triangles sharing the edge from vertex 1 to vertex 2 cover the face. The UVs
    			// put vertex 0 at (1,1) and vertex 3 at (0,0).
    			m.triangles = new int[] {0, 1, 2,2,1,3};
    			m.uv = new Vector2[]{new Vector2 (1, 1),new Vector2 (1, 0), new Vector2 (0, 1),new Vector2 (0, 0)
			}; 
			
			// Bounds are needed for culling and normals for lighting, since the vertices were set
			// by hand.
			m.RecalculateBounds();
			m.RecalculateNormals();
			m.Optimize();									
						
			meshFilter.mesh = m;
		}
	}
}
