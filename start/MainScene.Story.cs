// The scene code of the story screen, the developers' corner and the Milestone screen:
// what BuildStory and BuildDevelopers in MainScene.cs leave out, made in code with the inspector
// fields set. Stories are Resources/XMLData files; their text ids are 1000-1001 and 2000-2999.
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static partial class MainScene
{
    static void BuildStoryParts()
    {
        var story = Screens.Story.GetComponent<StoryAPI>();
        StoryScript ui = story.StoryUI;
        foreach (GameObject box in ui.DialogBoxLs) box.transform.GetChild(1).gameObject.SetActive(false);   // blinks once a line is typed
        ui.NowLookTriangle = ui.DialogBoxLs[0].transform.GetChild(1).GetComponent<Image>();
        ui.Narration.color = new Color(0, 0, 0, 0);   // faded out: a narrator's line fades it in

        // Character slots: 0 and 6 off stage; none at (0, 0), which CharacterScript.Set_Pos skips, and
        // above the canvas centre, as the Projection each actor gets keeps world y at 2 or more.
        var slots = Node<RectTransform>("Positions", ui.transform);
        for (int i = 0; i <= 6; i++) Node<RectTransform>("Pos" + i, slots).anchoredPosition = new Vector2(-900 + 300 * i, 100);
        ui.PositionLs = slots.gameObject;
        // Actors by the story's Character names, cloned under Characters.
        var actors = Node<RectTransform>("Actors", ui.transform);
        foreach (string actor in new[] { "Chick", "Staff" }) Node<Image>(actor, actors, 0, 0, false).sprite = new Sprite();
        ui.ActLs = actors.gameObject;
        ui.BornPositionFA = Node<RectTransform>("Characters", ui.transform).gameObject;
        // Answer buttons: clones of the template under Answers; a click calls QA_Next with its Text.
        ui.BornQABtn = Node<RectTransform>("Answers", ui.transform).gameObject;
        var answer = Node<Button>("Answer", ui.transform, 0, 0, false);
        answer.gameObject.AddComponent<Image>();
        Node<Text>("Text", answer.transform);
        ui.QABtn = answer.gameObject;

        story.HistoryUI.Content = Node<Text>("Content", story.HistoryUI.transform);
        story.HistoryUI.Scrollbar = Node<Scrollbar>("Scrollbar", story.HistoryUI.transform).gameObject;

        // The developers' corner is the developers' street; its staff are tapped through ViewTouch.
        var corner = DevStreet.gameObject.AddComponent<DevelopScript>();
        corner.MainStreet = Street;
        corner.Story = story;
        corner.UI = Node("DevelopersUI", Ui, 0, 0, false);
        string[] staff = { "Ray", "Mia" };
        for (int i = 0; i < staff.Length; i++)
        {
            var talk = Node<StaffTalk>(staff[i], DevStreet.transform, 10 + 4 * i, 2);
            talk.Story = story;
            talk.gameObject.AddComponent<BoxCollider2D>();
            talk.gameObject.AddComponent<SpriteRenderer>().sprite = new Sprite();
        }

        Node<Text>("Title", Screens.Milestone.transform).gameObject.AddComponent<LanguageSetText>().TextKey = 2014;
    }
}
