/*
 * Builds a row of four blacked-out silhouettes near the bottom-right corner and makes them play
 * "Attack" one after another in a loop. NextJump chooses the next index and raises isJump; Update
 * answers the flag by starting the animation and scheduling NextJump with Invoke, so each drives
 * the other.
 */
using UnityEngine;
public class LoadScript : MonoBehaviour {
    private int NowCount;
    public GameObject[] Chick = new GameObject[0];
    private GameObject NowChick;
    public bool isJump;
    // Use this for initialization
    void Start () {
        Init();
    }
    private void Init(){
        Chick = new GameObject[4];
        Chick[0] = CreatHero(MainData.Hero);
        Chick[1] = CreatChick(MainData.Hero);
        Chick[2] = CreatChick(MainData.Hero);
        Chick[3] = CreatChick(MainData.Hero);
        SetPosition();
        NextJump();
    }
    private GameObject CreatHero(Data_Class data){
        GameObject Child = Instantiate(data.BaseType.gameObject);
        Child.SetActive(true);
        Child.hideFlags = HideFlags.None;
        UnitSkin _scr = Child.GetComponent<UnitSkin>();
        _scr.Equip_WeaponL = "None";
        Child.name = data.BaseType.name;
        Child.transform.SetParent(transform);
        Child.transform.localScale = Vector3.one;
        Destroy(Child.GetComponent<AllyUnit>());
        Destroy(Child.GetComponent<Shadow>());
        Destroy(Child.GetComponent<Projection>());
        // Only direct children are tinted; Renderer.material gives each renderer its own instance,
        // so the prefab's material keeps its color.
        foreach (Transform _part in Child.GetComponent<Transform>()) {
            if(_part.gameObject.GetComponent<Renderer>() != null && _part.gameObject.GetComponent<Renderer>().material != null){
            _part.gameObject.GetComponent<Renderer>().material.color = Color.black;
            }
        }
        return Child;
    }
    private GameObject CreatChick(Data_Class data){
        GameObject Child = Instantiate(data.BaseType.gameObject);
        Child.SetActive(true);
        Child.hideFlags = HideFlags.None;
        UnitSkin _scr = Child.GetComponent<UnitSkin>();
        _scr.Equip_WeaponL = "None";
        _scr.Custom_Base = "Chick";
        Child.name = "Chick";
        Child.transform.SetParent(transform);
        Child.transform.localScale = new Vector3(0.6f,0.6f,0.6f);
        Destroy(Child.GetComponent<AllyUnit>());
        Destroy(Child.GetComponent<Shadow>());
        Destroy(Child.GetComponent<Projection>());
        foreach (Transform _part in Child.GetComponent<Transform>()) {
            if(_part.gameObject.GetComponent<Renderer>() != null && _part.gameObject.GetComponent<Renderer>().material != null){
            _part.gameObject.GetComponent<Renderer>().material.color = Color.black;
            }
        }
        return Child;
    }
    private void SetPosition(){
        int i = 0;
        // Screen sizes are ints, so these divide as integers: on 1920x1080, StartX = 1920 - 213 =
        // 1707 and StartY = 54.
        float StartX = Screen.width - Screen.width / 9;
        float StartY = Screen.height / 20;

        for(int j =0; j < Chick.Length; j++){
            GameObject NewChick = Chick[j];
            if(j == 0){
                NewChick.transform.position = new Vector3(Camera.main.ScreenToWorldPoint(new Vector3(StartX, StartY,0)).x + 0.3f, Camera.main.ScreenToWorldPoint(new Vector3(StartX, StartY,0)).y ,0);
            }else{
                // Since i equals j here, the copies sit 0.8, 1.6 and 2.4 world units left of the
                // anchor, while index 0 sits 0.3 to its right.
                NewChick.transform.position = new Vector3(Camera.main.ScreenToWorldPoint(new Vector3(StartX, StartY,0)).x - (i * 0.8f), Camera.main.ScreenToWorldPoint(new Vector3(StartX, StartY,0)).y,0);
            }
            i ++;

        }
    }
    private void NextJump(){
        Debug.Log(NowCount);
        // NowCount starts at 0, so the first call moves to index 1, and the hero at index 0 only
        // takes its turn after index 3 wraps around.
        if(NowCount >= Chick.Length - 1)
        {
            NowCount = 0;
        }else{
            NowCount ++;
        }
        if(NowChick){
            CancelInvoke();
            NowChick.GetComponent<Animator>().SetBool("Attack",false);
        }
        NowChick = Chick[NowCount];
        isJump = true;
    }
    // Update is called once per frame
    void Update () {
        if(isJump){
            isJump = false;
            // With no clip on layer 0 the counter is reset, and the cycle restarts from index 1.
            if(NowChick.GetComponent<Animator>().GetCurrentAnimatorClipInfo(0).Length ==0){
                NowCount = 0;
                NextJump();
            }else{
                NowChick.GetComponent<Animator>().SetBool("Attack",true);
                if(NowCount == Chick.Length - 1){
                    // The delay is the number of clips on layer 0, not a clip length: with one
                    // clip the last object waits 1 second and the others 0.1; the float cast keeps
                    // 1/10 from becoming 0.
                    Invoke("NextJump",NowChick.GetComponent<Animator>().GetCurrentAnimatorClipInfo(0).Length);
                }else{
                    Invoke("NextJump",(float)NowChick.GetComponent<Animator>().GetCurrentAnimatorClipInfo(0).Length / 10);
                }
            }
        }

    }
}
