// The scene code of the skills and the boss: the Jump skill and the hero's weapon
// skill (a falling-symbol group whose end fires a full-screen attack), the falling system's
// templates, the jump's drag area, the boss's chest and the boss win menu's buttons (the equipment
// the chest drops is the EquipObject resource of MainScene.Loot.cs).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static partial class MainScene
{
    static void BuildSkills()
    {
        // The skills SkillSystem finds: "Jump" by name in the scene, the weapon's through the hero.
        Transform skills = Node("Skills", Data.transform).transform;
        Node<Data_Skill>("Jump", skills).NameKey = 600;
        Data.DefualHero.Weapon.skill = WeaponSkill(skills);

        // The falling system's templates sit in its track, inactive: notes, long-note lines, hits.
        FallingSystem falling = GameMain.fallingSys;
        Transform track = falling.UIRoot.transform;
        falling.SymbolBase = Node<FallingSymbolSkin>("Symbol", track, 0, 0, false);
        falling.SymbolBase.Base = falling.SymbolBase.gameObject.AddComponent<Image>();
        falling.SymbolBase.Icon = Node<Image>("Icon", falling.SymbolBase.transform);
        falling.Link = Node<FallingSymbolLink>("Link", track, 0, 0, false);
        falling.Link.Link = falling.Link.gameObject.AddComponent<Image>();
        falling.HitEffect = Node<FallingSymbolHit>("Hit", track, 0, 0, false);
        falling.HitEffect.Hit = falling.HitEffect.gameObject.AddComponent<Image>();

        // The jump's drag area covers the view; a child of the JumpSystem (on the camera), it is
        // there only while a jump is open.
        var drag = Node<BoxCollider2D>("Drag", MainCam.transform.Find("Jump"));
        drag.size = new Vector2(16, 9);     // the view: 9 high, 16:9
        drag.gameObject.AddComponent<DragUnit>();

        BuildBossReward();
    }

    /// <summary>The sword's skill: three taps and a long note; at the end the hero's damage hits
    /// every enemy near the camera, 1 to 2 times over by the score.</summary>
    static Data_Skill WeaponSkill(Transform parent)
    {
        var skill = Node<Data_Skill>("Slash", parent);
        skill.NameKey = 601;
        skill.Cost = 0.3f;
        var attack = skill.gameObject.AddComponent<AE_FullScreenAttack>();
        attack.Effect = WithSprite(Prefab("SlashEffect"));
        attack.BaseDamageByHero = 15;
        GameMain.transform.Find("Effects").GetComponent<GameEffect>().Effects.Add(attack.Effect);

        var note = Node<FallingSymbolEvent>("Note", skill.transform);
        note.Icon = note.Base = new Sprite();
        note.Message = new FallingSymbolEvent.SymbolMsg
        {
            Perfect = HitMsg("Perfect"), Great = HitMsg("Great"), Good = HitMsg("Good"), Bad = HitMsg("Bad"), Miss = HitMsg("Miss")
        };
        skill.Group = skill.gameObject.AddComponent<FallingSymbolGroup>();
        skill.Group.SkillEvent = attack;
        skill.Group.symbols = new List<FallingSymbolQueue> {
            new FallingSymbolQueue(note, FallingSymbolType.Single, 0), new FallingSymbolQueue(note, FallingSymbolType.Single, 0),
            new FallingSymbolQueue(note, FallingSymbolType.Single, 0), new FallingSymbolQueue(note, FallingSymbolType.Long, 2) };
        return skill;
    }

    static FallingSymbolEvent.SymbolMsg.HitMsgValue HitMsg(string msg)
    {
        return new FallingSymbolEvent.SymbolMsg.HitMsgValue { Msg = msg };
    }

    /// <summary>The boss's chest (shown when it dies) and the win menu's title and buttons
    /// (Btn_Next and Btn_Exit on the menu).</summary>
    static void BuildBossReward()
    {
        EnemyBoss boss = FirstGroup.BossStages[0].Boss;
        GameObject chest = WithSprite(Node("Chest", boss.transform, 0, 0, false));
        chest.AddComponent<BoxCollider2D>();
        boss.Chest = chest.AddComponent<Chest>();
        boss.Chest.Img_Close = chest.GetComponent<SpriteRenderer>().sprite;
        boss.Chest.Img_Open = new Sprite();
        boss.Chest.CoinMin = 10;
        boss.Chest.CoinMax = 20;
        boss.Chest.isBossChest = true;

        BossWinMenu menu = GameMain.WinMenu;
        TextLabel("Title", menu.transform, 602);
        TextLabel("Text", Node<Button>("Next", menu.ExitBtn.transform).transform, 603);
        TextLabel("Text", Node<Button>("Exit", menu.ExitBtn.transform).transform, 604);
    }
}
