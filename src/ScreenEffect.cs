/*
 * Fades the screen in or out with a 16 by 9 grid of solid sprites whose fades are staggered. The
 * static methods use the instance that stores itself in Start, so Start must have run first.
 * Create replaces any current grid and gives each cell a duration that grows with its place in the
 * grid. Update lowers each cell's timer and sets its alpha from it. FadeIn goes from see-through
 * to opaque. FadeOut goes from opaque to clear, destroys each cell as its timer ends, and disables
 * the camera after the full time.
 */
using UnityEngine;
using System.Collections.Generic;
public class ScreenEffect : MonoBehaviour
{

	static ScreenEffect main ; 


    public Color SolidColor = Color.black;

    static List<ScreenEffectSolid> objs = new List<ScreenEffectSolid>();
	// Use this for initialization
	void Start()
	{
		main = this	;
	}

    static void Create(int x, int y, float time,Color c)
    {
        // The previous cells are destroyed first, so a new fade replaces one that is still
        // running.
        Clear();
        Sprite Solid = Resources.Load<Sprite>("Art2D/UI/Solid");

        GameObject SolidPrefabs = new GameObject(@"solid");

        SpriteRenderer Renderer = SolidPrefabs.AddComponent<SpriteRenderer>();
        Renderer.sprite = Solid;

        int allLength = x * y;
        int num = 1;
        for (int Iy = 0; Iy < y; Iy++)
        {
            for (int Ix = 0; Ix < x; Ix++)
            {
                GameObject TempSolid = Instantiate(SolidPrefabs);
                TempSolid.layer = 31;
                // The grid covers 1.2 times the screen's world size, split evenly into cells, and
                // is laid out from the world origin.
                Vector2 Size = ViewInfo.ScreenWorldSize * 1.2f;
                Vector3 size = new Vector3(Size.x / x, Size.y / y, 1);
                TempSolid.transform .localScale = size;
                TempSolid.transform.position = new Vector3(size.x* Ix, size.y * Iy, -99);

                // Cell n of 144 gets time/144*n. With a time of 2, the first cell lasts about
                // 0.014 s and the last the full 2 s, so the fade sweeps row by row.
                objs.Add(new ScreenEffectSolid(TempSolid, time / allLength * num));

                TempSolid.GetComponent<SpriteRenderer>().color = c;
                num++;
            }
        }

        // The template object only serves as a source for Instantiate and is removed once the grid
        // is built.
        Destroy(SolidPrefabs);
    }

    public static void FadeIn(float time)
    {

		// Cancelling here stops a pending CloseCamera from an earlier fade-out from switching off
		// the camera during the new fade.
		main.CancelInvoke ();

		main.GetComponent<Camera> ().enabled = true;
        // Color.clear is only the starting colour; Update overwrites it with SolidColor and the
        // computed alpha.
        Create(16, 9, time,Color.clear);
    }

    public static void FadeOut(float time)
    {


		main.CancelInvoke ();

		main.GetComponent<Camera> ().enabled = true;
        Create(16, 9, time, main.SolidColor);
      
        foreach(ScreenEffectSolid E in objs)
        {
            // Fade-out cells count down from full alpha to zero.
            E.time = E.MaxTime;
            E.isFadeIn = false;
        }

		main.Invoke ("CloseCamera", time);
    }

    static void Clear()
    {
        foreach(ScreenEffectSolid E in objs)
        {
            Destroy(E.solid);
        }
        objs.Clear();
    }


	// Update is called once per frame
	void Update()
	{
        foreach(ScreenEffectSolid E in objs){

            E.time -= Time.deltaTime;

            Color c = SolidColor;
            if (E.isFadeIn)
            {
				// Alpha rises from 0 as time falls. Fade-in cells are never destroyed here and
				// stay in place once opaque.
				c.a = 1 - E.time / E.MaxTime;
                E.solid.GetComponent<SpriteRenderer>().color = c;

            }
            else
            {

                c.a = E.time / E.MaxTime;
                if (E.time <= 0)
                {
                    // Destroyed cells remain in objs until the next Clear. Their time stays at or
                    // below 0, so their renderer is not touched again.
                    Destroy(E.solid);

                }
                else
                {
                    
                    E.solid.GetComponent<SpriteRenderer>().color = c;

                }




            }
           
        }
	}

	void CloseCamera(){
		GetComponent<Camera> ().enabled = false;
	}

    public class ScreenEffectSolid{
        public GameObject solid;
        public float time;
        public float MaxTime;
        public bool isFadeIn = true;
        
        public ScreenEffectSolid(GameObject s, float t){
            solid = s;
            MaxTime = time = t;
        }
    }

}
