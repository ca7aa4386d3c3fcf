// Scene registration, the three load scenes (a loader that keeps itself across the load of its
// game) and `delete_profile`.
using UnityEngine;

public static partial class Scenes
{
	public static void Register()
	{
		Scene("menu", Menu);
		Scene("load_runner", Loader<Load>);
		Scene("load_splatter", Loader<Load_splatter>);
		Scene("load_roofrunner", Loader<Load_roofrunner>);
		Scene("game_runner", () => Game("load_runner", false, false));
		Scene("game_splatter", () => Game("load_splatter", true, false));
		Scene("game_roofrunner", () => Game("load_roofrunner", false, true));
		Scene("delete_profile", () =>
		{
			Cam(0, 0, -10);
			Add<DeleteProfile>(Go("DeleteProfile"));
		});
	}

	static void Loader<T>() where T : MonoBehaviour
	{
		Cam(0, 0, -10);
		Text(Go("Loading"), "Loading...");
		Add<T>(Go(typeof(T).Name));
	}
}
