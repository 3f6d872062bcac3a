/*
 * Applies one material index to every listed renderer and turns the spot light on only for index
 * 2.
 */
using UnityEngine;

/// <summary>
/// Container for multiple car skin materials
/// </summary>
public class CarSkinMaterial : MonoBehaviour
{
    public GameObjectMaterial[] objects;
    public GameObject spotLight;
    void Start()
    {

    }

    void Update()
    {

    }

    public void setMaterial(int index)
    {
        foreach (GameObjectMaterial a in objects)
            a.setMaterial(index);
        spotLight.SetActive(index == 2);

    }

    [System.Serializable]
    public class GameObjectMaterial
    {
        public GameObject gameObject;
        public Material[] materials;

        public void setMaterial(int index)
        {
            // index must be valid in each entry's materials array, or this throws before later
            // entries are updated.
            gameObject.GetComponent<Renderer>().material = materials[index];
        }
    }

}
