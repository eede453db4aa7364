/*
 * Drives a five-star rating widget. RateAsButton lights the first n stars, dims the rest, then
 * opens a Google Play details page, and OnDisable dims all five so the widget comes back empty.
 * starsOn[i] and starsOff[i] are the lit and dimmed looks of star i. Awake also resolves a contact
 * address from the company name into a private field.
 */
using UnityEngine;

public class RateAs : MonoBehaviour {
    /// <summary>
    /// Needs at least five entries, matched by index with starsOff, because OnDisable always
    /// touches indices 0 to 4.
    /// </summary>
    public GameObject[] starsOn;
    public GameObject[] starsOff;
    /// <summary>
    /// Awake overwrites this initial value, so an unlisted company ends up with an empty string,
    /// not this initializer.
    /// </summary>
    private string email = "contact08@mail.example";
    /// <summary>
    /// Runs each time the component or its object is disabled, so the next time the widget shows,
    /// no earlier rating is visible.
    /// </summary>
    private void OnDisable()
    {
       for (int i = 0; i < 5; i++)
        {
            starsOn[i].SetActive(false);
            starsOff[i].SetActive(true);
        }
    }

	private void Awake () {
        email = GetEmail();
	}
    /// <summary>
    /// Lowercases and trims the name but keeps inner spaces, unlike the space-stripping match in
    /// BtnUrl, so "Brine Lix" falls to default. Unlisted names, ValnoNix included, return an empty
    /// string.
    /// </summary>
    string GetEmail() {
        string _text = Application.companyName.ToLower().Trim();
        // Cases match exactly after lowercasing and trimming, so " DorsaTix " becomes "dorsatix"
        // and hits the first case.
        switch (_text)
        {
            case "dorsatix":
                _text = "contact01@mail.example";
                break;
            case "talnedex":
                _text = "contact02@mail.example";
                break;
            case "talnelor":
                _text = "contact03@mail.example";
                break;
            case "dalbevex":
                _text = "contact04@mail.example";
                break;
            case "fensazo":
                _text = "contact05@mail.example";
                break;
            case "zendevex":
                _text = "contact06@mail.example";
                break;
            case "briberio":
                _text = "contact07@mail.example";
                break;
            case "lanridor":
                _text = "contact08@mail.example";
                break;
            case "norrotec":
                _text = "support@studio09.example";
                break;
            case "fenvivo":
                _text = "contact10@mail.example";
                break;
            case "valdatix":
                _text = "contact11@mail.example";
                break;
            case "galnonor":
                _text = "contact12@mail.example";
                break;
            case "torsavia":
                _text = "contact13@mail.example";
                break;
            case "branotor":
                _text = "contact14@mail.example";
                break;
            case "ixsaro":
                _text = "contact15@mail.example";
                break;
            case "melleto":
                _text = "contact16@mail.example";
                break;
            case "calrolor":
                _text = "contact17@mail.example";
                break;
            default:
                _text = string.Empty;
                break;
        }
        return _text;
    }
    /// <summary>
    /// n is the number of stars to light and must be 0 to 5. With n = 3, indices 0 to 2 turn on and
    /// 3 to 4 turn off. A negative n makes the second loop read index -1 and throw, and an n beyond
    /// the arrays' length throws in the first loop.
    /// </summary>
    public void RateAsButton(int n)
    {
        for(int i=0; i<n; i++)
        {
            starsOn[i].SetActive(true);
            starsOff[i].SetActive(false);
        }

        for(int j=n; j<5; j++)
        {
            starsOn[j].SetActive(false);
            starsOff[j].SetActive(true);
        }

         // Every rating, even zero stars, opens the store page after the stars are updated.
         if(Application.companyName !="ValnoNix" && Application.companyName !="ValnoNix")
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.animal.simulator.tiger.game");
        } else
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.amazing.animal.simulator.tiger.game");
        }
    }
    
}
