/*
 * Plays the Click sound whenever the Button on this GameObject, which RequireComponent ensures
 * exists, is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ClickSound : MonoBehaviour
{
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(
            delegate
            {
                AudioManager.PlaySound("Click", 1);
            });
    }
}
