/*
 * Street view whose buttons pan the camera to buildings. Start indexes builds by Tag. Goto scales
 * a building's x from the build layer to the ground layer's width, adds its Xoffset, and sends the
 * camera there.
 */
using UnityEngine;
using System.Collections.Generic;

public class ViewerStreet : UI_View {
	public StreetCamera streetCam;
	
	public List<BuildData> builds;
	
	public SceneLayer BuildLayer;
	public SceneLayer GroundLayer;

	Dictionary<string, BuildData> dic = new Dictionary<string, BuildData>();
	
	void Start () {
		// With duplicate tags, the last build in the list wins.
		foreach(var build in builds) { dic[build.Tag] = build; }
	}
	
	void OnEnable () {
		SetCameraEnable(true);
		Street.SetTouchable(true);
	}

	public void BtnBarrack () { Goto("Barrack"); }
	public void BtnTeleport () { Goto("Teleport"); }
	public void BtnShop () { Goto("Shop"); }
	public void BtnDevelopers () { Goto("Developers"); }
	
	void Goto (string tag) {
		Sound.Play("UiIn");
		// A tag missing from the list throws KeyNotFoundException.
		var build = dic[tag];
		Vector3 pos = build.Build.localPosition;
		// Example: x 5 on a 30-wide build layer over a 60-wide ground gives 10, and Xoffset is
		// then added.
		pos.x = pos.x * (GroundLayer.size.x / BuildLayer.size.x);
		pos.x += build.Xoffset;
		streetCam.GotoTarget(pos);
	}

	//建築物名稱、座標
	[System.Serializable]
	public class BuildData {		
		public string Tag;
		public Transform Build;
		public float Xoffset;
	}
}
