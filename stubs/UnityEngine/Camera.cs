// Stand-in for the Unity engine (the host, not rebuilt): a perspective camera looking along its +z,
// with pixel coordinates from the bottom-left of the screen.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// Vertical field of view in degrees.
		public float fieldOfView = 60;

		public float aspect { get { return Screen.width / (float)Screen.height; } }

		/// The first enabled camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (Camera c in PlayerLoop.Live<Camera>())
					if (c.enabled && c.gameObject.tag == "MainCamera")
						return c;
				return null;
			}
		}

		float Tan { get { return (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

		/// A ray from the camera through the pixel.
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 d = new Vector3((2 * position.x / Screen.width - 1) * Tan * aspect, (2 * position.y / Screen.height - 1) * Tan, 1);
			return new Ray(transform.position, transform.rotation * d);
		}

		/// Pixel x and y of a world point, and z its depth in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((p.x / (p.z * Tan * aspect) + 1) * 0.5f * Screen.width, (p.y / (p.z * Tan) + 1) * 0.5f * Screen.height, p.z);
		}
	}
}
