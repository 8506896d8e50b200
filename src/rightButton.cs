/*
 * Pressing this UI element calls lockRight on the level-select singleton.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class rightButton : MonoBehaviour, IPointerDownHandler
{

    public void OnPointerDown(PointerEventData eventData)
    {
        SingletonMonoBehavior<temporaryLevelSelectScript>.instance.lockRight();
    }
    
}
