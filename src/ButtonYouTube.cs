/*
 * Opens one fixed YouTube channel page, with no inputs or state.
 */
using UnityEngine;

public class ButtonYouTube : MonoBehaviour {

	public void OpenUrlYouTube()
    {
        Application.OpenURL("https://www.youtube.com/user/DalveRio");
    }
}
