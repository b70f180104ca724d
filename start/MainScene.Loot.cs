// The scene code of loot and stage props: the runes' other buffs and the rare rune, the
// dropped equipment, and the Yard group: the Yard, a stage that waits for the Next button, with
// chests, an equipment chest, a mana crystal, a coal car, a wheel, a door and guards that can be
// tapped as targets; then the Pass, a stage the squad marches through past a geyser, a stalactite
// and grass hiding enemies.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static SceneKit;

public static partial class MainScene
{
    public static StageGroup YardGroup;

    static void BuildLoot()
    {
        Transform run = GameMain.transform;
        // Units have a body the grass notices and the wheel and the door run into.
        Box(Unit.gameObject, 0.6f, 0.8f);

        var runes = run.Find("Runes").GetComponent<RuneSystem>();
        runes.Runes.Add(RunePrefab("Guard", "Def", 0.3f));
        runes.Runes.Add(RunePrefab("Mend", "Hpr", 0.02f));
        runes.RareRunes.Add(RunePrefab("Fury", "DmgF", 0.5f));
        runes.RareRunes[0].Cost = 0.5f;
        GameObject aura = WithSprite(Prefab("RuneAura"));
        foreach (Rune rune in runes.Runes.Concat(runes.RareRunes))
        {
            rune.UnitBuffEffect = aura;
            if (rune != runes.Runes[0]) rune.name = rune.AddBuffs[0].name + "Rune";
        }
        GameMain.UI.transform.Find("Buffs/Buff").GetComponent<RectTransform>().sizeDelta = new Vector2(40, 40);

        GetEquip drop = EquipObject();
        StandIn.RegisterResource("Prefabs/TouchableObject/EquipObject", drop.gameObject);

        BuildYard(drop);
    }

    /// <summary>The Yard (a stage that waits for Next) and then the Pass, as its plus stage,
    /// over and over; the boss den after three. The group after the second one.</summary>
    static void BuildYard(GetEquip drop)
    {
        YardGroup = Node<StageGroup>("YardGroup", FirstGroup.transform.parent);
        FirstGroup.NextGroup.NextGroup = YardGroup;

        var yard = StageData("Yard", YardGroup.transform, 24, 700);
        yard.isButtonNext = true;
        var guards = EnemyTeamPrefab("Guards", 3);   // at x 16, 16.8, 17.6: just too far to fight
        foreach (EnemyUnit guard in guards.EnemyUnits)
        {
            Box(guard.gameObject, 0.8f, 0.8f);
            guard.gameObject.AddComponent<UnitTarget>().SetTarget = guard;
        }
        yard.EnemyTeams.Add(guards);
        yard.OtherObjects.Add(ChestPrefab("Chest", 4, 10, 10, 20, 1, 1, 1).gameObject);
        yard.OtherObjects.Add(ChestPrefab("GoldChest", 5.5f, 300, 100, 200, 2, 2, 1).gameObject);
        var equipChest = WithSprite(Prefab("EquipChest"));
        equipChest.transform.position = new Vector3(7, 2, 0);
        Box(equipChest, 1, 0.8f);
        var equip = equipChest.AddComponent<EquipChest>();
        equip.Img_Close = new Sprite();
        equip.Img_Open = new Sprite();
        equip.Equip = Data.WeaponLs.Find("Axe").GetComponent<Data_Equip>();
        equip.EquipObject = drop;
        yard.OtherObjects.Add(equipChest);
        yard.OtherObjects.Add(CrystalPrefab().gameObject);
        yard.OtherObjects.Add(CoalCarPrefab().gameObject);
        yard.OtherObjects.Add(WheelPrefab().gameObject);
        yard.OtherObjects.Add(DoorPrefab().gameObject);

        var pass = StageData("Pass", YardGroup.transform, 40, 701);
        foreach (Trap trap in new Trap[] { GeyserPrefab(), StalactitePrefab(), GrassPrefab() })
            pass.TrapObjects.Add(new Data_Stage.TrapObj { CreateObject = trap, CountMin = 1, CountMax = 2 });

        YardGroup.Stages = new List<Data_Stage> { yard };
        YardGroup.PlusStages = new List<Data_Stage> { pass };
        YardGroup.PlusRate = 1;
        YardGroup.BossStages = FirstGroup.BossStages;
        YardGroup.NextGroup = YardGroup;
    }

    /// <summary>A box collider standing on the object's pivot.</summary>
    static BoxCollider2D Box(GameObject go, float width, float height)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.offset = new Vector2(0, height / 2);
        return box;
    }

    static Damage Hit(float damage)
    {
        return new Damage(damage, damage) { TypeTag = new List<DamageTag>() };
    }

    /// <summary>The dropped equipment: its icon tossed up, then flown to the camera.</summary>
    static GetEquip EquipObject()
    {
        GameObject go = Prefab("EquipObject");
        go.AddComponent<CircleCollider2D>();
        go.AddComponent<Projection>();
        Node<SpriteRenderer>("Icon", go.transform);
        var equip = go.AddComponent<GetEquip>();
        equip.PlayTextColor = Color.white;
        return equip;
    }

    /// <summary>A chest on the ground with its price shown above it.</summary>
    static Chest ChestPrefab(string name, float x, int price, int coinMin, int coinMax, int food, int runes, int rareRunes)
    {
        GameObject go = WithSprite(Prefab(name));
        go.transform.position = new Vector3(x, 2, 0);
        Box(go, 1, 0.8f);
        Node<TextMesh>("Price", go.transform, 0, 1.2f);
        var chest = go.AddComponent<Chest>();
        chest.Img_Close = go.GetComponent<SpriteRenderer>().sprite;
        chest.Img_Open = new Sprite();
        chest.Price = price;
        chest.CoinMin = coinMin;
        chest.CoinMax = coinMax;
        chest.FoodCount = food;
        chest.RuneCount = runes;
        chest.RareRuneCount = rareRunes;
        return chest;
    }

    static Crystal CrystalPrefab()
    {
        GameObject go = WithSprite(Prefab("Crystal"));
        go.transform.position = new Vector3(11, 6, 0);
        go.AddComponent<CircleCollider2D>();
        var crystal = go.AddComponent<Crystal>();
        crystal.ActiveCrystal = go.GetComponent<SpriteRenderer>().sprite;
        crystal.UnactiveCrystal = new Sprite();
        crystal.Effect = WithSprite(Prefab("CrystalEffect"));
        return crystal;
    }

    /// <summary>A cart that rolls about 10 units when tapped, hitting the enemies in front.</summary>
    static CoalCar CoalCarPrefab()
    {
        GameObject go = WithSprite(Prefab("CoalCar"));
        go.transform.position = new Vector3(9.5f, 2, 0);
        var car = go.AddComponent<CoalCar>();
        car.AttackArea = Box(go, 1.6f, 1.2f);
        car.Dmg = Hit(12);
        car.Friction = 5;
        return car;
    }

    /// <summary>A spiked wheel. The stand-in's physics has no ground to roll on, so it floats
    /// (no gravity) and slows down by drag.</summary>
    static AttackWeel WheelPrefab()
    {
        GameObject go = WithSprite(Prefab("Wheel"));
        go.transform.position = new Vector3(14.6f, 2.6f, 0);
        go.AddComponent<CircleCollider2D>().radius = 0.6f;
        var body = go.AddComponent<Rigidbody2D>();
        body.gravityScale = 0;
        body.drag = 1.5f;
        var wheel = go.AddComponent<AttackWeel>();
        wheel.damage = Hit(3);
        return wheel;
    }

    /// <summary>A narrow door over the first guard: lifted by a drag, it falls when let go.</summary>
    static Door DoorPrefab()
    {
        GameObject go = WithSprite(Prefab("Door"));
        go.transform.position = new Vector3(16, 2, 0);
        Box(go, 0.5f, 2.4f);
        go.AddComponent<Rigidbody2D>().isKinematic = true;   // moved by its Projection
        go.AddComponent<Projection>().Gravity.Gravity = Gravity;
        go.AddComponent<Door>().damage = Hit(3);
        return go.GetComponent<Door>();
    }

    /// <summary>A geyser: idle a second, then a second spraying the allies over it.</summary>
    static TrapGeysers GeyserPrefab()
    {
        GameObject go = WithSprite(Prefab("Geyser"));
        var geyser = go.AddComponent<TrapGeysers>();
        geyser.paritcle = Node<ParticleSystem>("Spray", go.transform);
        var area = Node<BoxCollider2D>("Area", go.transform);
        area.size = new Vector2(1.4f, 3);
        area.offset = new Vector2(0, 1.2f);   // from under the ground up: it takes the allies' feet
        geyser.hitArea = area;
        geyser.Dmg = Hit(2);
        return geyser;
    }

    /// <summary>A stalactite: its rock hangs 5 units up and, once played, falls and hits the
    /// allies under it where it lands.</summary>
    static TrapStalactite StalactitePrefab()
    {
        GameObject go = Prefab("Stalactite");
        var stalactite = go.AddComponent<TrapStalactite>();
        GameObject rock = WithSprite(Node("Rock", go.transform, 0, 5));
        var area = rock.AddComponent<BoxCollider2D>();
        area.size = new Vector2(1.4f, 1);
        stalactite.area = area;
        stalactite.PjObj = rock.AddComponent<Projection>();
        stalactite.PjObj.Gravity.Gravity = Gravity;
        stalactite.PjObj.LifeTime = 1.5f;
        stalactite.PjObj.enabled = false;
        GameObject dust = Node("Dust", go.transform, 0, 5, false);
        dust.AddComponent<ParticleSystem>();
        dust.AddComponent<Projection>().LifeTime = 1;
        stalactite.ParticleObj = dust;
        stalactite.Dmg = Hit(5);
        return stalactite;
    }

    /// <summary>Grass with two enemy chicks hidden 4 units ahead, called when an ally walks in.</summary>
    static EnemyGrass GrassPrefab()
    {
        GameObject go = WithSprite(Prefab("Grass"));
        Box(go, 1.6f, 1).isTrigger = true;
        go.AddComponent<Rigidbody2D>().isKinematic = true;
        var grass = go.AddComponent<EnemyGrass>();
        grass.ani = go.AddComponent<Animator>();
        grass.Summons = Node<SummonEnemys>("Summons", go.transform, 4);
        grass.Summons.Team = EnemyTeamPrefab("Ambush", 2);
        grass.DieEffect = WithSprite(Prefab("GrassDie"));
        return grass;
    }
}
