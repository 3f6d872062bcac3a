/*
 * On enable, deactivates its own object when the game type is Web and hideOnWeb is set, or Mobile
 * and it is not.
 */
using UnityEngine;

public class ButtonHidePlatform : MonoBehaviour
{
    public bool hideOnWeb = true;

    private void OnEnable()
    {
        this.gameObject.SetActive(!(hideOnWeb && CustomUnitySingletonPersistent<GameManager>.Instance.gameType == GameManager.GameType.Web || !hideOnWeb && CustomUnitySingletonPersistent<GameManager>.Instance.gameType == GameManager.GameType.Mobile));

    }
}
