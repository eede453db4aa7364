using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tutorial hints: the help panel shows the text and picture of the current step.
/// </summary>
public class Tutorial
{
    private static Tutorial instance;
    public static Tutorial Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new Tutorial();
            }

            return instance;
        }
    }

    public string[] tutorialTexts;
    public Sprite[] tutorialSprites;
    public Text helpText;
    public Image helpImage;
    public int currentStep;

    /// <summary>
    /// Any name other than "None" moves one step on first. Past the last step the last one stays.
    /// </summary>
    public void UpdateHelp(string name)
    {
        if (name != "None" && currentStep < tutorialTexts.Length - 1)
        {
            currentStep++;
        }

        helpText.text = tutorialTexts[currentStep];
        helpImage.sprite = tutorialSprites[currentStep];
    }
}
