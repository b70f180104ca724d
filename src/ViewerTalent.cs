/*
 * An empty UI_View subclass whose Start and Update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ViewerTalent : UI_View
{
    void Start()
    {
        
    }
    
    void Update()
    {
    
    }
    
}
