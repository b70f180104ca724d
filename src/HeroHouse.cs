/*
 * Hero stats panel. Each enable fills the attack, defense and SPD texts from MainData.Hero and
 * builds a child object that displays the hero through UI_DiplayUnit. Disabling detaches that
 * display, destroys the object and calls Street.SetEnable(false).
 */
using UnityEngine;

public class HeroHouse : MonoBehaviour {
	public UnityEngine.UI.Text	ATK_Con;
	public UnityEngine.UI.Text	DEF_Con;
	public UnityEngine.UI.Text	SPD_Con;
	public UnityEngine.UI.Text	SUPERSKILL_Con;
	public StreetAPI Street;
	
	//外型
	private UI_DiplayUnit dis;
	GameObject newObj;

	public void Btn_Exit()
	{
		gameObject.SetActive(false);
	}
	
	void OnEnable () {
		Init();
	}
	
	public void Init () {
		Debug.Log("user");
		SetConData();
		DisplayChick();
	}
	
	void SetConData () {
		//英雄能力值
		Damage BaseDamage = MainData.Hero.GetAtk();
		// Rounded range: Min 12.4 and Max 18.6 show as "12-19".
		ATK_Con.text =  Mathf.Round(BaseDamage.Min) + "-" + Mathf.Round(BaseDamage.Max);
		// Defense is a fraction shown as a percent, so 0.25 shows as "25%".
		DEF_Con.text =  (MainData.Hero.GetDef() * 100) + "%";
		SPD_Con.text =  MainData.Hero.GetHps() + "";
	}

	void DisplayChick () {
		newObj = new GameObject();
		var image = newObj.AddComponent<UnityEngine.UI.Image>();
		// Adding an Image gives the object a RectTransform for the anchors below, and the Image
		// itself is kept hidden.
		image.enabled = false;
		newObj.transform.SetParent(transform);
		var rect = newObj.GetComponent<RectTransform>();
		rect.anchorMin = new Vector2(0.30f,0.30f);
		rect.anchorMax = new Vector2(0.40f,0.50f);
		rect.anchoredPosition = Vector2.zero;
		rect.localScale = new Vector3(10,10,10);
		
		//接上角色
		dis = newObj.AddComponent<UI_DiplayUnit>();
		var unit = dis.Attach(MainData.Hero);
		unit.transform.localScale = new Vector3(2.2f,2.2f,2.2f);
	}
	
	void OnDisable () {
		dis.Detach();
		if(newObj){Destroy(newObj);}
		Street.SetEnable(false);
	}
}
