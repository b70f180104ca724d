/*
 * Drops an equipment pickup for the current boss level, if ItemUnlock returns one, at depth -25.
 */
using UnityEngine;

public class OnDropEquip
{
    public static void Main(Vector3 pos)
    {
        pos.z = -25;
        Data_Equip data = ItemUnlock.GetEquip(Game.BossLevel);

        if (data != null)
        {
            GameObject obj = Resources.Load<GameObject>("Prefabs/TouchableObject/EquipObject");

            GameObject EqObj = SupporObjectSystem.AddObject(obj, pos, true);
            EqObj.GetComponent<GetEquip>().SetEquip(data);
            // Shifts the pickup one unit along negative z, to -26.
            EqObj.transform.position += Vector3.back;
        }
    }
}
