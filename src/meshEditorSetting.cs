/*
 * Two Inspector flags for model editing mode, serialized inside developerSetting.
 */
using UnityEngine;
using System;

[Serializable]
public class meshEditorSetting {
	[Tooltip("模型編輯模式 第一個鎖")]
    public bool inEditorMode;

    [Tooltip("模型編輯模式 第兩個鎖")]
    public bool editing;
}
