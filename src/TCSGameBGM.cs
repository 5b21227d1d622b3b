using UnityEngine;
using UnityEngine.UI;

public class TCSGameBGM : MonoBehaviour
{
	public static TCSGameBGM instance;
	public TCSGameBGM()
	{
	}
	private void Awake()
	{
		// The first copy persists across scene loads; later copies are destroyed before they
		// start.
		if (instance)
		{
			DestroyImmediate(base.gameObject);
		}
		else
		{
			DontDestroyOnLoad(base.gameObject);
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
