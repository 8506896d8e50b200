/*
 * Component whose per-instance buttonDir value selects, in buttonFunction, between leftFunction
 * and rightFunction.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class buttonHold : MonoBehaviour {
    public dir buttonDir;
    private void buttonFunction()
    {
        // A value outside the two enum members reaches default and does nothing.
        switch (buttonDir)
        {
            case dir.leftSide:
                leftFunction();
                break;
            case dir.rightSide:
                rightFunction();
                break;
            default:
                break;
        }
    }
    void leftFunction()
    {
        
    }
    void rightFunction()
    {
        
    }
    public enum dir
    {
        leftSide,
        rightSide
    }
}
