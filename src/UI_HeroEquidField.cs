using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One cell of the hero and shop item grids. Its button passes the cell itself to
/// ViewerHero.SelectEquip or ViewerShop.SelectItem.
/// </summary>
public class UI_HeroEquidField : MonoBehaviour
{
    public Image Icon;
    public Data_Equip Equip;
}
