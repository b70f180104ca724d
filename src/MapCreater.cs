/*
 * Rebuilds the level scenery. Create first empties every SceneLayer under this object, then has
 * MapStyleCustom fill the layers from a MapStyle at the given width.
 */
using UnityEngine;

public class MapCreater : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
    void OnGUI()
    {

    }
    public void Create(MapStyle style,float width)
    {
        Clear();
        MapStyleCustom.MapCreate(style, width);
       
    }
    public void Clear()
    {
        SceneLayer[] layers = GetComponentsInChildren<SceneLayer>();
        foreach (SceneLayer t in layers)
        {
            for (int i = 0; i < t.transform.childCount; ++i)
            {
                // Destroy is deferred to the end of the frame, so childCount stays fixed while
                // this loop runs.
                Object.Destroy(t.transform.GetChild(i).gameObject);
            }
        }
    }
}
