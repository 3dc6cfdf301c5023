using UnityEngine;

/// <summary>
/// Singleton mono behaviour.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	// singleton instance.
	private static T instance;

	// instace for reading and writing.
	public static T Instance {
		// get method.
		get {
			// A destroyed instance compares equal to null, so the lookup runs again. If no object
			// is found, the result is null.
			if (SingletonMonoBehaviour<T>.instance == null) {
				SingletonMonoBehaviour<T>.instance = (T)FindObjectOfType (typeof(T));

				if (SingletonMonoBehaviour<T>.instance == null) {
					Debug.LogError (typeof(T) + "is nothing");
				}
			}

			return SingletonMonoBehaviour<T>.instance;
		}
	}
}
