/*
 * A handheld knife that plays a sound when picked up and cuts items whose type is listed in
 * availableTypes, as long as they are CuttableItem instances.
 */
using System.Linq;
using UnityEngine;

public class Knife : HandableItem, IUsable
{
    [SerializeField]
    string[] availableTypes;

    public override void Pick(Transform handTransform)
    {
        base.Pick(handTransform);
        AudioManager.PlaySound("Knife", 1f);
    }

    public bool CanUse(Item item)
    {
        // Both checks must pass: a null list rejects everything, and a listed type name on an item
        // that is not a CuttableItem is still rejected.
        if (availableTypes != null &&
            availableTypes.Contains(item.TypeName))
        {
            CuttableItem cuttableItem = item as CuttableItem;
            return cuttableItem != null;
        }
        else
        {
            return false;
        }
    }
    
    public void Use(Item item)
    {
        // When CanUse has returned true the cast succeeds; otherwise the call does nothing.
        CuttableItem cuttableItem = item as CuttableItem;
        if (cuttableItem != null)
        {
            cuttableItem.Cut();
            AudioManager.PlaySound("Buy", 1f); 
        }
    }
}
