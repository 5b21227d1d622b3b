/*
 * Keeps one object alive across scene loads; any later copy destroys itself in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class TCSGameBGM : MonoBehaviour
{
	public static TCSGameBGM instance;
	private void Awake()
	{
		// A set instance means an earlier copy already persists.
		if (instance)
		{
			DestroyImmediate(gameObject);
		}
		else
		{
			DontDestroyOnLoad(gameObject);
			instance = this;
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
