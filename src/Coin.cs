/*
 * Drives one dropped coin: it is tossed up, spins and stays within the stage's x range. It becomes
 * collectable after 0.85 s and drifts toward the nearest living ally. On reaching that ally it
 * credits Value through OnGetMoney, plays a sound and destroys itself.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
    bool isGetable;
    AllyUnit MagTarget;

    public int Value = 1;

    public void Cast()
    {
        // Random sideways tilt with a fixed upward part, at a force of 9 to 16.
        Vector3 dir = new Vector3(Random.Range(-1f, 1f), 1, 0);
        float force = Random.Range(9f, 16f);
        GetComponent<Projection>().AddForce(dir, force, force, 0);

        Invoke("Getable", 0.85f);

        transform.eulerAngles = Vector3.up * Random.Range(0f, 360f);
    }

    void Getable()
    {
        isGetable = true;
    }

    void GetCoin()
    {
        // A coin reaching an ally too early is not collected; Magnetic retries every frame.
        if (!isGetable) return;


        OnGetMoney.Main(Value);
        Sound.Play("Coin", transform.position);
        Destroy(gameObject);
    }

    void Update()
    {//金幣旋轉
        Vector3 pos = transform.position;
        float right = Game.main.Stage.Length;

        // Clamps x between 0 and the stage Length every frame.
        if (pos.x < 0) pos.x = 0;
        else if (pos.x > right) pos.x = right;
        transform.position = pos;

        transform.Rotate(Vector3.up * 180 * Time.deltaTime);
        Magnetic();
    }

    void Magnetic()
    {//金幣磁性
        if (Game.isGameOver) return;

        // A new target is picked when none is set or it died. The coin does not move that frame.
        if (MagTarget == null || MagTarget.isDead)
        {
            MagTarget = GetUnit();
        }
        else
        {
            Vector3 pos = MagTarget.transform.position + Vector3.up * 0.5f;
            Vector3 dir = pos - transform.position;
            dir.z = 0;

            // Moves 5 units per second toward a point 0.5 above the ally, ignoring z.
            dir = dir.normalized * 5f * Time.deltaTime;
            transform.position += dir;

            // Distance is measured in 2D, so z never blocks pickup.
            if (Vector2.Distance(transform.position, pos) < 0.25f) GetCoin();
        }
    }

    AllyUnit GetUnit()
    {
        AllyUnit Target = null;
        // Returns null when every ally is dead, so Magnetic retries next frame.
        float maxDistance = 99999;

        foreach (AllyUnit unit in Allys.Units)
        {
            if (!unit.isDead)
            {
                float dis = Vector3.Distance(unit.transform.position, transform.position);
                if (dis < maxDistance)
                {
                    Target = unit;
                    maxDistance = dis;
                }
            }
        }

        return Target;
    }
}
