using UnityEngine;

public class MenuManager : MonoBehaviour {

    [SerializeField]
    private GameObject loadingPanel;

    [SerializeField]
    private GameObject locationPrefab;

	[SerializeField]
	private string musicName;


	void OnEnable()
	{
		// Показать панель загрузки и повесить колбек события загрузки
		loadingPanel.SetActive(true);
		// Removed again in OnDisable. The panel hides on the load callback whatever its ok value.
		GBNHZinit.AddOnLoadListener(OnDataLoaded);

		// Запустить основную музыку
		AudioManager.PlayMusic(musicName);

		// Убедиться, что на всякий случай игра запущена (вдруг кнопка паузы на предыдущем вызове не работала)
		Time.timeScale = 1.0f;
	}

	void OnDisable()
	{
		// Убрать колбек события загрузки
		GBNHZinit.RemoveOnLoadListener(OnDataLoaded);
	}

	void OnDataLoaded(bool ok)
	{
		// Убрать панель загрузки
		loadingPanel.SetActive(false);
	}


    // Use this for initialization
    void Start () { 

        // Удостовериться, что localion менеджер запущен
        if (GameObject.FindGameObjectWithTag ("Location") == null)
        {
            // Created only when no object tagged "Location" exists, and kept across scene loads,
            // so returning to the menu does not duplicate it.
            GameObject o = Instantiate (locationPrefab);
            DontDestroyOnLoad (o);
        }
	}
}
