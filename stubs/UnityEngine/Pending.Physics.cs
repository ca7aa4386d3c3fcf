// Placeholder until the physics part lands; its helper deletes this file.
namespace UnityEngine
{
	public class Rigidbody : Component { }
	public class Collider : Component { }
	public static class Physics { internal static void Step(float dt) { } }
}
