/*
 * Sends the player to a Google Play page picked from the build's company name: a developer listing
 * or a single game's details page. The isMoreGames flag on each component instance decides which
 * of the two kinds of page OpenGameURL opens. The choice is worked out again from
 * Application.companyName on every call, so nothing is cached and there is no setup order to
 * follow.
 */
using UnityEngine;

/// <summary>
/// The only state is the inspector flag, so several buttons in one scene can use this script with
/// different flag values.
/// </summary>
public class BtnUrl : MonoBehaviour {
    /// <summary>
    /// When true, OpenGameURL looks up a developer listing by company name. When false, it opens
    /// one of two game details pages.
    /// </summary>
    public bool isMoreGames;
    /// <summary>
    /// Opens at most one URL per call through Application.OpenURL. Since it reads only isMoreGames
    /// and Application.companyName, repeated calls open the same page.
    /// </summary>
    public void OpenGameURL()
    {
        // The else-if chain tests names in order, strips spaces again for each test, and stops at
        // the first match. For example, "Torro Vik" becomes "TorroVik" and reaches only the last
        // branch after every earlier name fails. Developer ids that contain spaces are written in
        // the query string with + or %20, so the store receives each one as a single parameter
        // value.
        if (isMoreGames)
        {
            // The publisher is matched on Application.companyName with every space removed, so
            // "Elvi Dor" matches, but case still counts. A name with no branch opens nothing. Some
            // names lead to a different developer id: ValnoNix opens TalneLor's page, and ValdaBex
            // shares BribeRio's.
            if (Application.companyName.Replace(" ", string.Empty) == "ValnoNix"){Application.OpenURL ("https://play.google.com/store/apps/developer?id=TalneLor");}
            else if (Application.companyName.Replace(" ", string.Empty) == "FensaZo") { Application.OpenURL("https://play.google.com/store/apps/developer?id=FensaZo"); }
            else if (Application.companyName.Replace(" ", string.Empty) == "TalneDex") { Application.OpenURL("https://play.google.com/store/apps/developer?id=Games%20Arcade"); }
            else if (Application.companyName.Replace(" ", string.Empty) == "DalbeVex") { Application.OpenURL("https://play.google.com/store/apps/developer?id=Trigger+Team"); }
            else if (Application.companyName.Replace(" ", string.Empty) == "LANRIDOR") { Application.OpenURL("https://play.google.com/store/apps/developer?id=LANRIDOR"); }
            else if (Application.companyName.Replace(" ", string.Empty) == "DorsaTix") { Application.OpenURL("https://play.google.com/store/apps/developer?id=DorsaTix"); }
            else if (Application.companyName.Replace(" ", string.Empty) == "TalneLor") { Application.OpenURL("https://play.google.com/store/apps/developer?id=TalneLor"); }
            else if (Application.companyName.Replace(" ", string.Empty) == "ZendeVex") { Application.OpenURL("https://play.google.com/store/apps/developer?id=ZendeVex"); }
            else if (Application.companyName.Replace(" ", string.Empty) == "BribeRio" || Application.companyName.Replace(" ", string.Empty) == "ValdaBex") { Application.OpenURL("https://play.google.com/store/apps/developer?id=BribeRio"); }
            else if (Application.companyName.Replace(" ", string.Empty) == "NorroTec") { Application.OpenURL("https://play.google.com/store/apps/developer?id=Taiga+Games"); }
            else if (Application.companyName.Replace(" ", string.Empty) == "ValdaTix") { Application.OpenURL("https://play.google.com/store/apps/developer?id=Cartoon+World+Games"); }
            else if (Application.companyName.Replace(" ", string.Empty) == "FenviVo") { Application.OpenURL("https://play.google.com/store/apps/developer?id=Big+Mad+Games"); }
            else if (Application.companyName.Replace(" ", string.Empty) == "GalnoNor") { Application.OpenURL("https://play.google.com/store/apps/developer?id=Pixel+Island"); }
            else if (Application.companyName.Replace(" ", string.Empty) == "TorsaVia") { Application.OpenURL("https://play.google.com/store/apps/developer?id=Super+Sport+Team"); }
            else if (Application.companyName.Replace(" ", string.Empty) == "BranoTor") { Application.OpenURL("https://play.google.com/store/apps/developer?id=World+of+Cubes"); }
            else if (Application.companyName.Replace(" ", string.Empty) == "IxdaLix") { Application.OpenURL("https://play.google.com/store/apps/developer?id=Fair+Casino+Games"); }
            else if (Application.companyName.Replace(" ", string.Empty) == "IxsaRo") { Application.OpenURL("https://play.google.com/store/apps/developer?id=Wild+Animals+Life"); }
            else if (Application.companyName.Replace(" ", string.Empty) == "CalroLor") { Application.OpenURL("https://play.google.com/store/apps/developer?id=CalroLor"); }
            else if (Application.companyName.Replace(" ", string.Empty) == "MelleTo") { Application.OpenURL("https://play.google.com/store/apps/developer?id=Life+Sim+Games"); }
            else if (Application.companyName.Replace(" ", string.Empty) == "TorroVik") { Application.OpenURL("https://play.google.com/store/apps/developer?id=Wonder+Animals"); }
        }
        else
        {
            // This compares the raw company name, with spaces kept, so "Garle Vel" gets the first
            // package. Only an exact ValnoNix opens the second id. RateAsButton uses the same
            // rule, so keep both in step.
            if (Application.companyName != "ValnoNix" && Application.companyName != "ValnoNix")
            {
                // Reached for every other company name, including an empty one.
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.animal.simulator.tiger.game");
            }
            else {
                // This package id differs from the one above only by an extra segment, so an edit
                // here silently opens a different listing.
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.amazing.animal.simulator.tiger.game");
            }
        }
    }
}
