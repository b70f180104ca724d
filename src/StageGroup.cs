/*
 * Picks the next stage for a group: three regular stages, then a boss, repeating, with an
 * occasional bonus stage slipped in between.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageGroup : MonoBehaviour
{
    public string Bgm = "Go";

    public List<Data_Stage> BossStages;
    public List<Data_Stage> Stages;
    public List<Data_Stage> PlusStages;
    int StageCount = 0;

    public StageGroup NextGroup;

    bool isCurrentPlus = false;
    public float PlusRate = 0.25f;

    public Data_Stage GetNextStage()
    {
        if (PlusStages.Count > 0)
        {
            if (!isCurrentPlus)
            {
                // A bonus needs at least one regular stage since the last boss, and never comes
                // twice in a row. It does not advance StageCount.
                if (Random.Range(0f, 1f) < PlusRate && StageCount != 0)
                {
                    isCurrentPlus = true;
                    return PlusStages[Random.Range(0, PlusStages.Count)];
                }
                else
                    return GetStage();
            }
            else
            {
                isCurrentPlus = false;
                return GetStage();
            }
        }
        else
        {
            return GetStage();
        }
    }
    public Data_Stage GetStage()
    {
        // Example: from 0, three calls return regular stages, raising the count to 1, 2 and 3. The
        // fourth call returns a boss and resets the count to 0.
        if (StageCount >= 3)
        {
            StageCount = 0;
            return BossStages[Random.Range(0, BossStages.Count)];
        }
        else
        {
            StageCount++;
            return Stages[Random.Range(0, Stages.Count)];
        }
    }
    static public void ClearStageCount()
    {
		foreach(var item in GameObject.FindObjectsOfType<StageGroup>())
        {
            item.StageCount = 0;
        }
    }
}
