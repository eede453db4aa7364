/*
 * An ingredient that, when used on an item whose type is canUseOnType, removes itself and turns
 * that item into resultItemType in resultItemState, adding resultIngraName to its info.
 */
using UnityEngine;

public class Ingredient : HandableItem, IUsable
{
    [SerializeField]
    string canUseOnType;

    [SerializeField]
    string resultItemType;
  
    [SerializeField]
    int resultItemState;
    [SerializeField]
    string resultIngraName;

    public bool CanUse(Item item)
    {
        return item.TypeName == canUseOnType;
    }

    public void Use(Item item)
    {
        Destroy();
        EventManager.TriggerEvent("ItemDestroyed");
        item.TypeName = resultItemType;
        // The target's state setter switches on statesGameObjects[resultItemState], so that index
        // must exist on the target item.
        item.CurrentState = resultItemState;
        item.info += resultIngraName;
        Tutorial.Instance.UpdateHelp(TypeName);
    }
}
