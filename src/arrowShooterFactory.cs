/*
 * Spawns shooter prefabs one height level below the requested cell. Each shooter copies its
 * settings from the matching entry in seekerFindedArrowShooterBoxsData, and the spawned component
 * then replaces that entry. A private counter ties the nth spawn to the nth entry. Spawns must
 * therefore follow the list order, and the list needs at least as many entries as spawns, or the
 * index lookup throws.
 */
using UnityEngine;

/// <summary>
/// 產生矢房的工廠類別
/// </summary>
public class arrowShooterFactory : factory<arrowShooterFactory>
{
    private int id = 0;
    /// <summary>
    /// 生成箭矢房時提供的方法
    /// </summary>
    /// <param name="mapV3Pos">生成的位置</param>
    /// <returns></returns>
    public override GameObject spawn(mapV3Pos mapV3Pos)
    {
        // Height - 1 places the shooter one level below the given position, which is still used
        // for the facing below.
        GameObject arrowShooter = base.spawn(new mapV3Pos(mapV3Pos.Roll, mapV3Pos.Index, mapV3Pos.Height - 1));

        #region 設定箭頭屬性
        arrowShooterBox shooterBox = arrowShooter.GetComponent<arrowShooterBox>();
        print("id : " + id);   //第一個id是0
        arrowShooterBox modelBox = SingletonMonoBehavior<gameModel>.instance.seekerFindedArrowShooterBoxsData[id];    //叫出生成簡頭房時的id對應的選中的箭頭方屬性
        shooterBox.DeepCopy(modelBox);
        SingletonMonoBehavior<gameModel>.instance.seekerFindedArrowShooterBoxsData[id] = shooterBox; //把複製好的箭頭房屬性重新丟回矩陣裡進行資料更新
        shooterBox.id = id;  //複製好的箭頭房屬性，給與資料更新後的id
        // A countdown of 0 counts as unset and takes the developer setting's default.
        if (shooterBox.countDownNumberSetting == 0)
        {
            shooterBox.countDownNumberSetting = SingletonMonoBehavior<developerSetting>.instance.arrowSetting.shooterCountDown;
        }
        #endregion

        #region 設定箭頭房生成的朝向
        // Mirrors arrowFactory: the default target is the right cell, and a Right-facing shooter
        // looks at the left cell instead.
        mapV3Pos lookAt = SingletonMonoBehavior<gameModel>.instance.moveConverter(mapV3Pos, genericMovement.Direction.Right);
        switch (shooterBox.faceDir)
        {
            case genericMovement.Direction.Right:
                lookAt = SingletonMonoBehavior<gameModel>.instance.moveConverter(mapV3Pos, genericMovement.Direction.Left);
                break;
        }
        arrowShooter.transform.rotation = SingletonMonoBehavior<gameModel>.instance.getObjectModelLookAtRotation(arrowShooter, lookAt);
        #endregion        

        // The increment comes after the lookup and is never reset here. The third spawn uses entry
        // 2 and leaves id at 3.
        id += 1;    //確認一個id後，就對此id的值做加1的動作
        // init runs last, after the copy, the id and the countdown default are set.
        shooterBox.init();
        return arrowShooter;
    }
    /// <summary>
    /// 箭矢房的初始化方法
    /// </summary>
    public override void init()
    {
        if (check())
        {
            return;
        }
        loadPath = "Prefabs/factory/shooter";
        spawnObject = Resources.Load(loadPath) as GameObject;//在Awake就read一次，提升spawn load的效率
    }
}
