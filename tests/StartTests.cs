/*
 * Drives the game's opening through MainScene with Player's simulated clock and input, and checks
 * each stage: the expiry gate, the two logos and the start menu, the title march and map building,
 * the street and its camera, the language tables, and saving. The helpers chain together: ToStreet
 * calls ToMenu, which loads MainScene and waits past the whole logo timeline, so each street test
 * starts from a fresh load. Tests that pick a path set MainData fields before loading. Most tests
 * end with NoExceptionLogged, so an exception logged anywhere fails them even when every assertion
 * passed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The start (issue 7): the expiry gate, logos, title march, street, language and save, through MainScene.</summary>
public class StartTests : GameTest
{
    /// <summary>
    /// Adds up to 11.5 s, the moment the second logo's time ends and the start menu is due.
    /// </summary>
    const float LogosEnd = 1.5f + 5 * 2;   // LogoRun: the first Run at 1.5 s, then 5 s for each of the two logos

    /// <summary>
    /// Every path is looked up again on each call, so a test sees the objects of the latest load
    /// rather than ones held from an earlier scene.
    /// </summary>
    static GameObject Find(string path) { return Player.Find(path); }

    /// <summary>
    /// Fails with every distinct logged line that holds "Exception: ", one per line, so a repeated
    /// exception is reported only once.
    /// </summary>
    void NoExceptionLogged()
    {
        // Distinct keeps a message that repeats each frame from flooding the failure text.
        var thrown = Log.Where(line => line.Contains("Exception: ")).Distinct().ToList();
        Assert.True(thrown.Count == 0, string.Join("\n", thrown));
    }

    /// <summary>
    /// Leaves the game on the start menu: 11.5 + 0.5 = 12 s after the load.
    /// </summary>
    void ToMenu()
    {
        LoadMainScene();
        Player.Wait(LogosEnd + 0.5f);   // each Invoke runs up to a frame late
    }

    /// <summary>
    /// Starts from the menu, presses the street button through the UI object and gives the change
    /// 1.2 s to finish.
    /// </summary>
    void ToStreet()
    {
        ToMenu();
        Player.Call("UI", "Goto_Street", null);
        Player.Wait(1.2f);
    }

    [Fact]
    public void ExpiredShowsItsMessageOrLoadsMainScene()
    {
        // A year already past must keep the Boot scene and show its message, while a far future
        // one must move on to MainScene.
        foreach (int year in new[] { 2001, 9999 })
        {
            // Each pass resets StandIn and registers both scenes again, so the first pass's scene
            // state can't decide the second.
            StandIn.Reset();
            MainScene.Register();
            StandIn.RegisterScene("Boot", () =>
            {
                var gate = new GameObject("Expired").AddComponent<Expired>();
                gate.Year = year;
                gate.month = 6;
                gate.DisplayMsg = new GameObject("Message");
                gate.DisplayMsg.SetActive(false);
            });
            StandIn.LoadScene("Boot");
            Player.Wait(0.1f);

            // Only the past year counts as expired, and only then is the message object checked.
            bool expired = year == 2001;
            Assert.Equal(expired ? "Boot" : "MainScene", StandIn.SceneName);
            if (expired) Assert.True(Find("Message").activeSelf);
        }
        NoExceptionLogged();
    }

    [Fact]
    public void LogosShowInTurnThenTheStartMenuOpens()
    {
        LoadMainScene();
        Player.Wait(2);
        Assert.True(Find("UI/StartLogo/Logo1").activeSelf);
        Player.Wait(5);
        Assert.False(Find("UI/StartLogo/Logo1").activeSelf);
        Assert.True(Find("UI/StartLogo/Logo2").activeSelf);
        Assert.False(Find("UI/StartMenu").activeSelf);
        // Completes the logo timeline: 2 + 5 s have run, and 11.5 - 7 + 0.5 = 5 s more brings the
        // clock to 12 s, past the menu's time.
        Player.Wait(LogosEnd - 7 + 0.5f);
        Assert.True(Find("UI/StartMenu").activeSelf);
        Assert.False(Find("UI/StartLogo").activeSelf);
        NoExceptionLogged();
    }

    [Fact]
    public void TitleSquadMarchesRightThenANewMapIsMade()
    {
        LoadMainScene();
        MainScene.MainUi.StartMenu.StageLengeh = 20;   // the march reaches the stage end (x 16) in 7 steps
        // Waits 1.5 s past the menu's time, so the squad is already on the title stage before its
        // position is read.
        Player.Wait(LogosEnd + 1.5f);
        Transform hero = Find("Allys/Hero").transform.GetChild(0);
        float x0 = hero.position.x;
        Player.Wait(1);
        // The squad must cover more than one unit in one second, which shows it marches to the
        // right.
        Assert.True(hero.position.x > x0 + 1);
        Assert.Equal("MainTitle", Music.CurrentMusicName);

        Player.Wait(8);
        // Unity's == reports a destroyed object as null, so this passes once the old squad has
        // been removed.
        Assert.True(hero == null);   // the squad was cleared and loaded anew at the start of a new map
        Transform next = Find("Allys/Hero").transform.GetChild(0);
        Assert.True(next.position.x < 8);   // back at the start; the squad had reached x 16
        NoExceptionLogged();
    }

    [Fact]
    public void AMapNarrowerThanTheScreenOrThanALayerIsStillFinished()
    {
        LoadMainScene();
        MapStyle style = MainScene.MainUi.StartMenu.StageLs[0];
        style.GroundLayers[0].LayerScale = 2;   // layer 1 is twice the stage
        // Runs Create on a task with a 10 s limit, so a map that never finishes fails the test
        // instead of hanging it.
        var make = System.Threading.Tasks.Task.Run(() => MainScene.Map.Create(style, 10));   // the screen is 16 wide
        Assert.True(make.Wait(10000), "the map is never finished");
        // A stage of 10 still has to cover the 16-wide screen: at least 4 tiles of width 4 are
        // needed.
        Assert.True(StageScene.GetLayer(0).transform.childCount * 4 >= 16);   // ground tiles are 4 wide
        // The doubled layer is 10 * 2 = 20 wide, so it needs at least 5 tiles.
        Assert.True(StageScene.GetLayer(1).transform.childCount * 4 >= 20);
    }

    [Fact]
    public void TheStreetFillsUpFromOneCloudAndTwoPassers()
    {
        EnterStreet();
        var clouds = MainScene.Street.Cloud[0].GetComponent<RandomBorn>();
        // Leaves the cloud spawner a single prefab, so one cloud type alone must still reach
        // MinNum.
        clouds.ObjLs = new[] { clouds.ObjLs[0] };
        // Children 3 and 2 are removed, leaving two passers for the street to refill from.
        Object.Destroy(MainScene.Street.Passers.GetChild(3).gameObject);
        Object.Destroy(MainScene.Street.Passers.GetChild(2).gameObject);
        // Turning the street off and on again makes it repopulate from what is left; each 0.1 s
        // wait gives that a frame to happen.
        MainScene.Street.SetEnable(false);
        Player.Wait(0.1f);
        MainScene.Street.SetEnable(true);
        Player.Wait(0.1f);
        Assert.True(Object.FindObjectsOfType<Cloud>().Length >= clouds.MinNum);
        // Exactly two passers must be out, one for each that remains, with no copies.
        Assert.Equal(2, Object.FindObjectsOfType<AIStronghold>().Count(p => p.name.StartsWith("Passer")));
        NoExceptionLogged();
    }

    [Fact]
    public void GotoStreetOpensTheStreetAndTheStoryOnlyOnAFirstGame()
    {
        // A first game must open the story on top of the street.
        MainData.isFirstGame = true;
        ToStreet();
        Assert.True(Find("Street").activeSelf);
        Assert.False(Find("UI/StartMenu").activeSelf);
        Assert.Equal("Street", Music.CurrentMusicName);
        Assert.True(Find("UI/Story").activeSelf);

        // After saving, ToStreet loads MainScene again; the loaded flag now reads as not first,
        // and the story stays closed.
        MainData.Save();
        ToStreet();
        Assert.False(MainData.isFirstGame);
        Assert.True(Find("Street").activeSelf);
        Assert.False(Find("UI/Story").activeSelf);
        NoExceptionLogged();
    }

    [Fact]
    public void DragPansTheStreetWithinItsBoundsAndBtnShopGoesToTheShop()
    {
        MainData.isFirstGame = false;
        ToStreet();
        Transform cam = MainScene.MainCam.transform;
        float x0 = cam.position.x;
        // Dragging leftwards across 800 pixels must move the camera right by more than 4 units.
        Player.Drag(1200, 450, 400, 450, 0.5f);
        Assert.True(cam.position.x > x0 + 4);
        // Two long drags overshoot the street's right end, so the camera has to stop at the bound.
        Player.Drag(1500, 450, 100, 450, 0.3f);
        Player.Drag(1500, 450, 100, 450, 0.3f);
        Player.Wait(1);
        Assert.Equal(40 - 8, cam.position.x, 3);   // the street's width less half the screen
        // Three drags the other way overshoot the left end.
        Player.Drag(100, 450, 1500, 450, 0.3f);
        Player.Drag(100, 450, 1500, 450, 0.3f);
        Player.Drag(100, 450, 1500, 450, 0.3f);
        Player.Wait(1);
        Assert.Equal(8, cam.position.x, 3);        // half the screen

        Player.Call("UI/ViewerStreet", "BtnShop", null);
        Player.Wait(1);
        // 16 * 40 / 30 is about 21.33; 0.1 either side allows for the move not ending exactly.
        Assert.InRange(cam.position.x, 16 * 40 / 30f - 0.1f, 16 * 40 / 30f + 0.1f);   // the shop's x, scaled from the building layer to the ground
        NoExceptionLogged();
    }

    [Fact]
    public void SystemLanguagePicksTheTableAndAMissingIdIsMarked()
    {
        Application.systemLanguage = SystemLanguage.ChineseTraditional;
        LoadMainScene();
        // With Traditional Chinese as the system language, the Chinese table is used, and an id it
        // lacks comes back as # with the language's name, then @ and the id.
        Assert.Equal("點擊開始", Language.GetText(1));
        Assert.Equal("#中文@99999", Language.GetText(99999));

        // French has no table of its own, so the English one is used, and its missing-id mark
        // names English.
        Application.systemLanguage = SystemLanguage.French;
        LoadMainScene();
        Assert.Equal("Tap to start", Language.GetText(1));
        Assert.Equal("#English@99999", Language.GetText(99999));

        // Registers the index again with a trailing newline; English must still be found for
        // French after that.
        StandIn.RegisterResource("Language/Index", new TextAsset(Resources.Load<TextAsset>("Language/Index").text + "\n"));
        LoadMainScene();   // an index ending in a newline, as editors save it
        Assert.Equal("Tap to start", Language.GetText(1));
        NoExceptionLogged();
    }

    [Fact]
    public void SaveThenLoadKeepsProgressAndABrokenSaveIsDeleted()
    {
        LoadMainScene();
        MainData.Money = 345;
        MainScene.Data.WeaponLs.Find("Axe").GetComponent<Data_Equip>().Unlock = true;
        MainData.TeamDic["Front"] = MainScene.Data.ClassLs.Find("Archer").GetComponent<Data_Class>();
        MainData.Hero.Helmet = MainScene.Data.HelmetLs.Find("Helm").GetComponent<Data_EquipHelmet>();
        MainData.Save();

        // These values are changed after saving, so the checks below can only pass if loading
        // restores the saved ones.
        MainData.Money = 0;
        MainData.isFirstGame = true;
        LoadMainScene();
        Assert.Equal(345, MainData.Money);
        Assert.True(MainScene.Data.WeaponLs.Find("Axe").GetComponent<Data_Equip>().Unlock);
        // Equipping the helmet on the hero doesn't unlock it; only the unlock flag that was set is
        // saved as unlocked.
        Assert.False(MainScene.Data.HelmetLs.Find("Helm").GetComponent<Data_Equip>().Unlock);
        Assert.Equal("Archer", MainData.TeamDic["Front"].Name);
        // The Center slot wasn't changed in this test, so it must still hold its Mage class after
        // the reload.
        Assert.Equal("Mage", MainData.TeamDic["Center"].Name);
        Assert.Same(MainScene.Data.HelmetLs.Find("Helm").GetComponent<Data_EquipHelmet>(), MainData.Hero.Helmet);
        Assert.False(MainData.isFirstGame);

        // A HeroG entry without the main data block is broken: loading must delete the key and
        // treat the game as a first game.
        PlayerPrefs.SetString("HeroG", "no-main-data-block");
        MainData.isFirstGame = true;
        LoadMainScene();
        Assert.False(PlayerPrefs.HasKey("HeroG"));
        Assert.True(MainData.isFirstGame);
        NoExceptionLogged();
    }

    [Fact]
    public void GetClassByNameFindsAClassOrTheHeroElseNull()
    {
        LoadMainScene();
        // A name from the class list finds that class, "Hero" finds MainData.Hero, and any other
        // name gives null.
        Assert.Same(MainScene.Data.ClassLs.Find("Mage").GetComponent<Data_Class>(), Data_Class.GetClassByName("Mage"));
        Assert.Same(MainData.Hero, Data_Class.GetClassByName("Hero"));
        Assert.Null(Data_Class.GetClassByName("Nobody"));
    }
}
