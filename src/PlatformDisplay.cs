/*
 * Keeps this object active only when the running platform is in PlatfromList, checked once at
 * Start. An empty list hides it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlatformDisplay : MonoBehaviour
{
    public List<RuntimePlatform> PlatfromList;
    void Start()
    {
        bool isShow = false;
        foreach (var platform in PlatfromList)
        {
            if (Application.platform == platform)
            {
                isShow = true;
                break;
            }
        }
        this.gameObject.SetActive(isShow);
    }
}
