/*
 * Adds collected money directly to MainData.Money; coins call this on pickup.
 */
using UnityEngine;

public class OnGetMoney
{
    public static void Main(int number)
    {
        MainData.Money += number;
    }
}
