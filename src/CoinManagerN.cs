using UnityEngine;

namespace OnefallGames
{
    /// <summary>
    /// Another of the hub's games: its coins. A rewarded video adds to them through Service.
    /// </summary>
    public class CoinManagerN : MonoBehaviour
    {
        public static CoinManagerN Instance;
        public int Coins;

        void Awake()
        {
            Instance = this;
        }

        public void AddCoins(int amount)
        {
            Coins += amount;
        }
    }
}
