/*
 * Switches between full-screen UI panels by name. Open activates the panel for the name and makes
 * it current, then hides the panel that was current before. When the start menu is hidden, its End
 * runs. Story and HeroHouse leave the panel beneath them open, and the street panel never becomes
 * current.
 */
using UnityEngine;

public class UIList : MonoBehaviour {
    /// <summary>
    /// NowDisplay is the panel that is showing; PevDisplay is the panel that closePevDisplay will
    /// hide.
    /// </summary>
    GameObject NowDisplay;
    GameObject PevDisplay;
    
    public GameObject StartLogo;
    public GameObject StartMenu;
    public GameObject DevelopersIntroduce;
    public GameObject Milestone;
    public GameObject Street;
    public GameObject Story;
    public GameObject HeroHouse;


    public void Open(string Name)
    {
        // This is saved before the switch so the panel showing before this call can be hidden
        // afterwards.
        PevDisplay = NowDisplay;

        // An unmatched name leaves PevDisplay equal to NowDisplay, so nothing opens or closes.
        switch(Name)
        {
            case "StartLogo":
                StartLogo.gameObject.SetActive(true);
                StartLogo.GetComponent<LogoRun>().Init();
                NowDisplay = StartLogo;
                break;

            case "StartMenu":
                StartMenu.gameObject.SetActive(true);
                StartMenu.GetComponent<StartMenuScript>().Init();
                NowDisplay = StartMenu;
                break;
            case "DevelopersIntroduce":
                DevelopersIntroduce.gameObject.SetActive(true);
                NowDisplay = DevelopersIntroduce;
                break;
            case "Milestone":
                Milestone.gameObject.SetActive(true);
                NowDisplay = Milestone;
                break;
            case "Street":
                Street.SetActive(true);
                break;
            case "Story":
            // PevDisplay is cleared, so the story opens over the current panel without hiding it.
            PevDisplay = null;
                Story.gameObject.SetActive(true);
                Story.GetComponent<StoryAPI>().Init();
                NowDisplay = Story;
            break;
            case "HeroHouse":
                Debug.Log("HeroHouse");
                // As with Story, nothing is hidden, and NowDisplay is unchanged because the house
                // never becomes current.
                PevDisplay = null;
                HeroHouse.GetComponent<HeroHouse>().Init();
                HeroHouse.SetActive(true);
                break;

        }

        // Opening the current screen again keeps it open; the street never becomes current, so
        // opening it still closes the screen under it.
        if (PevDisplay != NowDisplay || Name == "Street") closePevDisplay();
    }

    /// <summary>
    /// 按下監獄首領的撥放鈕，!!刺激!!
    /// </summary>
    public void LookStory(string InName) 
    {
        Story.GetComponent<StoryAPI>().PlayStoryByName("DevelopersForeword");
    }

    public void StreetMoveSW(bool InBool) 
    {
        Street.GetComponent<StreetAPI>().SetTouchable(InBool);
    }

    public void closePevDisplay()
    {
        if (PevDisplay != null)
        {
            // End cancels the start menu's stage loop, clears its stage and restores the cameras
            // before the menu is hidden.
            if(PevDisplay == StartMenu)
            {
                StartMenu.GetComponent<StartMenuScript>().End();
            }

            PevDisplay.SetActive(false);
            // PevDisplay is reset, so calling this again does nothing until Open sets a new
            // previous panel.
            PevDisplay = null;
        }
    }

	
}
