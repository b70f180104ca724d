/*
 * Holds hero stats as statics, filled from MainData.Hero by LoadValue. Until it runs, GoldFind is
 * 1 and the others are 0.
 */
using UnityEngine;

public class PlayerValue : MonoBehaviour {
    public static float GoldFind = 1;
    public static float MPr;
    public static float HPr;
    public static float CDr;

    public static void LoadValue() {
        GoldFind = MainData.Hero.GetGoldFind();
        MPr = MainData.Hero.GetMpr();
        HPr = MainData.Hero.GetHpr();
        CDr = MainData.Hero.GetCDr();
    }

}
