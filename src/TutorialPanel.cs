using UnityEngine;

public class TutorialPanel : MonoBehaviour
{
    public GameObject moreGamesObject;
    public GameObject moreGamesObject2;

    private void Start()
    {
        // For fog, zensaVia and telmeria the alternate more-games object replaces the first.
        // moreGamesObject must be assigned; moreGamesObject2 is optional.
        if ((CustomUnitySingletonPersistent<WebManager>.Instance.cobrand == WebManager.Cobrands.fog) || (CustomUnitySingletonPersistent<WebManager>.Instance.cobrand == WebManager.Cobrands.zensaVia) || (CustomUnitySingletonPersistent<WebManager>.Instance.cobrand == WebManager.Cobrands.y8))
        {
            this.moreGamesObject.SetActive(false);
            if (this.moreGamesObject2 != null)
            {
                this.moreGamesObject2.SetActive(true);
            }
        }
        else if (this.moreGamesObject2 != null)
        {
            this.moreGamesObject2.SetActive(false);
        }
    }

    public void clickExit()
    {
        this.gameObject.SetActive(false);
    }
}
