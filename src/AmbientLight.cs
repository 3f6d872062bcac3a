using UnityEngine;

/// <summary>
/// Set this Component to a gameObject to change the ambient light
/// </summary>
[ExecuteInEditMode]
public class AmbientLight : MonoBehaviour
{
    public Color ambient = Color.white;
    public Material skyMat;

    // Use this for initialization
    private void Start()
    {
        mcUpdate();
    }

    // Update is called once per frame
    private void Update()
    {
        // In the editor the settings are reapplied every frame so inspector edits show live; in
        // play mode only when the skybox has been swapped by something else.
        if (!Application.isPlaying || RenderSettings.skybox != skyMat)
            mcUpdate();
    }

    private void mcUpdate()
    {
        RenderSettings.ambientLight = ambient;
        if (skyMat != null)
            RenderSettings.skybox = skyMat;
    }
}
