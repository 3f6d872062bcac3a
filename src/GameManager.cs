/*
 * Persistent singleton holding the build's gameType (Mobile or Web), bundleId and an isTest flag.
 */
using UnityEngine;

public class GameManager : CustomUnitySingletonPersistent<GameManager> 
{
    public GameType gameType;
    public enum GameType
    {
        Mobile,
        Web
    }
    public string bundleId;

    public bool isTest = true;
	// Use this for initialization
	void Start () 
	{
	
	}
}
