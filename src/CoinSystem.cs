/*
 * Turns a money amount into gold, silver and copper coin objects. They are spawned as children of
 * the scene instance registered in Start.
 */
using UnityEngine;

public class CoinSystem : MonoBehaviour
{
    static CoinSystem Main;

    public Coin Gold;
    public Coin Silver;
    public Coin Copper;

    static float CoinLayer = -56;

    void Start()
    {
        Main = this;
    }

    public static void CreateCoin(Vector3 pos, int val)
    {
        // Scaled by PlayerValue.GoldFind and rounded before splitting.
        val = Mathf.RoundToInt(val * PlayerValue.GoldFind);

        int goldCount, silverCount;

        // Splits into tens, fives and ones: 27 gives 2 gold, 1 silver and 2 copper.
        goldCount = (val - (val % 10)) / 10;
        val = val % 10;

        silverCount = (val - (val % 5)) / 5;
        val = val % 5;

        int copperCount;
        copperCount = val;

        for (int i = 0; i < goldCount; i++) Main.CreateCoin(Main.Gold, pos);
        for (int i = 0; i < silverCount; i++) Main.CreateCoin(Main.Silver, pos);
        for (int i = 0; i < copperCount; i++) Main.CreateCoin(Main.Copper, pos);
    }

    public static void Clear()
    {
        foreach (Coin coin in Main.GetComponentsInChildren<Coin>())
        {
            Destroy(coin.gameObject);
        }
    }

    void CreateCoin(Coin coin, Vector3 pos)
    {
        // Every coin goes to the fixed CoinLayer depth, whatever z was passed.
        pos.z = CoinLayer;
        var obj = Instantiate(coin.gameObject, pos, coin.transform.rotation);
        obj.SetActive(true);
        obj.GetComponent<Coin>().Cast();
        // Parenting here lets Clear find every spawned coin.
        obj.transform.parent = transform;
    }
}
