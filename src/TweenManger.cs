/*
 * Keeps a registry of tween groups keyed by name and plays them by name. Groups with empty names
 * are not registered, and a duplicate name logs an error and keeps the first group. playForward
 * and playReverse restart tweens already set to that direction before playing, while the continue
 * methods play from wherever each tween is. Unknown names do nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class TweenManger : CustomSingleton<TweenManger>
{
	private Dictionary<string, TweenList.CustomNguiTween> tweens = new Dictionary<string, TweenList.CustomNguiTween>();

	void Start()
	{

	}
	
	public void addTween(TweenList.CustomNguiTween customTween)
	{
		if(!string.IsNullOrEmpty(customTween.name))
		{
			if(!tweens.ContainsKey(customTween.name))
			{
				tweens.Add(customTween.name, customTween);
			}
			else
			{
				Debug.LogError("There is another tween with the same name");
			}
		}	
	}
	
	public void removeTween(TweenList.CustomNguiTween customTween)
	{
		if(!string.IsNullOrEmpty(customTween.name) && tweens.ContainsKey(customTween.name))
		{
			tweens.Remove(customTween.name);
		}
	}
	
	public void playForward(string name)
	{
		if(tweens.ContainsKey(name))
		{
			foreach(UITweener t in tweens[name].listTween)
			{
				// A tween already set forward replays from its start, while one set to reverse
				// turns around from its current point.
				if (t.direction == AnimationOrTween.Direction.Forward)
					t.ResetToBeginning();

				t.PlayForward();
			}
		}
	}
	
	public void playReverse(string name)
	{
		if(tweens.ContainsKey(name))
		{
			foreach(UITweener t in tweens[name].listTween)
			{
				if(t.direction == AnimationOrTween.Direction.Reverse)
					t.ResetToBeginning();

				t.PlayReverse();
			}
		}
	}
	
	public void continueForward(string name)
	{
		if(tweens.ContainsKey(name))
		{
			foreach(UITweener t in tweens[name].listTween)
			{
				t.PlayForward();
			}
		}
	}
	
	public void continueReverse(string name)
	{
		if(tweens.ContainsKey(name))
		{
			foreach(UITweener t in tweens[name].listTween)
			{
				t.PlayReverse();
			}
		}
	}
}
