/*
 * Flashes an outline image whose alpha fades from 1 to 0 over the given time, then hides it.
 * Disabling the object hides it at once. Shine does nothing while the object is inactive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FallingSystemOutLine : MonoBehaviour {

    public Image outLine;

    private void Start() {
        outLine.enabled = false;
    }

    /// <summary>
    /// 進行發亮，使用Routine可顯示亮度衰退效果
    /// </summary>
    /// <param name="time">持續時間</param>
    /// <param name="color">起始顏色</param>
    public void Shine(float time, Color color) {
        //如果還未啟動，則返回
        if (!gameObject.activeInHierarchy) return;
        // Stopping first lets a new shine restart at full alpha instead of running beside an old
        // fade.
        StopAllCoroutines();
        StartCoroutine(DoShine(time, color));
    }

    IEnumerator DoShine(float time, Color color) {
        outLine.enabled = true;
        float t = 0;
        while(t < time) {
            color.a = 1 - t / time;
            outLine.color = color;
            yield return null;
            t += BulletTime.NormalTime;
        }
        outLine.enabled = false;
    }

    private void OnDisable() {
        StopAllCoroutines();
        outLine.enabled = false;
    }
}
