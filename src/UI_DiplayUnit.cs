using UnityEngine;

/// <summary>
/// A UI slot that shows the unit model of one class.
/// </summary>
public class UI_DiplayUnit : MonoBehaviour
{
    Data_Class data;
    GameObject unit;

    public Data_Class Data
    {
        get { return data; }
    }

    /// <summary>
    /// Position in the parent's anchor space, e.g. (0.5, 0.5) is its centre.
    /// </summary>
    public Vector2 Pos
    {
        set
        {
            RectTransform rect = GetComponent<RectTransform>();
            rect.anchorMin = rect.anchorMax = value;
            rect.anchoredPosition = Vector2.zero;
        }
    }

    /// <summary>
    /// Replaces the unit shown before. The copy of the class's unit keeps only its look: AllyUnit,
    /// Shadow and Projection are removed, as LoadScript does.
    /// </summary>
    public GameObject Attach(Data_Class target)
    {
        Detach();
        data = target;
        unit = Instantiate(target.BaseType.gameObject);
        unit.SetActive(true);
        unit.name = target.BaseType.name;
        unit.transform.SetParent(transform);
        unit.transform.localPosition = Vector3.zero;
        unit.transform.localScale = Vector3.one;
        Destroy(unit.GetComponent<AllyUnit>());
        Destroy(unit.GetComponent<Shadow>());
        Destroy(unit.GetComponent<Projection>());
        return unit;
    }

    /// <summary>
    /// Removes the shown unit; a slot that shows nothing stays empty.
    /// </summary>
    public void Detach()
    {
        if (unit != null) Destroy(unit);
        unit = null;
        data = null;
    }
}
