using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Another of the hub's games: its coin label and game 5's lock, which Service updates.
/// </summary>
public class GWBDZZscript : MonoBehaviour
{
    public Text CoinShowText;
    public GameObject Game5Lock;
}
