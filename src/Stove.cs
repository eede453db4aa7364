/*
 * A stove with two modes, chosen by whether a Pan is assigned. With a pan, Activate toggles that
 * pan's Cook and StopCook; with no pan, it cooks the udon bowl that is the first contained item on
 * a timer and finishes it without further input. CanActivate gates each toggle, and every Activate
 * call sets the on and off button objects to match IsActivated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Stove : Tray, IActivatable
{
    [SerializeField]
    Pan pan;

    [SerializeField]
    GameObject offButton;
    [SerializeField]
    GameObject onButton;
    [SerializeField]
    Text timerText;

    /// <summary>
    /// Controls only the udon timer loop; rice timing is kept by the pan.
    /// </summary>
    bool isCooking;
    bool IsActivated { get; set; }

    public bool CanActivate()
    {
        if (pan != null)
        {
            // Rice can start only while idle and stop only once the pan reports ReadyRicePan or EmptyPan.
            if ((pan.TypeName == "RicePan" && !IsActivated) || 
                    ((pan.TypeName == "ReadyRicePan" || pan.TypeName == "EmptyPan") && IsActivated))
            {
                return true;
            }
        }
        else
        {
            // With no pan, only the first contained item counts, an empty stove can't be switched
            // on, and running udon can't be switched off.
            return (items.Count > 0 && (items[0].TypeName == "UdonEgg" || items[0].TypeName == "UdonFish") && !IsActivated);
        }

        return false;
    }

    public void Activate()
    {
        if(pan != null)
        {
            if (IsActivated)
            {
                pan.StopCook();
                IsActivated = false;
                Tutorial.Instance.UpdateHelp("Stove");
            }
            else
            {
                pan.Cook();
                IsActivated = true;
            }
            AudioManager.PlaySound("Buy", 1f);
            AudioManager.PlaySound("Rice", transform.position, 1f);
        }
        else
        {
            if (items.Count > 0)
            {
                if ((items[0].TypeName == "UdonEgg" || items[0].TypeName == "UdonFish"))
                {
                    if (!IsActivated)
                    {
                        isCooking = true;
                        IsActivated = true;
                        StartCoroutine(CookCoroutine());
                        // Set for the whole udon cook and cleared by CookCoroutine when it ends.
                        containedItemsBlocked = true;
                        Tutorial.Instance.UpdateHelp("Stove");
                        AudioManager.PlaySound("Udon", transform.position, 1f);
                    }
                }
            }
        }
        // This runs on every call, even one that changed nothing, so the buttons always match
        // IsActivated.
        onButton.SetActive(IsActivated);
        offButton.SetActive(!IsActivated);

    }

    IEnumerator CookCoroutine()
    {
        // Starting from 10 and dropping each second, t reaches -1 after about 11 seconds; items[0]
        // then becomes UdonReady in state 5 and the loop stops.
        float t = 10;
        canvas.SetActive(true);
        while (isCooking)
        {
            t--;
            timerText.color = t >= 0 ? Color.white : Color.red;
            timerText.text = t.ToString();
            yield return new WaitForSeconds(1f);
            if (t < 0)
            {
                items[0].TypeName = "UdonReady";
                items[0].CurrentState = 5;
                isCooking = false;
            }
        }
        // No Activate call ends udon cooking, so the coroutine resets the buttons, IsActivated and
        // the block itself.
        onButton.SetActive(false);
        offButton.SetActive(true);
        IsActivated = false;
        canvas.SetActive(false);
        containedItemsBlocked = false;
    }
}
