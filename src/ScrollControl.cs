/*
 * Scrolls the sibling UIScrollView by a fixed step: up with positive speed, down with negative;
 * Start must run before either call.
 */
using UnityEngine;

public class ScrollControl : MonoBehaviour
{
	private UIScrollView uiScroll;
	public float speed = 1f;

	// Use this for initialization
	void Start ()
	{
		uiScroll = gameObject.GetComponent<UIScrollView>();
	}
	
	public void scrollUp()
	{
		uiScroll.Scroll (speed);
	}
	
	public void scrollDown()
	{
		uiScroll.Scroll (-speed);
	}
}
