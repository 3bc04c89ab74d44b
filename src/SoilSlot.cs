/*
 * Holds one soil slot's growth state, which GardeningManager steps through. Once startTimer is
 * set, Update counts past 10 seconds and then sets seedDone.
 */
using UnityEngine;

public class SoilSlot : MonoBehaviour
{
    public int id;
    public bool digged;
    public bool gotSeed;
    public bool gotWater;
    public bool plantOnProgress;
    public int seedType;
    public bool seedDone;

    public bool startTimer;
    float timer;

    // Update is called once per frame
    void Update()
    {
        if (startTimer)
        {
            timer += Time.deltaTime;

            if (timer > 10)
            {
                timer = 0;
                startTimer = false;
                seedDone = true;
            }
        }
    }

    public void Reset()
    {
        digged = false;
        gotSeed = false;
        gotWater = false;
        plantOnProgress = false;
        // -1 marks a slot with no seed, outside the 1 to 4 seed types.
        seedType = -1;
        seedDone = false;
    }
}
