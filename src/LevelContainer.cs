/*
 * Holds the levels and maps and switches which one is shown: each setter enables only the match
 * and disables the rest, and currentLevel indexes levelArray by DataManager.currentLevelNormal.
 */
using UnityEngine;

/// <summary>
/// handles groups of levels, and the maps for the levels
/// </summary>
public class LevelContainer :CustomUnitySingleton<LevelContainer>
{
    public GameObject[] mapObjects;
    public LevelClass[] levelArray;


    public LevelClass currentLevel
    {
        get
        {
            return levelArray[DataManager.Instance.currentLevelNormal];
        }
    }
    public void setActiveLevel(int levelIndex)
    {
        // An index outside the array leaves every level inactive.
        for (int i = 0; i < levelArray.Length; i++)
            levelArray[i].gameObject.SetActive(i == levelIndex);
    }

    public void setActiveMap(GameObject mapObject)
    {
        foreach (GameObject aux in mapObjects)
            aux.SetActive(aux == mapObject);
    }

}
