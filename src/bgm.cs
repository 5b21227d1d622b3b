using UnityEngine;

/// <summary>
/// Another of the hub's games: its music, kept across scene loads. Service destroys it when leaving that game.
/// </summary>
public class bgm : MonoBehaviour
{
    public static bgm _bgmInstance;

    private void Awake()
    {
        // The first copy persists across scene loads; later copies are destroyed.
        if (_bgmInstance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            _bgmInstance = this;
        }
    }
}
