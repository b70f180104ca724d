/*
 * Spins about world Z at Speed turns per unscaled second, ignoring timeScale.
 */
using UnityEngine;

public class UI_Rotation : MonoBehaviour
{
    public float Speed;
    void Start()
    {
    }
    
    void Update()
    {
        transform.Rotate(Vector3.forward * 360 * Time.unscaledDeltaTime * Speed, Space.World);
    }
   
}
