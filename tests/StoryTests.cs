/*
 * Plays stories in MainScene and answers them the way a player would: advancing, skipping,
 * choosing answers and opening the history, then checks the lines shown, the actors on stage, and
 * how the street and developers' corner can be touched before and after. The helpers all act on
 * the StoryScript under StoryUI, found again on each use. Answers reads the button labels under
 * BornQABtn, and Answer passes the label's Text to QA_Next. Stories come from registered XML
 * resources, either the game's own or one built in the test.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Stories (J11) and the developers' corner with the Milestone screen (J10), through MainScene.</summary>
public class StoryTests : GameTest
{
    const string StoryUI = "UI/Story/StoryUI";
    StoryScript Story { get { return Player.Find(StoryUI).GetComponent<StoryScript>(); } }
    /// <summary>
    /// Gives the text of dialog box number box; box indexes into DialogLs.
    /// </summary>
    string Said(int box) { return Story.DialogLs[box].GetComponent<Text>().text; }
    List<string> Answers() { return Story.BornQABtn.GetComponentsInChildren<Text>().Select(t => t.text).ToList(); }
    /// <summary>
    /// First throws when no button has that label, so asking for an answer that isn't offered fails
    /// the test.
    /// </summary>
    void Answer(string label) { Story.QA_Next(Story.BornQABtn.GetComponentsInChildren<Text>().First(t => t.text == label)); }
    void Call(string path, string method) { Player.Call(path, method, null); }

    [Fact]
    public void FirstGamePlaysTheForewordToItsEnd()
    {
        MainData.isFirstGame = true;
        LoadMainScene();
        // 12 s covers the 11.5 s logo timeline, so the menu is open before the street button is
        // pressed.
        Player.Wait(12);   // the logos, then the start menu
        Call("UI", "Goto_Street");
        Player.Wait(1.5f);
        // The street mustn't respond to touch while the story is open over it.
        Assert.False(MainScene.Street.isTouchable);

        var said = new List<string>();
        string history = null;
        // Gives the story at most 60 one-second steps and stops as soon as it closes, so a story
        // that never ends fails the checks below instead of looping forever.
        for (int i = 0; i < 60 && Story.gameObject.activeInHierarchy; i++)
        {
            Player.Wait(1);
            if (Answers().Contains("Nova")) Answer("Nova");
            else if (Answers().Contains("Later"))
            {
                // Before answering the second question, the history is opened and read, then the
                // story view is restored and the history closed.
                Call("UI/Story", "Open_HistoryUI");
                history = Player.Find("UI/Story/HistoryUI/Content").GetComponent<Text>().text;
                Call("UI/Story", "Open_StoryUI");
                Call(StoryUI, "Btn_CloseHistory");
                Answer("Later");
            }
            else Call(StoryUI, "Next");
            // Gathers the text of every dialog box on screen after each step; a line can be
            // gathered more than once, which Contains doesn't mind.
            said.AddRange(Story.DialogLs.Where(d => d.activeInHierarchy).Select(d => d.GetComponent<Text>().text));
        }

        Assert.Contains("Long ago, the chicks set out on a journey.", said);
        Assert.Contains("Nova! A fine name for a captain.", said);
        Assert.Contains("Then let us march!", said);
        Assert.Contains("And so the march began.", said);
        // The history lists the lines as speaker, colon, text, with a blank line between each.
        Assert.Contains("Bo : Nova! A fine name for a captain.\n\nPip : Shall I show you the developers' corner?", history);
        Assert.False(Story.gameObject.activeInHierarchy);
        // Once the story closes, both the street and the developers' corner accept touches again.
        Assert.True(MainScene.Street.isTouchable && MainScene.DevStreet.isTouchable);
        Assert.Empty(StandIn.Errors);
    }

    [Fact]
    public void DevelopersCornerStaffSiteExitAndMilestone()
    {
        MainData.isFirstGame = false;
        LoadMainScene();
        Player.Wait(12);
        Call("UI", "Goto_Street");
        Player.Wait(2);
        Call("UI", "Goto_DevelopersIntroduce");
        Player.Call("Street", "SetEnable", "false");   // the same button's second action
        Player.Wait(0.5f);

        // Taps the Ray object at its screen position, converted from world space through the main
        // camera.
        Vector3 ray = MainScene.MainCam.WorldToScreenPoint(Player.Find("DevelopersIntroduce/Ray").transform.position);
        Player.Tap(ray.x, ray.y);
        Player.Wait(3);
        Call(StoryUI, "Next");
        Assert.Equal("I drew every chick in this game.", Said(1));
        // The corner takes no touches while a staff member is talking.
        Assert.False(MainScene.DevStreet.isTouchable);
        Call(StoryUI, "Next");
        Assert.False(Story.gameObject.activeInHierarchy);

        Call("DevelopersIntroduce", "Btn_GoToFB");
        // Only the address handed to StandIn is compared; nothing is opened.
        Assert.Equal("https://www.facebook.com/example.studio", StandIn.OpenedURL);

        Call("DevelopersIntroduce", "Btn_Exit");
        Player.Wait(1.5f);
        // Exit must close both the corner and its UI, and give control back to the street.
        Assert.False(MainScene.DevStreet.gameObject.activeSelf || Player.Find("UI/DevelopersUI").activeSelf);
        Assert.True(MainScene.Street.gameObject.activeSelf && MainScene.Street.isTouchable);

        Call("UI", "Goto_Milestone");
        Assert.Equal("Milestones", Player.Find("UI/Milestone/Title").GetComponent<Text>().text);
        Assert.Empty(StandIn.Errors);
    }

    [Fact]
    public void SkipStopsAtEachQuestionAndGoXmlPlaysTheOtherStory()
    {
        LoadMainScene();
        Player.Wait(0.1f);
        // Starts the story directly from the corner button, with no logo wait.
        Call("DevelopersIntroduce", "Btn_GameStory");
        // Skip runs through the lines until the first question and stops there.
        Call(StoryUI, "Btn_Skip");
        Player.Wait(0.1f);
        Assert.Equal(new[] { "Nova", "Kit" }, Answers());
        Call(StoryUI, "Btn_Skip");   // ignored while a question is up
        Player.Wait(0.1f);
        Assert.Equal(new[] { "Nova", "Kit" }, Answers());
        Assert.Equal("What shall we call you?", Said(1));

        // After this answer, another skip runs on to the next question.
        Answer("Kit");
        Player.Wait(0.5f);
        Call(StoryUI, "Btn_Skip");
        Player.Wait(0.1f);
        Assert.Equal(new[] { "Yes", "Later" }, Answers());

        // This answer's action jumps to another story file, whose lines then play in the same UI.
        Answer("Yes");   // GoXML:DevelopersForeword_Corner
        Player.Wait(1);
        Call(StoryUI, "Next");
        Assert.Equal("It is at the end of the street. Tap the staff there to hear them!", Said(2));
    }

    [Fact]
    public void AnActorFadesInAndSkipLeavesWhoStaysFacingTheLastWay()
    {
        // The placeholders fill in, in order: the speaker's id, the slot, the facing, the line
        // type, the content id, and any extra elements such as answers.
        const string Line = "<StoryData><Background>null</Background><Name>{0}</Name><Character>Chick</Character><Position>{1}</Position>"
            + "<LookAt>{2}</LookAt><Type>{3}</Type><Content>{4}</Content>{5}</StoryData>";
        // Six lines: one actor moves in, talks and turns right; a second actor talks, then
        // disappears; the first asks a question with one answer.
        string[] lines = {
            string.Format(Line, 2000, 2, "Left", "MoveIn", "null", ""),   // Pip comes in from slot 6
            string.Format(Line, 2000, 2, "Left", "Talk", 2002, ""),
            string.Format(Line, 2000, 2, "Right", "Talk", 2003, ""),
            string.Format(Line, 2001, 4, "Left", "Talk", 2005, ""),
            string.Format(Line, 2001, 4, "Left", "Disappear", "null", ""),
            string.Format(Line, 2000, 2, "Right", "QA", 2004, "<Answer do=\"null\">Yes</Answer>") };
        StandIn.RegisterResource("XMLData/Skipped", new TextAsset("<Story>" + string.Concat(lines) + "</Story>"));
        LoadMainScene();
        Player.Wait(0.1f);
        MainScene.Screens.Open("Story");
        Player.Find("UI/Story").GetComponent<StoryAPI>().PlayStoryByName("Skipped");
        Image pip = Player.Find(StoryUI + "/Characters/Chick_Pip").GetComponent<Image>();
        // The alpha is read at once after play starts, before any time passes.
        Assert.Equal(0, pip.color.a);   // placed off stage transparent, it fades in on its way

        // After 3 s the story is still early on, so the skip has the turn and the disappearance
        // still to pass over.
        Player.Wait(3);
        Call(StoryUI, "Btn_Skip");
        Player.Wait(0.1f);
        Assert.Equal(new[] { "Yes" }, Answers());
        // Only the first actor remains in the position frame; the one who disappeared during the
        // skip is gone.
        Assert.Equal(new[] { "Chick_Pip" }, Story.BornPositionFA.GetComponentsInChildren<CharacterScript>().Select(c => c.name));
        Assert.Equal(0, pip.rectTransform.localEulerAngles.y, 3);   // turned right by a skipped line
        var loader = Story.GetComponent<LoadXML_Story>();
        // This call's result is discarded; it only makes the next call follow one on the same
        // loader.
        loader.GetDataByName("DevelopersStaff_Mia");
        Assert.Equal(2, loader.GetDataByName("DevelopersStaff_Mia").Count);   // that file's two lines, not again the first call's
    }
}
