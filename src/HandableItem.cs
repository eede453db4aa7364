using UnityEngine;

/// <summary>
/// An item that the hand can take wherever it lies: a tool, an ingredient, a sauce.
/// </summary>
public class HandableItem : Item
{
    /// <summary>
    /// Takes the item out of its container, if any, and holds it at the hand.
    /// </summary>
    public virtual void Pick(Transform handTransform)
    {
        if (CurrentContainer != null)
        {
            CurrentContainer.RemoveObject(this);
        }

        transform.SetParent(handTransform, false);
        transform.localPosition = Vector3.zero;
    }
}
