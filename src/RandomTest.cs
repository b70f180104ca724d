/*
 * At Start, draws a million integers from Random.Range(0, 10) and logs the count in each bucket,
 * so the spread across 0–9 can be seen.
 */
using UnityEngine;

public class RandomTest : MonoBehaviour {

    int[] ls = new int[10];

    private void Start() {
        for (int i = 0; i < 1000000; i++)
        {
            ls[Random.Range(0, ls.Length)]++;
        }
        for (int i = 0; i < ls.Length; i++)
        {
            Debug.Log(i + ":" + ls[i]);
        }
    }

    private void Update() {

    }
}
