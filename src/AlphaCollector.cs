/*
 * Fades all tracked materials under this object together. Awake records each material's starting
 * color alpha, and setting alpha multiplies each stored value by the new one. Only materials with
 * a _Color or _TintColor property are tracked. The fade is relative to each material's starting
 * alpha, not an absolute value.
 */
using System.Collections.Generic;

using UnityEngine;

public class AlphaCollector : MonoBehaviour
{
    private float _alpha = 1f;
    private readonly Dictionary<Material, float> materialsDictionary = new Dictionary<Material, float>();
	
    void Awake() {
        Renderer[] childRenderers = this.GetComponentsInChildren<Renderer>();
        foreach (Renderer renderer in childRenderers) {
            foreach (Material material in renderer.materials) {
                if (!string.IsNullOrEmpty(getColorName(material))) {
                    materialsDictionary[material] = material.GetColor(getColorName(material)).a;
                }
            }
        }
    }
	
    public float alpha {
        get { return _alpha; }
        set {
            _alpha = value;
            foreach (Material material in materialsDictionary.Keys) {
                // Scales from the stored starting alpha, so setting 0.5 on a material that began
                // at 0.8 gives 0.4, and repeated sets don't compound.
                setAlphaMaterial(material, materialsDictionary[material] * value);
            }
        }
    }
	
    private static void setAlphaMaterial(Material material, float alphaValue) {
        Color color = material.GetColor(getColorName(material));
        color.a = alphaValue;
        material.SetColor(getColorName(material), color);
    }
	
    /// <summary>
    /// _Color wins when a material has both properties; an empty result means the material is never
    /// tracked.
    /// </summary>
    private static string getColorName(Material material) {
        if (material.HasProperty("_Color")) {
            return "_Color";
        } else if (material.HasProperty("_TintColor")) {
            return "_TintColor";
        } else {
            return string.Empty;
        }
    }
	
    void OnDestroy() {
        foreach(Material material in materialsDictionary.Keys) {
            DestroyImmediate(material);
        }
    }
}
