// Placeholder until the WWW part lands; its helper deletes this file.
namespace UnityEngine
{
	public class WWW { public bool isDone { get { return true; } } }
}
