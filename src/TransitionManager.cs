/*
 * Starts scene transitions by instantiating the transition prefab and asking it to load a scene. A
 * lock makes requests made during a transition be ignored. endTransition releases the lock and
 * runs the one-shot endCallback, which Start also runs if it is already set.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class TransitionManager : CustomUnitySingletonPersistent<TransitionManager>
{
	public GameObject transitionPrefab;
    internal bool isLocked;
    internal Action endCallback;

    void Start()
    {
        if (endCallback != null)
        {
            endCallback();
            endCallback = null;
        }
    }
    private Transition _transition;

	public void navigateToScene(string sceneName, Dictionary<string, object> sceneParams = null)
    {
        if (!isLocked)
        {
            isLocked = true;
			
			_transition = ((GameObject)Instantiate(transitionPrefab)).GetComponent<Transition>();
			_transition.loadScene(sceneName);
		}
	}
	
	
	
	public void endTransition()
    {
        isLocked = false;
        if (endCallback != null)
        {
            endCallback();
            endCallback = null;
        }
    }
}
