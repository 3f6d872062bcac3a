/*
 * Gathers named groups of NGUI tweeners on awake, registers each group with TweenManger, and
 * removes the groups on destroy. For each listed object, a tweener joins the group when its
 * tweenGroup matches or when it is the object's only tweener.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class TweenList : MonoBehaviour
{
	[Serializable]
	public class CustomNguiTween
	{
		public string name;
		public GameObject[] tweens;
		public int tweenGroup = 0;
		internal List<UITweener> listTween = new List<UITweener>();
	}
	
	public CustomNguiTween[] localTweens;
	
	private void Awake()
	{
		foreach(CustomNguiTween currentTween in localTweens)
		{
			foreach(GameObject currentNGUITweenedObject in currentTween.tweens)
			{
				UITweener[] tweens = currentNGUITweenedObject.GetComponents<UITweener>();
				
				foreach (UITweener t in tweens)
				{
					if(t.tweenGroup == currentTween.tweenGroup || tweens.Length == 1)
						currentTween.listTween.Add(t);	
				}
			}
			
			CustomSingleton<TweenManger>.Instance.addTween(currentTween);
		}
	}
	
	private void OnDestroy()
	{
		foreach(CustomNguiTween currentCustomTween in localTweens)
		{
			CustomSingleton<TweenManger>.Instance.removeTween(currentCustomTween);
		}
	}
}
