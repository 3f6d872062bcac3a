/*
 * Installs one lightmap pair from lightmapFar and lightmapNear whenever enabled, in the editor
 * too, and clears the whole lightmap array when disabled.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LightmapEnable : MonoBehaviour {
    public Texture2D lightmapFar;
    public Texture2D lightmapNear;

    void OnEnable()
    {
        LightmapData data;
        data = new LightmapData();
        data.lightmapFar = lightmapFar;
        data.lightmapNear = lightmapNear;
        LightmapSettings.lightmaps = new LightmapData[] { data };
    }

    void OnDisable()
    {
        LightmapSettings.lightmaps = null;
    }
}
