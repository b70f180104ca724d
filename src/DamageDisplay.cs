/*
 * Floating combat text. The first instance to run Start becomes the static template. Display
 * clones the template under its parent and calls Play on the clone, which styles the text. Play
 * then runs a coroutine that drifts the text upward, shrinks and fades it, and finally destroys
 * it.
 */
using System.Collections;
using UnityEngine.UI;
using UnityEngine;

public class DamageDisplay : MonoBehaviour 
{
	static DamageDisplay Mono;

	public bool MonoObject;  
	public Camera cam;
	Vector3 startPos;
	public Text text;
	public Font TwFont;
	public Font EnFont;
	public Outline outline;
	public float time = 2;
	public float scale = 2;
	public Vector3 force = Vector3.up * 9.8f;

	void Start()
	{
		if (Mono == null) {
			Mono = this;
		}
	}

	public static Text Display(float msg , Vector3 target , Color color)
	{
		// With a multiple of 10, a hit of 12.36 shows as 124.
		string msgStr = Mathf.Round (msg * GameSetting.DamageDisplayMultiples) + string.Empty;
		return Display (msgStr, target, color , true);
	}

	public static Text Display(string msg , Vector3 target , Color color , bool isEnglishFront)
	{
		GameObject go = Instantiate(Mono.gameObject); 
		go.SetActive(true);
		go.transform.SetParent (Mono.transform.parent);
		return go.GetComponent<DamageDisplay>().Play(msg , target , color , isEnglishFront);
	}

	public Text Play(string msg , Vector3 target , Color color , bool isEnglishFront)
	{
		if (isEnglishFront) {
			text.font = EnFont;
		}
		else {
			text.font = TwFont;
		}

		force += Vector3.left *Random.Range(1f,1.5f);

		text.text = msg;

		text.color = color;

		// Yellow text stays twice as long and uses a font 1.5 times larger.
		if (color == Color.yellow)
		{
			time *= 2;
			text.fontSize = Mathf.RoundToInt(text.fontSize * 1.5f); ;
		}
		// Multiplying a Color by a float scales alpha too, so the outline is dimmer and more
		// transparent than the text.
		outline.effectColor = color * 0.2f;

		StartCoroutine(Display(target));
		return text;  
	}

	void OnDisable()
	{
		// Only clones destroy themselves here; the template survives being disabled.
		if (this != Mono){
			StopCoroutine ("Display"); 
			Destroy(this.gameObject);
		}
	}

	IEnumerator Display(Vector3 target)
	{  
		Vector3 offset = new Vector3(Random.Range(-0.5f ,0.5f) ,Random.Range(-0.5f,0f),0);
		offset+= Vector3.up;
		for(float i = 0;i<time;i+=Time.deltaTime)
		{
			float port = i / time;
			offset += Vector3.up * Time.deltaTime * 0.5f;
			Vector3 targetPos = target+offset;
			text.rectTransform.anchoredPosition = ViewInfo.WorldToUiView(cam , targetPos);
			// Scale and alpha fall linearly with progress but stop at 30% and 50%. With time 2, at
			// 1 second the text is at half scale and alpha 0.5.
			transform.localScale = Vector3.one * scale * Mathf.Max(1f - port , 0.3f);
			Color f = text.color;
			f.a = Mathf.Max(1f - port , 0.5f);
			text.color = f;
			yield return 0;  
		}
		Destroy(this.gameObject);
	}
}
