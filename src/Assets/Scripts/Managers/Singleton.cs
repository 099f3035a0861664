using UnityEngine;

// Base of the scene's managers: Instance is the scene's object of type T, or null when there is none.
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
				instance = FindObjectOfType<T>();

			return instance;
		}
	}

	public virtual void OnDestroy()
	{
		if (instance == this)
			instance = null;
	}
}
