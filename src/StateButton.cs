/*
 * A button view with an active and an inactive look, a numbered label and a star rating, all shown
 * by sprite name. The IsActive setter shows one of the two child objects and hides the other.
 * setIndex and setStars build sprite names by appending the number to a prefix.
 */
using UnityEngine;

public class StateButton : MonoBehaviour
{
    public GameObject activeObject;
    public GameObject inactiveObject;
    public UISprite labelSprite;
    public UISprite labelSprite2;
    public string prefix;
    public string prefix2;
    public UISprite stars;
    public string prefixStars;
    /// <summary>
    /// Serialized so the starting state can be set in the inspector; setting it there does not run
    /// the setter, so the child objects keep their own state until IsActive is assigned.
    /// </summary>
    [SerializeField]
    private bool isActive = true;

    public bool IsActive
    {
        get
        {
            return isActive;
        }
        set
        {
            isActive = value;
            if (activeObject != null)
            {
                activeObject.SetActive(value);
            }
            if (inactiveObject != null)
            {
                inactiveObject.SetActive(!value);
            }
        }
    }

    public void setIndex(int i)
    {
        // Each label sprite is optional; for example, prefix "lvl_" and i of 3 give the sprite
        // "lvl_3".
        if (this.labelSprite != null)
        {
            this.labelSprite.spriteName = this.prefix + i.ToString();
        }
        if (this.labelSprite2 != null)
        {
            this.labelSprite2.spriteName = this.prefix2 + i.ToString();
        }
    }

    public void setStars(int i)
    {
        // Zero hides the star sprite rather than looking up a name ending in 0; stars must be
        // assigned.
        if (i != 0)
        {
            this.stars.enabled = true;
            this.stars.spriteName = this.prefixStars + i.ToString();
        }
        else
        {
            this.stars.enabled = false;
        }
    }

    private void Start()
    {
    }
}
