using UnityEngine;

namespace KGFMiniGame
{
    /// <summary>
    /// Another of the hub's games: its revives, which a rewarded video adds to through Service.
    /// </summary>
    public class KGlobal : MonoBehaviour
    {
        public static int revivenum;
    }
}
