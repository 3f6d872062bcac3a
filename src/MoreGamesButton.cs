/*
 * Hides itself on tutorial screens for some cobrands. When clicked, it logs an analytics event
 * tagged with the build's platform and this button's zone label, and in web builds it forwards the
 * click to WebManager.
 */
using UnityEngine;

/// <summary>
/// Script for the More Games button, depending on the zone it will appear or not
/// </summary>
public class MoreGamesButton : MonoBehaviour
{

    /// <summary>
    /// Zone they set up the button for keeping statistics
    /// </summary>
	public enum mZones
    {
        preloader = 0,
        titleScreen,
        levelSelect,
        garage,
        tutorial,
        endScreen,
        logo,
        credits,
        pause,
        thumb1,
        thumb2
    }

    public mZones zone;
    internal string GooglePlayUrl = "https://play.google.com/store/apps/developer?id=Calnenia";
    internal string AmazonUrl = "http://www.amazon.com/s/ref=bl_sr_mobile-apps?_encoding=UTF8&field-brandtextbin=Calnenia&node=2350149011";
    internal string iTunesUrl = "https://itunes.apple.com/us/artist/calnenia/id849691959";

    /// <summary>
    /// Labels follow the mZones order, so (int)zone picks the match; for example, garage (3) gives
    /// "garage". A new zone needs a label here.
    /// </summary>
    private string[] zones = new string[] { "preloader", "titlescreen", "level_select", "garage", "help_tutorial", "endscreen", "logo", "credits", "pause" ,"thumb1", "thumb2"};

    public int index;

    void Start()
    {
        if (zone == mZones.tutorial)
        {
            // The four listed cobrands hide the button in the tutorial zone.
            if (WebManager.Instance.cobrand == WebManager.Cobrands.y8 || WebManager.Instance.cobrand == WebManager.Cobrands.fog || WebManager.Instance.cobrand == WebManager.Cobrands.myPlayYard || WebManager.Instance.cobrand == WebManager.Cobrands.kibaGames)
                gameObject.SetActive(false);
        }

    }

    void OnClick()
    {
        if (!(enabled))
            return;

        string aux = string.Empty;
        if (GameManager.Instance.gameType == GameManager.GameType.Web)
            aux = "Web";
        else
            aux = Unibiller.BillingPlatform.ToString();
        Debug.Log(zone);
        // A web build clicked in the pause zone with index 2 sends the action
        // ClickMoreGamesButton_Web_pause and the label "pause 2".
        AnalyticsManager.Instance.SendEventHit("ClickMoreGamesButton", "ClickMoreGamesButton_" + aux + "_" + zones[(int)zone], zones[(int)zone] + " " + index, 1);

        // Other builds stop after the analytics event.
        if (GameManager.Instance.gameType == GameManager.GameType.Web)
            WebManager.Instance.moreGamesClick(zones[(int)zone]);

    }


}
