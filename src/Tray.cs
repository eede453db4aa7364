/*
 * A container Item that holds other Items at its spawn points, up to a capacity, optionally
 * limited by type name. Destroying it also destroys its contents.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class Tray : Item, IContainer
{
    [SerializeField]
    protected Transform[] spawnPoints;

    [SerializeField]
    protected bool useRandomRotation;

    [Tooltip("Типы, которые можно положить, если пусто - положить можно все")]
    [SerializeField]
    protected string[] allowedTypes;

    [SerializeField]
    protected int capacity = 3;

    protected List<Item> items = new List<Item>();

    protected bool containedItemsBlocked;


    public virtual void PlaceObject(Item item)
    {
        var pos = spawnPoints[Random.Range(0, spawnPoints.Length)];

        item.transform.position = pos.position;
        item.transform.rotation = useRandomRotation ? Quaternion.Euler(0, Random.Range(0.0f, 360.0f), 0) : pos.rotation;
        item.CurrentContainer = this;

        // Placing an item it already holds only repositions it. IsFull and IsAllowedToDrop are
        // separate checks that this method does not call.
        if (!items.Contains(item))
        {
            items.Add(item);
        }
    }

    public virtual void RemoveObject(Item item)
    {
        item.CurrentContainer = null;
        items.Remove(item);
    }

    public virtual bool IsAllowedToDrop(Item item)
    {
        // A null or empty allowedTypes accepts any type.
        return allowedTypes == null || allowedTypes.Length < 1 || allowedTypes.Contains(item.TypeName);
    }
    
    public virtual bool IsAllowedToPick()
    {
        return !containedItemsBlocked;
    }

    public virtual bool IsFull()
    {
        // capacity defaults to 3 unless set in the Inspector.
        return items.Count >= capacity;
    }

    public virtual Item[] GetContainedItems()
    {
        // Returns a new array, so callers can remove items while iterating it.
        return items.ToArray();
    }



    public override void Destroy()
    {
        base.Destroy();

        foreach (var item in items)
        {
            item.Destroy();
        }
    }
}
