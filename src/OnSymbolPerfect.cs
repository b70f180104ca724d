/*
 * Keeps a streak of perfect symbols: each perfect adds one, and any other result or Reset returns
 * it to zero.
 */
using UnityEngine;

public class OnSymbolPerfect : MonoBehaviour
{
    static int count = 0;
    public static void Main(bool isPerfect)
    {
        if(isPerfect)
        {
            count += 1;
        }
        else
        {
            count = 0;
        }
    }

    public static void Reset()
    {
        count = 0;
    }
}
