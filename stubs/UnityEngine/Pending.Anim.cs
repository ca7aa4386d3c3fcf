// Placeholder until the animation, audio and rendering part lands; its helper deletes this file.
namespace UnityEngine
{
	public class Animation : Behaviour { internal void Tick(float dt) { } }
	public class AudioSource : Behaviour { internal void Tick(float dt) { } }
	public class Renderer : Component { }
	public class Light : Component { }
}
