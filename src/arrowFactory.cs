/*
 * Spawns an arrow bullet prefab on a board cell and attaches an arrowMovement that travels in
 * shootFrom's facing direction. It turns the bullet toward the neighbouring cell in that direction
 * and registers it in gameModel's arrowObjectsData and arrowPathList. shootFrom must be set before
 * spawn is called. index is derived from the list count, so it always names the slot the next
 * arrow will take.
 */
using UnityEngine;
using static gameModel;

/// <summary>
/// 產生箭矢的工廠類別
/// </summary>
public class arrowFactory : factory<arrowFactory>
{
    /// <summary>
    /// 宣告變數
    /// </summary>
    public arrowShooterBox shootFrom;
    /// <summary>
    /// 箭矢的編號
    /// </summary>
    public int index { get { return SingletonMonoBehavior<gameModel>.instance.arrowObjectsData.Count; } }

    /// <summary>
    /// 初始化的時候採用必要的一些數值
    /// 比如說是要設定生成的位置(高度)
    /// 還有Prefab的路徑，可以透過透過繼承來節省程式碼
    /// </summary>
    public override void init()
    {
        // check() returning true skips loading, so the prefab is loaded once.
        if (check())
            return;
        loackPositionHeight = 0;
        loadPath = "Prefabs/factory/ArrowBullet";
        spawnObject = Resources.Load(loadPath) as GameObject;//在Awake就read一次，提升spawn load的效率
    }

    /// <summary>
    /// 在場景中生成箭矢的方法
    /// </summary>
    /// <param name="mapV3Pos">設置生成於哪個Mapv3Pos的位置</param>
    /// <returns></returns>
    public override GameObject spawn(mapV3Pos mapV3Pos)
    {
        GameObject arrowBullet = base.spawn(mapV3Pos);
        arrowMovement arrowBulletMovement = arrowBullet.AddComponent<arrowMovement>();
        arrowBulletMovement.init();
        arrowBulletMovement.moveObject = arrowBullet;
        arrowBulletMovement.curMapV3Pos = mapV3Pos;
        arrowBulletMovement.direction = shootFrom.faceDir;

        #region 設定箭矢的forward
        // The bullet looks one cell left by default. Only Right makes it look right, so every
        // other faceDir points it left.
        mapV3Pos lookAt = SingletonMonoBehavior<gameModel>.instance.moveConverter(mapV3Pos, genericMovement.Direction.Left);
        switch (shootFrom.faceDir)
        {
            case genericMovement.Direction.Right:
                lookAt = SingletonMonoBehavior<gameModel>.instance.moveConverter(mapV3Pos, genericMovement.Direction.Right);
                break;
        }
        arrowBullet.transform.rotation = SingletonMonoBehavior<gameModel>.instance.getObjectModelLookAtRotation(arrowBullet, lookAt);
        #endregion

        // index is read before the Add below. With 3 arrows stored, this arrow gets 3, which
        // matches its slot in arrowObjectsData and arrowPathList once both lists grow.
        arrowBulletMovement.index = index;
        SingletonMonoBehavior<gameModel>.instance.arrowObjectsData.Add(arrowBullet.transform);

        // Adding a PathList for every arrow keeps the two lists the same length and aligned by
        // index.
        SingletonMonoBehavior<gameModel>.instance.arrowPathList.Add(new PathList()); ;
        Debug.Log("spawnSuccess ");
        return arrowBullet;
    }
}
