/*
 * Each property reads Unity's legacy Input afresh on every access and looks up
 * developerSetting.instance first, so that instance must be set before any of them is read.
 * pcInputOnly reads mouse button 0 and the mouse position. auto, androidInputOnly and any other
 * setting read only the first touch, taking press and release from its Began and Ended phases.
 */
using UnityEngine;

/// <summary>
/// The player's press, release and pointer position, from the mouse or the first touch as
/// developerSetting's driverSetting says.
/// </summary>
public static class mousePosData
{
    public static bool playerTouchDown
    {
        get
        {
            
            switch (developerSetting.instance.experimentFeaturesSetting.driverSetting)
            {
                // auto leaves the switch and falls through to the touch code after it, so it acts
                // exactly like androidInputOnly and never reads the mouse button.
                case experimentFeaturesSetting.driverSettingEnum.auto:
                    break;
                case experimentFeaturesSetting.driverSettingEnum.pcInputOnly:
                    return Input.GetMouseButtonDown(0);
                case experimentFeaturesSetting.driverSettingEnum.androidInputOnly:
                    // touches is empty when no finger is down, so its length is checked before
                    // touches[0] is read; with no touch, no press is reported.
                    if (Input.touches.Length <= 0) return false;
                    return Input.touches[0].phase == TouchPhase.Began;
                default:
                    break;
            }
            if (Input.touches.Length <= 0) return false;
            return Input.touches[0].phase == TouchPhase.Began;
        }
    }
    public static bool playerTouchUp
    {
        get
        {
            switch (developerSetting.instance.experimentFeaturesSetting.driverSetting)
            {
                case experimentFeaturesSetting.driverSettingEnum.auto:
                    break;
                case experimentFeaturesSetting.driverSettingEnum.pcInputOnly:
                    return Input.GetMouseButtonUp(0);
                case experimentFeaturesSetting.driverSettingEnum.androidInputOnly:
                    if (Input.touches.Length <= 0) return false;
                    // Only Ended counts as a release, so a touch that ends in TouchPhase.Canceled
                    // never reports one.
                    return Input.touches[0].phase == TouchPhase.Ended;
                default:
                    break;
            }
            if (Input.touches.Length <= 0) return false;
            return Input.touches[0].phase == TouchPhase.Ended;
        }
    }
    public static Vector2 PlayerClickPosition
    {
        get
        {
            switch (developerSetting.instance.experimentFeaturesSetting.driverSetting)
            {
                case experimentFeaturesSetting.driverSettingEnum.auto:
                    break;
                case experimentFeaturesSetting.driverSettingEnum.pcInputOnly:
                    return Input.mousePosition;
                case experimentFeaturesSetting.driverSettingEnum.androidInputOnly:
                    // With no touch, the position falls back to Input.mousePosition instead of
                    // failing or giving zero.
                    if (Input.touches.Length <= 0) return Input.mousePosition;
                    return Input.touches[0].position;
                default:
                    break;
            }
            if (Input.touches.Length <= 0) return Input.mousePosition;
            return Input.touches[0].position;
        }
    }
}
