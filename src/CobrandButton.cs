/*
 * Shows the active cobrand's logo on a button and, in web builds, opens that cobrand's link
 * through WebManager when clicked. The sprite is picked from WebManager.cobrandSpriteName using
 * the current cobrand. Because of ExecuteInEditMode, Update also refreshes the sprite in the
 * editor, so the logo can be previewed without entering play mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CobrandButton : MonoBehaviour
{
    private void Start()
    {
        changeSprite();
    }

    private void OnClick()
    {
        // The enabled check makes a disabled component ignore clicks, since Unity messages still
        // reach disabled scripts.
        if (this.enabled && CustomUnitySingletonPersistent<GameManager>.Instance.gameType == GameManager.GameType.Web)
        {
            CustomUnitySingletonPersistent<WebManager>.Instance.cobrandClick();
        }
    }

    private void Update()
    {
        // Runs only outside play mode; at runtime, Start sets the sprite once.
        if (!Application.isPlaying && CustomUnitySingletonPersistent<GameManager>.Instance.gameType == GameManager.GameType.Web)
        {
            changeSprite();
        }
    }

    private void changeSprite()
    {
        if (CustomUnitySingletonPersistent<GameManager>.Instance.gameType == GameManager.GameType.Web)
        {
            // Indexed by the cobrand enum value. An empty name, as for simple, fog and zensaVia,
            // hides the logo.
            if (string.IsNullOrEmpty(WebManager.cobrandSpriteName[(int)CustomUnitySingletonPersistent<WebManager>.Instance.cobrand]))
            {
                this.gameObject.GetComponent<UISprite>().enabled = false;
            }
            else
            {
                this.gameObject.GetComponent<UISprite>().enabled = true;
                // Both the sprite and the button's normal sprite are set, so hover and release
                // states go back to the logo rather than an older sprite.
                this.gameObject.GetComponent<UISprite>().spriteName = "logo_" + WebManager.cobrandSpriteName[(int)CustomUnitySingletonPersistent<WebManager>.Instance.cobrand];
                this.gameObject.GetComponent<UIButton>().normalSprite = "logo_" + WebManager.cobrandSpriteName[(int)CustomUnitySingletonPersistent<WebManager>.Instance.cobrand];
            }
        }
    }
}
