/*
 * Forwards each pointer press on this UI element to the level select script's lockLeft.
 */
using Facebook.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class leftButton : MonoBehaviour, IPointerDownHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        SingletonMonoBehavior<temporaryLevelSelectScript>.instance.lockLeft();
    }
}
