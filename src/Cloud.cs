using UnityEngine;

/// <summary>
/// Marks a cloud spawned by RandomBorn.
/// </summary>
public class Cloud : MonoBehaviour {
}
