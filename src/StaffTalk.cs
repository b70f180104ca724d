/*
 * Tap handler on a staff object: a press and release within 0.1 world units counts as a tap and,
 * when StoryAPI.CanNext allows, opens the story named "DevelopersStaff_" plus this object's name.
 */
using UnityEngine;

public class StaffTalk : TouchableObject {
	public StoryAPI Story;
	
	Vector2 DownPos;
	public override void OnInputDown() {	
		DownPos = touchPositionWorld;
	}
	
	public override void OnInputUp() {	
		// Drags longer than the threshold are ignored.
		if(Vector2.Distance(DownPos,touchPositionWorld) > 0.1f) { return; }
		if(Story.CanNext())
		{
			Sound.Play("UiIn");	
			Story.gameObject.SetActive(true);
			Story.Init();
			Story.PlayStoryByName("DevelopersStaff_"+gameObject.name);
		}
	}
}
