/*
 * Drives a character's look and its timed animator flags. On start it fetches a baked paper doll,
 * either a named preset or a custom doll from three part names. It then shows the base face and
 * shows or hides the equipment renderers with fitting textures. Faces can be swapped for a while
 * before returning to BaseFace. Each frame, pending bool timers count down, expired bools are
 * cleared, and the animator speed is set to the highest pending speed.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnitSkin : MonoBehaviour
{
    /// <summary>
    /// One timed animator bool: its name, the seconds left, and the animator speed wanted while it
    /// is pending.
    /// </summary>
    public class AnimationBack
    {
        public string name;
        public float time;
        public float speed;
        public AnimationBack(string _name ,float _time ,float _speed)
        {
            name = _name;
            time = _time;
            speed = _speed;
        }
    }
	public Renderer FaceTarget;
    public Renderer Hand_L;
    public Renderer Hand_R;
    public Renderer Wing_L;
    public Renderer Wing_R;
    public Renderer Scarf_Neck;
    public Renderer Scarf_Back;
    public Renderer Tail;

	PaperDoll paperDoll;

	public string PaperDollName = "Chick";

	public string BaseFace = "Base";

	public string Custom_Base = "None";
	public string Custom_Head = "None";
	public string Custom_Body = "None";

	public string Equip_WeaponL = "None";
	public string Equip_WeaponR = "None";
	public string Equip_Wind = "None";
	public string Equip_Scarf = "None";
    public string Equip_Tail = "None";

    List<AnimationBack> AniBackList = new List<AnimationBack>();
    /// <summary>
    /// Reused each frame to collect expired entries, so nothing is removed from AniBackList while
    /// it is being walked by index.
    /// </summary>
    List<AnimationBack> del = new List<AnimationBack>();

    /// <summary>
    /// Looked up on every access. It is null when the object has no Animator, and each caller
    /// checks for that.
    /// </summary>
    Animator animator
	{
		get{ return GetComponent<Animator>(); }
	}
	void Start()
	{
		if (PaperDollName == "None")
			return;

		if (PaperDollName == "Custom")
		{
			// The custom doll's cache key joins Custom_Base, Custom_Body and Custom_Head in that
			// order.
			paperDoll = PaperDollSystem.GetDoll(Custom_Base, Custom_Body,Custom_Head);
		}
		else
		{
			paperDoll = PaperDollSystem.GetDoll(PaperDollName);
		}

        SetFace(BaseFace);
        SetEquip();
	}

    public void SetFace(string face,float time)
    {
        // Cancelling the pending BackFace first means only the latest timed face sets the return
        // time. Example: calls of 2 s and then 1 s revert 1 s after the second call.
        CancelInvoke("BackFace");
        SetFace(face);
        Invoke("BackFace", time);
    }
    void BackFace()
    {
        SetFace(BaseFace);
    }
    public void SetFace(string face)
    {
        // Does nothing before Start has loaded a doll, or when the doll has no face with that
        // name.
        if (paperDoll == null)
            return;
        var tex = paperDoll[face];
        if (tex != null)
        {
            FaceTarget.material.mainTexture = tex;
        }
    }
    public void SetBaseFace(string face)
    {
        // Changing BaseFace also changes what a pending timed face returns to.
        BaseFace = face;
        SetFace(face);
    }
    public void SetAnimationFloat(string FloatName, float val)
    {
        if (animator == null)
            return;
        animator.SetFloat(FloatName, val);
    }
    public void SetAnimationBool(string BoolName)
    {
        // Time 0 sets the bool with no timer, so it stays true until something else clears it.
        SetAnimationBool(BoolName, 0, 0);
    }
    public void SetAnimationBool(string BoolName,float time)
    {
        SetAnimationBool(BoolName, time, 1);
    }
    public void SetAnimationBool(string BoolName, float time, float speed)
    {
        // On an inactive object the call is ignored and the bool is not set.
        if (animator == null || !gameObject.activeInHierarchy)
            return;
        animator.SetBool(BoolName, true);
        // A new call replaces any pending timer for the same bool. Example: a bool set for 1 s and
        // then again with time 0 loses its timer and stays on.
        AniBackList.RemoveAll(item => item.name == BoolName);
        if(time != 0)
            AniBackList.Add(new AnimationBack(BoolName, time,speed));
    }

    void CheckAnimationBack()
    {
        if (animator == null)
            return;
        del.Clear();
        float speedMax = 0;
        for (int i = 0; i < AniBackList.Count; i++)
        {
            AnimationBack item = AniBackList[i];
            item.time -= Time.deltaTime;
            if (item.time <= 0)
            {
                animator.SetBool(item.name, false);
                del.Add(item);
            }
            // Speed counts for every entry, including ones expiring this frame. Example: pending
            // speeds 1.5 and 2 give animator speed 2, and with no entries the speed falls back to
            // 1.
            speedMax = Mathf.Max(speedMax, item.speed);
        }
        for (int i = 0; i < del.Count; i++)
        {
            AniBackList.Remove(del[i]);
        }
        if (speedMax != 0)
        {
            animator.speed = speedMax;
        }
        else
        {
            animator.speed = 1;
        }
    }

    void SetEquip()
    {
		// The nested if takes the else, so a null Hand_L skips both branches. Hand_R works the
		// same way.
		if(Hand_L != null)
		if (Equip_WeaponL != "None")
		{
            // The name must match a fitting asset, since PaperDollFitting.Get returns null
            // otherwise.
            Hand_L.material.mainTexture = PaperDollFitting.Get(Equip_WeaponL).texture;
            Hand_L.gameObject.SetActive(true);
		}
		else
		{
            Hand_L.gameObject.SetActive(false);
		}

		if (Hand_R != null)
		if (Equip_WeaponR != "None")
		{
            Hand_R.material.mainTexture = PaperDollFitting.Get(Equip_WeaponR).texture;
            Hand_R.gameObject.SetActive(true);
		}
		else
		{
            Hand_R.gameObject.SetActive(false);
		}

		// Scarf and wing textures go to both renderers of the pair; a null renderer in the pair is
		// skipped.
		if (Equip_Scarf != "None")
        {
            if (Scarf_Back != null)
            {
                Scarf_Back.material.mainTexture = PaperDollFitting.Get(Equip_Scarf).texture;
                Scarf_Back.gameObject.SetActive(true);
            }

            if (Scarf_Neck != null)
            {
                Scarf_Neck.material.mainTexture = PaperDollFitting.Get(Equip_Scarf).texture;
                Scarf_Neck.gameObject.SetActive(true);
            }
        }
		else
		{
            if (Scarf_Back != null)
                Scarf_Back.gameObject.SetActive(false);
            if (Scarf_Neck != null)
                Scarf_Neck.gameObject.SetActive(false);
        }

		if (Equip_Wind != "None")
        {
            if (Wing_L != null)
            {
                Wing_L.material.mainTexture = PaperDollFitting.Get(Equip_Wind).texture;
                Wing_L.gameObject.SetActive(true);
            }

            if (Wing_R != null)
            {
                Wing_R.material.mainTexture = PaperDollFitting.Get(Equip_Wind).texture;
                Wing_R.gameObject.SetActive(true);
            }
		}
		else
		{
            if (Wing_L != null)
                Wing_L.gameObject.SetActive(false);
            if (Wing_R != null)
                Wing_R.gameObject.SetActive(false);
		}

        if (Tail != null)
        {
            if(Equip_Tail != "None")
            {
                Tail.material.mainTexture = PaperDollFitting.Get(Equip_Tail).texture;
                Tail.gameObject.SetActive(true);
            }
            else
            {
                Tail.gameObject.SetActive(false);
            }
        }
	}


    void Update()
    {
        // The timers use Time.deltaTime, so they follow the game's time scale.
        CheckAnimationBack();
    }
}
