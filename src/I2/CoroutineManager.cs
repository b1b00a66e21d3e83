/*
 * Runs coroutines for code that isn't a MonoBehaviour. On first use, Start creates one hidden,
 * unsaved host object, kept across scene loads in play mode, and starts each coroutine on it.
 */
using UnityEngine;
using System.Collections;

namespace I2
{
	public class CoroutineManager : MonoBehaviour
	{
		static CoroutineManager mInstance;

		public static Coroutine Start(IEnumerator coroutine)
		{
			if (mInstance == null)
			{
				GameObject holder = new GameObject("_Coroutiner");
				holder.hideFlags |= HideFlags.HideAndDontSave;
				mInstance = holder.AddComponent<CoroutineManager>();
				if (Application.isPlaying)
					DontDestroyOnLoad(holder);
			}
			return mInstance.StartCoroutine(coroutine);
		}
	}
}
