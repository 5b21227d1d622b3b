using UnityEngine;

/// <summary>
/// Another of the hub's games: its music, kept across scene loads. Service destroys it when leaving that game.
/// </summary>
public class BGMusic : MonoBehaviour
{
    public static BGMusic instance;

    private void Awake()
    {
        // The first copy persists across scene loads; later copies are destroyed.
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
}
