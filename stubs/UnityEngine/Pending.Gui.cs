// Placeholder until the GUI part lands; its helper deletes this file.
namespace UnityEngine
{
	public static class GUI { internal static void BeginFrame() { } internal static void BeginOnGUI() { } internal static void EndFrame() { } }
	public static class GUILayout { internal static void EndHostFrame() { } }
}
