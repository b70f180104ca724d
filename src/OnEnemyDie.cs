/*
 * On each enemy kill, rolls a 20% rune drop and a 50% food drop. It always drops 0 to 10 coins'
 * worth.
 */
using UnityEngine;

public class OnEnemyDie
{
    static float DropFoodTime = 0;
	/// <summary>
    /// 擊殺敵人事件(生成金幣)
    /// </summary>
    public static void Main(HitInfo hit)
    {
        if (Enemys.Count <= 0) OnAllEnemyDie.Main();

        if (Random.Range(0f, 1f) <= 0.2f) RuneSystem.CreateRune(hit.Target.transform.position);
        // The static DropFoodTime also caps food at one drop per second across all kills.
        if (Random.Range(0f, 1f) <= 0.5f && Time.time - DropFoodTime > 1)
        {
            DropFoodTime = Time.time;
            FoodSystem.CreateFood(hit.Target.transform.position);
        }

        CoinSystem.CreateCoin(hit.Target.transform.position, Random.Range(0, 11));
    }
}
