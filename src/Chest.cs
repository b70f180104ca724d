/*
 * A tappable chest that may cost money and, when opened, scatters coins, food, runes and rare
 * runes. A boss chest adds an extra reward roll. Start writes the price into child objects or
 * hides them. OnInputDown charges Price while items remain, switches to the open sprite and calls
 * OnOpen. OnOpen drops contents only once, because it clears HasItem.
 */
using UnityEngine;

public class Chest : TouchableObject
{
    public Sprite Img_Close;
    public Sprite Img_Open;

    public int Price;

    public int CoinMin, CoinMax;
    public int FoodCount;
    public int RuneCount;
    public int RareRuneCount;

    public bool isBossChest = false;

    public GetEquip EquipObject;

    bool isOpen;
    bool HasItem = true;

    void Start()
    {//當價錢大於0時才成立購買邏輯
        if (Price > 0)
        {
            SetPrice(Price);
        }
        else
        {
            SetPriceActive(false);
        }
    }

    public override void OnInputDown()
    {
        if (HasItem)
        {     //不夠錢就返回
            // If CostMoney returns false, the tap is ignored and the price stays visible.
            if (!MainData.CostMoney(Price))
            {
                return;
            }
        }

        // Once emptied, later taps skip the charge and only re-hide children and reset the sprite.
        // OnOpen then drops nothing.
        SetPriceActive(false);

        isOpen = true;
        if (isOpen)
        {
            GetComponent<SpriteRenderer>().sprite = Img_Open;
            OnOpen();
        }
    }

    void OnOpen()
    {
        if (HasItem)
        {
            Sound.Play("Chest");

            HasItem = false;

            // Integer Random.Range excludes the max, so CoinMin 5 and CoinMax 10 give 5 to 9.
            int Count = Random.Range(CoinMin, CoinMax);
            if (Count > 0)  CoinSystem.CreateCoin(transform.position, Count);
            if (FoodCount > 0)
            {
                for (int i = 0; i < FoodCount; i++)
                {
                    FoodSystem.CreateFood(transform.position);
                }
            }
            if (RuneCount > 0)
            {
                for (int i = 0; i < RuneCount; i++)
                {
                    RuneSystem.CreateRune(transform.position);
                }
            }
            if (RareRuneCount > 0)
            {
                for (int i = 0; i < RareRuneCount; i++)
                {
                    RuneSystem.CreateRareRune(transform.position);
                }
            }
            

            //給予戰利品
            if (isBossChest) GetBossChest();
        }
    }

    void GetBossChest()
    {
        // 90% chance of 150–249 coin value plus an equipment drop; otherwise 450–849 with no
        // equipment.
        if (Random.Range(0f, 1f) < 0.9f)
        {
            CoinSystem.CreateCoin(transform.position, Random.Range(150, 250));
            OnDropEquip.Main(transform.position);
        }
        else
        {
            CoinSystem.CreateCoin(transform.position, Random.Range(450, 850));
        }

        // Both branches show the boss exit button.
        BossWinMenu.DisplayExitBtn();
    }

    void SetPriceActive(bool active)
    {
        // Toggles every descendant, inactive ones included, while the chest object itself stays
        // active.
        foreach(Transform trs in GetComponentsInChildren<Transform>(true))
        {
            if(trs != transform) trs.gameObject.SetActive(active);
        }
    }

    void SetPrice(int price)
    {
        // Writes into the first TextMesh found among the children.
        GetComponentInChildren<TextMesh>().text = price + string.Empty;
    }
}
