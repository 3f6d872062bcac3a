/*
 * Holds web-build branding: the active cobrand plus the more-games and thumbnail links. The three
 * static arrays are indexed by the Cobrands enum value, so each has 12 entries, one per member, in
 * enum order. moreGamesClick builds a tracked link from one of three base URLs, adding campaign,
 * source, medium and content query parameters. cobrandClick opens the cobrand's own link.
 */
using UnityEngine;

public class WebManager : CustomUnitySingletonPersistent<WebManager>
{
    public enum Cobrands
    {
        simple,
        belrodex,
        quamelin,
        fog,
        valrera,
        zensaVia,
        cyrerex,
        pelrelia,
        y8,
        tallaLor,
        myPlayYard,
        kibaGames
    }

    public string moreGamesUrl;
    public string thumb1Url;
    public string thumb2Url;
    public string gameName;
    /// <summary>
    /// Its integer value is the index into the static arrays, and other scripts read it to pick the
    /// logo and layout.
    /// </summary>
    public WebManager.Cobrands cobrand;
    /// <summary>
    /// An empty entry means no link, as for simple and zensaVia.
    /// </summary>
    public static string[] cobrandUrls = new string[]
	{
		string.Empty,
		"http://www.portal1.example/",
		"http://www.portal2.example/",
		"http://www.portal3.example/",
		"http://portal4.example/",
		string.Empty,
		"http://www.portal6.example/",
		"http://portal7.example/",
		"http://www.portal8.example/",
		"http://www.portal9.example/",
		string.Empty,
		string.Empty
	};
    /// <summary>
    /// Logo sprite name suffixes; CobrandButton adds the "logo_" prefix and hides the logo for
    /// empty entries.
    /// </summary>
    public static string[] cobrandSpriteName = new string[]
	{
		string.Empty,
		"BELRODEX",
		"QUAMELIN",
		string.Empty,
		"VALRERA",
		string.Empty,
		"CYREREX",
		"PELRELIA",
		"Y8",
        "TallaLor",
		string.Empty,
		string.Empty
	};
    /// <summary>
    /// Upper-case names, one per enum member, in enum order.
    /// </summary>
    public static string[] cobrandName = new string[]
	{
		"SIMPLE",
		"BELRODEX",
		"QUAMELIN",
		"FOG",
		"VALRERA",
		"ZENSAVIA",
		"CYREREX",
		"PELRELIA",
		"Y8",
        "TALLALOR",
		"MYPLAYYARD",
		"KIBAGAMES"
	};

    private void Start()
    {
    }

    public void moreGamesClick(string gameZone)
    {
        // The content parameter starts with "simple" for the default cobrand and "cobrand" for
        // every other.
        string contentPrefix = (this.cobrand == WebManager.Cobrands.simple) ? "simple" : "cobrand";
        // utm_source is the host of the web player's page without "www", and empty elsewhere.
        string source = Application.isWebPlayer ? new System.Uri(Application.absoluteURL).Host.Replace("www", "") : string.Empty;
        // Only the exact zone strings thumb1 and thumb2 pick the thumbnail URLs; any other zone
        // opens moreGamesUrl, and the zone name still goes into utm_content.
        if (gameZone == "thumb1")
        {
            // For example, gameName G, source S, the simple cobrand and zone thumb1 give thumb1Url
            // followed by
            // "?utm_campaign=G&utm_source=S&utm_medium=game_referral&utm_content=simple|thumb1".
            // The parts are joined as they are, with no escaping.
            UtilParking.OpenURL(string.Concat(new string[]
			{
				this.thumb1Url,
				"?utm_campaign=",
				this.gameName,
				"&utm_source=",
				source,
				"&utm_medium=game_referral&utm_content=",
				contentPrefix,
				"|",
				gameZone
			}));
        }
        else if (gameZone == "thumb2")
        {
            UtilParking.OpenURL(string.Concat(new string[]
			{
				this.thumb2Url,
				"?utm_campaign=",
				this.gameName,
				"&utm_source=",
				source,
				"&utm_medium=game_referral&utm_content=",
				contentPrefix,
				"|",
				gameZone
			}));
        }
        else
        {
            UtilParking.OpenURL(string.Concat(new string[]
			{
				this.moreGamesUrl,
				"?utm_campaign=",
				this.gameName,
				"&utm_source=",
				source,
				"&utm_medium=game_referral&utm_content=",
				contentPrefix,
				"|",
				gameZone
			}));
        }
    }

    /// <summary>
    /// Indexes cobrandUrls by the enum value, so any new Cobrands member needs a matching entry in
    /// every static array.
    /// </summary>
    public void cobrandClick()
    {
        // simple and zensaVia map to an empty URL here.
        UtilParking.OpenURL(WebManager.cobrandUrls[(int)this.cobrand]);
    }
}
