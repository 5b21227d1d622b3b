using UnityEngine;

/// <summary>
/// Another of the hub's games: its ad manager, kept across scene loads. Service destroys it when leaving that game.
/// </summary>
public class AdMobManager : MonoBehaviour
{
    public static AdMobManager _AdMobInstance;

    private void Awake()
    {
        // The first copy persists across scene loads; later copies are destroyed.
        if (_AdMobInstance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            _AdMobInstance = this;
        }
    }
}
