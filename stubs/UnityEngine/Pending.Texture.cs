// Placeholder until the rendering part lands (its Texture and Texture2D replace these); delete this file then.
namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }
}
