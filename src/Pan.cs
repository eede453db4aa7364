/*
 * A rice pan run by the stove. Cook starts a countdown that ticks once per second, and its
 * TypeName moves from RicePan to ReadyRicePan and then EmptyPan as the count goes negative; the
 * stove reads this name to decide whether it may stop. StopCook ends the countdown, picks which
 * state to show and spawns rice under the spawn point, and Update returns the pan to state 0 once
 * all that rice has been taken.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Pan : Item
{

    [SerializeField]
    float cookTime = 15;
    [SerializeField]
    float burnTime = 10;
    [SerializeField]
    Text timerText;
    [SerializeField]
    GameObject ricePrefab;
    [SerializeField]
    Transform spawnpointTransform;

    public bool IsBurnt { get; protected set; }
    bool isCooking;
    bool isCooked;

    public void Cook()
    {
        isCooking = true;
        StartCoroutine(CookCoroutine());
    }

    public void StopCook()
    {
        isCooking = false;
        // A burnt pan shows state 0 and any other pan shows state 3; the flags are cleared for the
        // next cook.
        CurrentState = IsBurnt ? 0 : 3;
        IsBurnt = false;
        isCooked = false;

        for (int i = 0; i < 3; i++)
        {
            GameObject o = Instantiate(ricePrefab);
            // Each grain is placed at a random point within 0.1 units of the spawn point and
            // parented to it, so Update can count the rice still left.
            o.transform.position = spawnpointTransform.position + Random.onUnitSphere * 0.1f;
            o.transform.SetParent(spawnpointTransform);
        }
    }

    IEnumerator CookCoroutine()
    {
        float t = cookTime;
        canvas.SetActive(true);
        while (isCooking)
        {
            // t drops before it is shown, so with cookTime 15 the timer first reads 14. After the
            // wait in which t reached -1 the pan becomes ReadyRicePan, and from -11 it becomes
            // EmptyPan and, with burnTime 10, IsBurnt.
            t--;
            timerText.color = t >= 0 ? Color.white : Color.red;
            timerText.text = t.ToString();
            yield return new WaitForSeconds(1f);
            // Once StopCook has run, its state and cleared flags stand.
            if (!isCooking)
                break;
            if (t < -10)
                TypeName = "EmptyPan";
            else
            if (t < 0)
                TypeName = "ReadyRicePan";
            isCooked = t < 0;
            IsBurnt = t < -burnTime;
        }
        canvas.SetActive(false);
        // The stove can start the next cook only after this one has ended.
        TypeName = "RicePan";
    }

    void Update()
    {
        // State 3 lasts only while rice children remain under the spawn point.
        if(CurrentState == 3 && spawnpointTransform.childCount < 1)
        {
            CurrentState = 0;
        }
    }
}
