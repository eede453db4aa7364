/*
 * Base for scene objects that can be selected, held and combined. Other components match items by
 * comparing the TypeName string, and an integer state is shown by switching on one matching child
 * object. Each item also carries a dirty flag, a free-text info string, and two sets of glow
 * objects that show a right or wrong highlight while it is selected.
 */
using UnityEngine;

public class Item : MonoBehaviour, ISelectable
{
    [Header("Подсветка")]
    [SerializeField]
    protected GameObject[] glowRightObjects;

    [SerializeField]
    protected GameObject[] glowWrongObjects;

    [Header("Разные состояния")]
    [SerializeField]
    protected GameObject[] statesGameObjects;

    [Header("GUI")]
    [SerializeField]
    protected GameObject canvas;

    [SerializeField]
    protected bool isUndestroyable;
    public bool IsUndestroyable { get { return isUndestroyable; } }

    [SerializeField]
    private string typeName;
    public string TypeName { get { return typeName; } set { typeName = value; } }

    private IContainer currentContainer;
    public IContainer CurrentContainer { get { return currentContainer; } set { currentContainer = value; } }

    private int currentState;
    public int CurrentState
    {
        get { return currentState; }
        set
        {
            // Every state object is switched off and only the one at the new index is switched on;
            // the value must be a valid index into statesGameObjects.
            currentState = value;

            foreach (var o in statesGameObjects)
            {
                o.SetActive(false);
            }
            statesGameObjects[currentState].SetActive(true);
        }
    }

    private bool isDirty;
    /// <summary>
    /// Other items add to this string with +=, recording the ingredient and sauce names applied to
    /// the item.
    /// </summary>
    public string info;

    public virtual bool IsDirty()
    {
        return isDirty;
    }

    public virtual void Clean()
    {
        isDirty = false;
    }

    public virtual void Unclean()
    {
        isDirty = true;
    }

    protected virtual void Glow(bool isGlow, bool isRight = true)
    {
        // Right objects light only when glowing and right, wrong objects only when glowing and not
        // right; with isGlow false both sets go off.
        foreach (var o in glowRightObjects)
        {
            o.SetActive(isGlow && isRight);
        }

        foreach (var o in glowWrongObjects)
        {
            o.SetActive(isGlow && !isRight);
        }
    }

    public void Select(bool isSelected, int isRight)
    {
        // Any nonzero isRight counts as right, so Select(true, 0) shows the wrong highlight and
        // Select(false, x) clears both.
        Glow(isSelected, isRight != 0);
    }

    public virtual void Destroy()
    {
        // Destroys the whole GameObject, not just this component.
        Destroy(gameObject);
    }
}
