using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Another of the hub's games: the lock label of its current skin, which Service hides on unlock.
/// </summary>
public class GWBGlobal : MonoBehaviour
{
    public Text LockText;
}
