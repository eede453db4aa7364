/*
 * Runs the serving loop: builds a random Order, shows it on the order panel with a countdown,
 * scores what the customer receives and updates mood and money. OnEnable subscribes to named
 * EventManager events and to the checkOrderEvent of two bots. A "MakeOrder" event runs
 * CreateOrder, which starts OrderTimer. A bot's checkOrderEvent runs CheckOrder, which compares
 * the delivered items with currentOrder, switches bots, changes Mood and pays through AddMoney.
 * Setting currentOrder to null ends the timer coroutine, and Mood reaching -10 calls Lose.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Linq;

public class GameManager : MonoBehaviour {

    private static GameManager instance;

	[SerializeField]
	private GameObject buttonShowOrder;

	[SerializeField]
	private Text orderTimerText;

	[SerializeField]
	private Transform orderPanel;

	[SerializeField]
	private Transform helpPanel;

	[SerializeField]
	private Text helpText;

	[SerializeField]
	private Image helpImage;

	[SerializeField]
	private GameObject helpButton;

	[SerializeField]
	private GameObject emptyImage;

	[SerializeField]
	private GameObject bigImage;

	[SerializeField]
	private GameObject smallImage;

	[SerializeField]
	private Sprite udonSprite;

	[SerializeField]
	private Sprite sushiSprite;

	[SerializeField]
	private Sprite fishSprite;

	[SerializeField]
	private Sprite eggSprite;

	[SerializeField]
	private Sprite tomatoSprite;

	[SerializeField]
	private Sprite[] sauceSprites;

	[SerializeField]
	private Sprite[] drinkSprites;

	[SerializeField]
	private Image moodImage;

	[SerializeField]
	private Sprite[] moodSprites;

	[SerializeField]
	private Text moneyText;

	[SerializeField]
	private Transform floatingTextSpawnpoint;

	[SerializeField]
	private GameObject floatingTextPrefab;

	[SerializeField]
	private GameObject buttonHand;

	[SerializeField]
	private GameObject buttonUse;

	[SerializeField]
	private GameObject handableTrayPrefab;

	/// <summary>
	/// Each gets a fresh tray in Start, and CheckOrder refills the first one that is not full after
	/// taking a tray away.
	/// </summary>
	[SerializeField]
	private Tray[] orderTables; 

	[Header("Туториал")]
	[SerializeField]
	private string[] tutorialTexts;

	[SerializeField]
	private Sprite[] tutorialSprites;

	[Header("Боты")]
	[SerializeField]
	private BotController[] bots;

	[SerializeField]
	private Tray[] clientTables;

	[SerializeField]
	private GameObject losePanel;


	/// <summary>
	/// Last animated state, so ShowOrderPanel plays Open or Close only on a change.
	/// </summary>
	private bool orderPanelVisible;

	public Order currentOrder;

	/// <summary>
	/// Seconds left on the current order. CheckOrder counts any value above 0 as on time.
	/// </summary>
	private int orderTimer;

    private int currentStep;

	private bool helpPanelVisible;

	private int currentBot;

	private int bonusForMood;

	private int mood;


	/// <summary>
	/// Each assignment clamps to -10..10 and picks the sprite and money bonus by band: -10 loses
	/// (bonus -10), -9..-4 gives -5, -3..3 gives 0, 4..9 gives 5, and 10 gives 10. moodSprites
	/// needs five entries.
	/// </summary>
	private int Mood
	{
		get { return mood; }
		set
		{
			mood = value;

			if (mood <= -10)
			{
				mood = -10;
				moodImage.sprite = moodSprites[0];
				bonusForMood = -10;
                Lose();
			}
			else if (mood < -3)
			{
				moodImage.sprite = moodSprites[1];
				bonusForMood = -5;
			}
			else if (mood < 4)
			{
				moodImage.sprite = moodSprites[2];
				bonusForMood = 0;
			}
			else if (mood < 10)
			{
				moodImage.sprite = moodSprites[3];
				bonusForMood = 5;
			}
			else
			{
				mood = 10;
				moodImage.sprite = moodSprites[4];
				bonusForMood = 10;
			}
		}
	}

    private static int money;
    /// <summary>
    /// Static, so Start resets it to 0. Every set raises "UpdateUI", which UpdateUi writes to
    /// moneyText.
    /// </summary>
    public static int Money
	{
		get { return money; }
		set
		{
			money = value;
			EventManager.TriggerEvent("UpdateUI");
		}
	}



    /// <summary>
    /// Only looks the component up in the scene and never creates one, so it is null when none
    /// exists.
    /// </summary>
    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<GameManager>();
            }

            return instance;
        }
    }


	private void OnEnable()
	{
		EventManager.StartListening("MakeOrder", CreateOrder);
		EventManager.StartListening("ActionHandShow", ShowHandButton);
		EventManager.StartListening("ActionUseShow", ShowUseButton);
		EventManager.StartListening("ActionHandHide", HideHandButton);
		EventManager.StartListening("ActionUseHide", HideUseButton);
		EventManager.StartListening("UpdateUI", UpdateUi);
		EventManager.StartListening("Lose", Lose);

		// bots needs at least two entries; both report deliveries to CheckOrder.
		bots[0].checkOrderEvent += CheckOrder;
		bots[1].checkOrderEvent += CheckOrder;
	}

	private void OnDisable()
	{
		EventManager.StopListening("MakeOrder", CreateOrder);
		EventManager.StopListening("ActionHandShow", ShowHandButton);
		EventManager.StopListening("ActionUseShow", ShowUseButton);
		EventManager.StopListening("ActionHandHide", HideHandButton);
		EventManager.StopListening("ActionUseHide", HideUseButton);
		EventManager.StopListening("UpdateUI", UpdateUi);
		EventManager.StopListening("Lose", Lose);

		bots[0].checkOrderEvent -= CheckOrder;
		bots[1].checkOrderEvent -= CheckOrder;
	}


	// Use this for initialization
	void Start()
	{
        Debug.Log("游戏对象gameObject.name="+gameObject.name);
        // Going through the properties rather than the fields sets the neutral mood sprite and
        // refreshes the money label, since OnEnable has already subscribed UpdateUi.
        Mood = 0;
		Money = 0;
		// Undoes a pause or lose screen left at timeScale 0.
		Time.timeScale = 1;

		AudioManager.PlayMusic("GameMusic");

		foreach (var tray in orderTables)
		{
			var obj = Instantiate(handableTrayPrefab);
			tray.PlaceObject(obj.GetComponent<Item>());
		}

		// Bot 0 serves clientTables[0] and bot 1 serves clientTables[1]; only bot 0 is spawned
		// here.
		bots[0].table = clientTables[0];
		bots[1].table = clientTables[1];
		currentBot = 0;
		bots[currentBot].Spawn();

		Tutorial.Instance.tutorialSprites = tutorialSprites;
		Tutorial.Instance.tutorialTexts = tutorialTexts;
		Tutorial.Instance.helpImage = helpImage;
		Tutorial.Instance.helpText = helpText;
        Tutorial.Instance.currentStep = 0;
		Tutorial.Instance.UpdateHelp("None");
	}
	
	// Update is called once per frame
	void Update()
	{

	}


	private void UpdateUi()
	{
		moneyText.text = money.ToString();
	}

    private void CreateOrder()
    {
        currentOrder = new Order();
        currentOrder.GenerateRandom();


		Transform container = orderPanel.Find("ContainerPanel");
		// Destroy takes effect at the end of the frame, so childCount and the indexes stay stable
		// during this loop.
		for (int i = 0; i < container.childCount; i++)
		{
			Destroy(container.GetChild(i).gameObject);
		}


		//Напиток
		var drinkImage = Instantiate(bigImage);
		// drink is 0 to 4, so drinkSprites needs at least five sprites.
		drinkImage.GetComponent<Image>().sprite = drinkSprites[currentOrder.drink];
		// Passing false keeps the prefab's local layout values instead of preserving its world
		// position.
		drinkImage.transform.SetParent(container, false);

		var drinkSpacer = Instantiate(emptyImage);
		drinkSpacer.transform.SetParent(container, false);

		//Удон
		var udonImage = Instantiate(bigImage);
		udonImage.GetComponent<Image>().sprite = udonSprite;
		udonImage.transform.SetParent(container, false);

		var udonToppingImage = Instantiate(smallImage);
		if (currentOrder.udon[0] == "Egg")
		{
			udonToppingImage.GetComponent<Image>().sprite = eggSprite;
		}
		else
		{
			udonToppingImage.GetComponent<Image>().sprite = fishSprite;
		}
		udonToppingImage.transform.SetParent(container, false);
		if (currentOrder.udon.Count > 1)
		{
			var udonSauceImage = Instantiate(smallImage);
			// Sauce names map to sprites by index: Mustard is 0, Kepchuk is 1, and anything else
			// (Mayonnaise from Order) is 2.
			if (currentOrder.udon[1] == "Mustard")
			{
				udonSauceImage.GetComponent<Image>().sprite = sauceSprites[0];
			}
			else if (currentOrder.udon[1] == "Kepchuk")
			{
				udonSauceImage.GetComponent<Image>().sprite = sauceSprites[1];
			}
			else
			{
				udonSauceImage.GetComponent<Image>().sprite = sauceSprites[2];
			}
			udonSauceImage.transform.SetParent(container, false);
		}

		var udonSpacer = Instantiate(emptyImage);
		udonSpacer.transform.SetParent(container, false);

		//Суши
		var sushiImage = Instantiate(bigImage);
		sushiImage.GetComponent<Image>().sprite = sushiSprite;
		sushiImage.transform.SetParent(container, false);

		var sushiToppingImage = Instantiate(smallImage);
		if (currentOrder.sushi[0] == "Tomato")
		{
			sushiToppingImage.GetComponent<Image>().sprite = tomatoSprite;
		}
		else
		{
			sushiToppingImage.GetComponent<Image>().sprite = fishSprite;
		}
		sushiToppingImage.transform.SetParent(container, false);
		if (currentOrder.sushi.Count > 1)
		{
			var sushiSauceImage = Instantiate(smallImage);
			if (currentOrder.sushi[1] == "Mustard")
			{
				sushiSauceImage.GetComponent<Image>().sprite = sauceSprites[0];
			}
			else if (currentOrder.sushi[1] == "Kepchuk")
			{
				sushiSauceImage.GetComponent<Image>().sprite = sauceSprites[1];
			}
			else
			{
				sushiSauceImage.GetComponent<Image>().sprite = sauceSprites[2];
			}
			sushiSauceImage.transform.SetParent(container, false);
		}

		ShowOrderPanel(true);
		StartCoroutine(OrderTimer());

		Tutorial.Instance.UpdateHelp("None");
		helpButton.SetActive(true);
	}

	IEnumerator OrderTimer()
	{
		// The first tick decrements before drawing, so the label first shows 421 as 07:01 (421/60
		// = 7, 421%60 = 1).
		orderTimer = 422;
		// Ends one tick after CheckOrder sets currentOrder to null, then clears the label.
		while (currentOrder != null)
		{
			orderTimer--;

			if (orderTimer < 0)
			{
				orderTimer = 0;
			}

			// The label turns red from 30 seconds down.
			orderTimerText.color = orderTimer > 30 ? Color.white : Color.red;
			orderTimerText.text = "Time: " + (orderTimer / 60).ToString("00") + ":" + (orderTimer % 60).ToString("00");

			// WaitForSeconds follows Time.timeScale, so a pause or a loss (timeScale 0) freezes
			// the countdown.
			yield return new WaitForSeconds(1f);
		}

		orderTimerText.text = string.Empty;
	}


	private void ShowHandButton()
	{
		buttonHand.SetActive(true);
	}

	private void HideHandButton()
	{
		buttonHand.SetActive(false);
	}

	private void ShowUseButton()
	{
		buttonUse.SetActive(true);
	}

	private void HideUseButton()
	{
		buttonUse.SetActive(false);
	}


	public void ShowOrderPanel(bool show)
	{
		if (orderPanelVisible != show)
		{
			orderPanel.GetComponent<Animator>().Play(show ? "Open" : "Close");
			orderPanelVisible = show;
		}

		// The reopen button shows only while the panel is closed and an order exists.
		buttonShowOrder.SetActive(!show && currentOrder != null);
	}

	public void ShowHelpPanel(bool show)
	{
		if (helpPanelVisible != show)
		{
			helpPanel.GetComponent<Animator>().Play(show ? "Open" : "Close");
			helpPanelVisible = show;
		}
	}

	public void ButtonPause(bool pause)
	{
		Time.timeScale = pause ? 0 : 1;
	}

	public void AddMoney(int amount)
	{
		Money += amount;

		// Spawn floating text
		var floatingText = Instantiate(floatingTextPrefab, floatingTextSpawnpoint).GetComponent<FloatingText>();
		floatingText.transform.localPosition = Vector3.zero;
		floatingText.transform.localScale = Vector3.one;
		// Zero amounts, as when no tray was delivered, also show red.
		floatingText.isRed = amount <= 0;
		floatingText.text = amount.ToString();

		AudioManager.PlaySound("Buy");
	}




	//Кнопки
	public void ButtonHand()
	{
		EventManager.TriggerEvent("HandClicked");
	}

	public void ButtonUse()
	{
		EventManager.TriggerEvent("UseClicked");
	}
		

	/// <summary>
	/// Counts matches, scoring each of drink, sushi and udon at most once however many such items
	/// arrive.
	/// </summary>
	private void CheckOrder(Item[] items)
	{
		var correct = 0;
		var haveNoTray = false;
		var haveDrink = false;
		var haveSushi = false;
		var haveUdon = false;

		// An empty delivery later pays 0, though mood still changes.
		if (items.Length < 1)
		{
			haveNoTray = true;
		}

		foreach (var item in items)
		{
			// The drink matches by a type name built from its index; for example, drink 3 needs
			// TypeName "Drink3".
			if (item.TypeName == ("Drink" + currentOrder.drink) && haveDrink == false)
			{
				correct++;
				haveDrink = true;
			}
			else if (item.TypeName == "Plate" && (item as Tray).GetContainedItems().Length > 0 && haveSushi == false)
			{
				// Only the first item on the plate is checked. Its info is a space-separated
				// ingredient list, and each ordered ingredient found there adds one.
				var containedItem = (item as Tray).GetContainedItems()[0];
				var ingredients = containedItem.info.Split(' ');
				foreach (var order in currentOrder.sushi)
				{
					if (ingredients.Contains(order))
					{
						correct++;
					}
				}

				haveSushi = true;
			}
			else if (item.TypeName == "UdonReady" && haveUdon == false)
			{
				// Same matching for udon, read from the item's own info.
				var ingredients = item.info.Split(' ');
				foreach (var order in currentOrder.udon)
				{
					if (ingredients.Contains(order))
					{
						correct++;
					}
				}

				haveUdon = true;
			}
		}

		// Wanted parts minus matches. Example: sushi [Fish, Mustard] and udon [Egg] want 4 parts;
		// a correct drink, Fish and Egg give correct 3 and mistakes 1.
		var mistakes = 1 + currentOrder.sushi.Count + currentOrder.udon.Count - correct;

		Debug.Log("Match = " + correct);
		Debug.Log("Mistakes = " + mistakes);

		// Switches to the other of the two bots; the steps below act on that bot's table and make
		// that bot leave.
		currentBot = (currentBot + 1) % 2;

		var objs = bots[currentBot].table.GetContainedItems();
		// Removes and destroys the first item on that table, then puts a new tray on the first
		// order table with room. When the table is empty, nothing is replaced.
		if (objs.Length > 0)
		{
			var item = objs[0];
			bots[currentBot].table.RemoveObject(item);
			item.Destroy();

			foreach (var tray in orderTables)
			{
				if (tray.IsFull() == false)
				{
					var obj = Instantiate(handableTrayPrefab);
					tray.PlaceObject(obj.GetComponent<Item>());
					break;
				}
			}
		}

		bots[currentBot].Leave();

		ShowOrderPanel(false);

		// Настроение
		Mood += orderTimer > 0 ? 1 : -1;
		Mood += mistakes > 0 ? -mistakes : 1;

		// Монеты
		int moneyAmount = 10;
		if (!haveNoTray)
		{
			moneyAmount += currentOrder.sushi.Contains("Fish") ? 20 : 15;
			moneyAmount += currentOrder.sushi.Count > 1 ? 10 : 0;
			moneyAmount += currentOrder.udon.Contains("Fish") ? 20 : 15;
			moneyAmount += currentOrder.udon.Count > 1 ? 10 : 0;
			moneyAmount += bonusForMood;
		}
		else
		{
			moneyAmount = 0;
		}

		AddMoney(moneyAmount);

		// Ends the OrderTimer loop.
		currentOrder = null;
	}



	private void Lose()
	{
		losePanel.SetActive(true);
		// Stops scaled time, so the order countdown freezes too.
		Time.timeScale = 0;
		
		GBNHZshow.Instance.Show("lose");
	}

    public void AddMoneyString(string s)
    {
       // int.Parse throws on text that is not a whole number.
       AddMoney(int.Parse(s));
    }
}
