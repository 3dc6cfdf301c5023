/*
 * Builds the load scene: on the first load it creates the manager objects the other scenes use,
 * then always adds a fresh LoadMain root.
 */
using UnityEngine;

/// <summary>
/// LoadScene: LoadMain, and on the first load the objects kept across scenes.
/// </summary>
public static class LoadScene
{
	public static void Build()
	{
		// NcmbConn marks the group: once it exists, none of these objects is made again.
		if (GameObject.Find("NcmbConn") == null)
		{
			// Inside this class the name Build means the Build method, so the helper class is
			// reached through global::.
			global::Build.Make("NcmbConn", null).AddComponent<NcmbDataStore>();
			GameObject store = global::Build.Make("StoreManager", null);
			store.AddComponent<StoreManager>();
			Object.DontDestroyOnLoad(store);
			global::Build.Make("SoundManager", null).AddComponent<SoundManager>();
			global::Build.Make("UnityAdsObject", null).AddComponent<UnityAdsObject>();
			GameObject bpof = global::Build.Make("BpofObject", null);
			bpof.AddComponent<BpofObject>();
			bpof.AddComponent<BackKeyAction>();
			global::Build.Make("TouchManager", null).AddComponent<TouchManager>();
		}
		global::Build.Make("LoadMain", null).AddComponent<LoadMain>();
	}
}
