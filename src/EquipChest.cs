/*
 * A chest that starts open if its equipment is already unlocked. On the first touch it opens and
 * spawns a pickup for that equipment.
 */
using UnityEngine;

public class EquipChest : TouchableObject {
	public Sprite Img_Close;
	public Sprite Img_Open;
	public Data_Equip Equip;
	public GetEquip EquipObject;
	bool isOpen;

	void Start () {
		if(Equip.Unlock){
			isOpen = true;
			GetComponent<SpriteRenderer>().sprite = Img_Open;
		}else{
			GetComponent<SpriteRenderer>().sprite = Img_Close;
		}
	}

	public override void OnInputDown (){
		// Opens only once, so a chest already opened in Start never spawns a pickup.
		if(!isOpen){
			GetComponent<SpriteRenderer>().sprite = Img_Open;
			isOpen = true;
			OnOpen();
		}
	}

	void OnOpen(){
		Sound.Play("Chest");
		// The pickup is placed one unit further along negative z than the chest; the chest itself
		// doesn't set Unlock.
		GameObject GetEquip_g = Instantiate(EquipObject.gameObject, transform.position, EquipObject.transform.rotation);
		GetEquip_g.GetComponent<GetEquip>().SetEquip(Equip);
		GetEquip_g.transform.position += Vector3.back;
	}

	void Update () {
		
	}
}
