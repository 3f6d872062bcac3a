/*
 * Static helpers for material alpha, angle wrapping, time text, opening URLs and copying NGUI
 * anchors.
 */
using UnityEngine;
/// <summary>
/// Utility class
/// </summary>
public static class UtilParking
{

    public static void SetAlpha(GameObject gameObj, float alphaValue)
    {
        Material material = gameObj.GetComponent<Renderer>().material;
        Color color = material.color;
        color.a = alphaValue;
        material.color = color;
    }

    // Normalizes a given angle between -180 and 180 degrees.
    public static float NormalizeAngleDeg(float value)
    {
        // Going through sine and cosine wraps any angle into -180 to 180; 270 gives atan2(-1, 0) =
        // -90.
        value *= Mathf.Deg2Rad;
        return Mathf.Atan2(Mathf.Sin(value), Mathf.Cos(value)) * Mathf.Rad2Deg;
    }

    // returns a value in degrees (from -180 to 180)
    public static float ShortAngleDifDeg(float val1, float val2)
    {
        // ShortAngleDifDeg(10, 350) wraps -340 to 20.
        return NormalizeAngleDeg(val1 - val2);
    }

    public static string FormatSeconds(float time)
    {
        // Gives minutes, seconds and hundredths: 65.5 yields 1, 5 and 6550 % 100 = 50, so
        // "01:05:50".
        return string.Format("{0:D2}:{1:D2}:{2:D2}", (int)time / 60, (int)time % 60, (int)(time * 100) % 100);
    }

    public static void OpenURL(string url)
    {
        Debug.Log("Open Url: " + url);
      
        if (Application.isWebPlayer)
        {
            // Backslashes and single quotes are escaped and line breaks dropped so the URL stays
            // inside the quoted JavaScript string; a null URL becomes empty.
            string safeUrl = url == null ? string.Empty : url.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "").Replace("\n", "");
            Application.ExternalEval("window.location='" + safeUrl + "';");
        }
        else
            Application.OpenURL(url);
    }

    public static UIRect.AnchorPoint cloneAnchor(UIRect.AnchorPoint mAnchorPoint)
    {
        UIRect.AnchorPoint a = new UIRect.AnchorPoint();
        a.Set(mAnchorPoint.target, mAnchorPoint.relative, mAnchorPoint.absolute);
        return a;
    }
}
