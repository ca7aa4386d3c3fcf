/*
 * Scene-view aid that draws each direct child's box collider as a translucent cube, coloured by
 * the child's tag.
 */
using UnityEngine;

public class Fx_ColliView : MonoBehaviour
{
	public Color		colorAny 		= new Color( 0.1f, 1f, 0f, 0.2f);
	public Color		colorGround 	= new Color( 0f, 0f, 1f, 0.2f);
	public Color		colorFall 		= new Color( 1f, 1f, 0f, 0.2f);
	public Color		colorFell 		= new Color( 1f, 0f,  0f, 0.2f);
	
	public void OnDrawGizmos()
	{
		string 			tag 		= string.Empty;
		BoxCollider 	collider 	= null;
		
		// Only immediate children are visited; deeper descendants are not drawn.
		foreach ( Transform n in transform)
		{
			tag = n.tag;
			collider = n.GetComponent<BoxCollider>();
			if (collider==null)
				continue;
			
			if (tag == Tags.COLLI_GROUND)
				Gizmos.color = colorGround;
			else if (tag == Tags.FALL_GUY)
				Gizmos.color = colorFall;
			else
				Gizmos.color = colorAny;
			
			// Using the child's matrix lets center and size be drawn in its local space, with its
			// rotation and scale applied.
			Gizmos.matrix = n.localToWorldMatrix;
			Gizmos.DrawCube ( collider.center, collider.size);
		}
		
	}
}
