/*
 * A sauce bottle that can be used on Nori, UdonEgg or UdonFish items and is used up when applied.
 */
using UnityEngine;
using UnityEngine.Events;

public class Sauce : HandableItem, IUsable
{
    [SerializeField]
    Material material;

    [SerializeField]
    GameObject prefab;

    public bool CanUse(Item item)
    {
        return item.TypeName == "Nori" || item.TypeName == "UdonEgg" || item.TypeName == "UdonFish";
    }

    public void Use(Item item)
    {
        if (item.TypeName == "Nori")
        {
            // For Nori, a new sauce item carrying this bottle's TypeName is placed on the target,
            // so in this branch the target must be a Tray, and it gets this bottle's material.
            GameObject sauceObject = Instantiate(prefab);
            sauceObject.GetComponent<Item>().TypeName = TypeName;
            (item as Tray).PlaceObject(sauceObject.GetComponent<Item>());
            sauceObject.GetComponentInChildren<Renderer>().sharedMaterial = material;
        }
        else if ((item.TypeName == "UdonEgg") || (item.TypeName == "UdonFish"))
        {
            // For udon dishes, the sauce is only recorded by adding its name to the dish's info.
            item.info += TypeName;
        }
        Tutorial.Instance.UpdateHelp(TypeName);
        AudioManager.PlaySound("Buy", 1f);
        // The bottle removes itself after the tutorial update and sound, then announces
        // ItemDestroyed.
        Destroy();
        EventManager.TriggerEvent("ItemDestroyed");
    }
}
