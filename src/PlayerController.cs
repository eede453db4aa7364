using UnityEngine;

/// <summary>
/// The player's camera and hand: looks for the item in sight, takes and puts with the Hand button,
/// uses or activates with the Use button.
/// </summary>
public class PlayerController : MonoBehaviour
{
    [SerializeField]
    private Transform hand;

    [SerializeField]
    private float reach = 2.5f;

    private Item heldItem;

    private Item itemInSight;

    private bool handShown;

    private bool useShown;


    private void OnEnable()
    {
        EventManager.StartListening("HandClicked", HandClicked);
        EventManager.StartListening("UseClicked", UseClicked);
        EventManager.StartListening("ItemDestroyed", LetGo);
    }

    private void OnDisable()
    {
        EventManager.StopListening("HandClicked", HandClicked);
        EventManager.StopListening("UseClicked", UseClicked);
        EventManager.StopListening("ItemDestroyed", LetGo);
    }

    void Update()
    {
        RaycastHit hit;
        Item item = null;
        if (Physics.Raycast(transform.position, transform.forward, out hit, reach))
        {
            item = hit.collider.GetComponentInParent<Item>();
        }

        if (itemInSight != null && itemInSight != item)
        {
            itemInSight.Select(false, 0);
        }
        itemInSight = item;

        bool canHand = CanTake() || CanPut();
        bool canUse = CanUse() || CanActivate();
        if (itemInSight != null)
        {
            itemInSight.Select(true, canHand || canUse ? 1 : 0);
        }

        if (canHand != handShown)
        {
            handShown = canHand;
            EventManager.TriggerEvent(canHand ? "ActionHandShow" : "ActionHandHide");
        }
        if (canUse != useShown)
        {
            useShown = canUse;
            EventManager.TriggerEvent(canUse ? "ActionUseShow" : "ActionUseHide");
        }
    }

    /// <summary>
    /// With an empty hand: a handable item lying loose, or any item in a container that lets it go.
    /// </summary>
    private bool CanTake()
    {
        if (heldItem != null || itemInSight == null)
        {
            return false;
        }

        return itemInSight.CurrentContainer != null ? itemInSight.CurrentContainer.IsAllowedToPick() : itemInSight is HandableItem;
    }

    private bool CanPut()
    {
        var container = itemInSight as IContainer;
        return heldItem != null && container != null && container.IsAllowedToDrop(heldItem) && !container.IsFull();
    }

    private bool CanUse()
    {
        var usable = heldItem as IUsable;
        return usable != null && itemInSight != null && usable.CanUse(itemInSight);
    }

    private bool CanActivate()
    {
        var activatable = itemInSight as IActivatable;
        return activatable != null && activatable.CanActivate();
    }

    private void HandClicked()
    {
        if (CanTake())
        {
            heldItem = itemInSight;
            var handable = heldItem as HandableItem;
            if (handable != null)
            {
                handable.Pick(hand);
            }
            else
            {
                heldItem.CurrentContainer.RemoveObject(heldItem);
                heldItem.transform.SetParent(hand, false);
                heldItem.transform.localPosition = Vector3.zero;
            }
        }
        else if (CanPut())
        {
            heldItem.transform.SetParent(null);
            (itemInSight as IContainer).PlaceObject(heldItem);
            heldItem = null;
        }
    }

    private void UseClicked()
    {
        if (CanUse())
        {
            (heldItem as IUsable).Use(itemInSight);
        }
        else if (CanActivate())
        {
            (itemInSight as IActivatable).Activate();
        }
    }

    private void LetGo()
    {
        heldItem = null;
    }
}
