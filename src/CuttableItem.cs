using UnityEngine;

/// <summary>
/// An ingredient that the knife cuts first, such as a whole fish.
/// </summary>
public class CuttableItem : Ingredient
{
    [SerializeField]
    string cutTypeName;

    [SerializeField]
    int cutState;

    /// <summary>
    /// Gives the item its cut type and state, as Ingredient.Use does to its target.
    /// </summary>
    public void Cut()
    {
        TypeName = cutTypeName;
        CurrentState = cutState;
    }
}
