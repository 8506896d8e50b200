/*
 * Holds the designer tuning groups as serialized private fields, so they are edited in the
 * Inspector, and exposes each through a getter-only property. Callers cannot replace a group. The
 * groups are classes with public fields, though, so values read through a property can still be
 * changed at runtime, and every reader sees the change.
 */
using UnityEngine;

public class developerSetting : god<developerSetting> {

    [Header("開發人員設定  設定各種遊戲畫面速度顯示")]
    [Header("路徑粒子生成設定")]
    [Tooltip("路徑粒子生成設定")]
    [SerializeField]
    private pathParticleSetting _pathParticleSetting;

    /// <summary>
    /// Holds the movement mode, the per-tile speed, and the pick-up-and-drop timings and curves for
    /// the player piece.
    /// </summary>
    [Header("玩家移動設定")]
    [Tooltip("玩家移動設定")]
    [SerializeField]
    private playerMovementSetting _playerMovementSetting;

    [Header("敵方移動設定")]
    [Tooltip("敵方移動設定")]
    [SerializeField]
    private npcSetting _npcSetting;

    [Header("箭移動設定")]
    [Tooltip("箭移動設定")]
    [SerializeField]
    private arrowSetting _arrowSetting;

    [Header("礦車移動設定")]
    [Tooltip("礦車移動設定")]
    [SerializeField]
    private mineCartSetting _mineCartSetting;

    [Header("玩家抓圈設定")]
    [Tooltip("玩家抓圈設定")]
    [SerializeField]
    private circleSetting _circleSetting;

    /// <summary>
    /// Colours for explored, portal and elevator tiles and for the path, plus the doNotPaint
    /// switch.
    /// </summary>
    [Header("顏色設定")]
    [Tooltip("顏色設定")]
    [SerializeField]
    private colorDisplaySetting _colorDisplaySetting;

    /// <summary>
    /// Its two flags, inEditorMode and editing, are separate switches for mesh editing mode.
    /// </summary>
    [Header("編輯格子模型設定")]
    [Tooltip("編輯格子模型設定")]
    [SerializeField]
    private meshEditorSetting _meshEditorSetting;

    [Header("試驗性質設定")]
    [Tooltip("試驗性質設定")]
    [SerializeField]
    private experimentFeaturesSetting _experimentFeaturesSetting;

    [Header("起局丟落方塊設定")]
    [Tooltip("起局丟落方塊設定")]
    [SerializeField]
    private InitializeFallDownSetting _InitializeFallDownSetting;


    
    public developerSetting() {
        /* 建構子段落 */
    }

    public pathParticleSetting pathParticleSetting {
        get { return _pathParticleSetting; }
    }

    public playerMovementSetting playerMovementSetting {
        get { return _playerMovementSetting; }
    }

    public npcSetting npcSetting {
        get { return _npcSetting; }
    }

    public arrowSetting arrowSetting {
        get { return _arrowSetting; }
    }

    public mineCartSetting mineCartSetting {
        get { return _mineCartSetting; }
    }

    public circleSetting circleSetting {
        get { return _circleSetting; }
    }

    public colorDisplaySetting colorDisplaySetting {
        get { return _colorDisplaySetting; }
    }
    public meshEditorSetting meshEditorSetting {
        get { return _meshEditorSetting; }
    }

    public experimentFeaturesSetting experimentFeaturesSetting {
        get { return _experimentFeaturesSetting; }
    }

    public InitializeFallDownSetting InitializeFallDownSetting {
        get { return _InitializeFallDownSetting; }
    }
    
}
