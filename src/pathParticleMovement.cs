/*
 * Moves a particle object along gameModel's playerPath one box per SpeedTime seconds, one unit
 * above each box's foot position. autoMovement runs each frame while it is a gameController update
 * delegate, and stepDelay advances nowPos after each wait. At the end the object unregisters,
 * spawns a track_in particle at the last box and destroys itself after destoryDelayTime.
 */
using UnityEngine;
using System.Collections;

public class pathParticleMovement : MonoBehaviour
{

    int nowPos;
    float lerpTime;

    Vector3 lerpV3 = new Vector3();

    bool CDLock;

    GameObject trackInObject;

    public void autoMovement()
    {
        if (!CDLock)
        {
            StartCoroutine(stepDelay());
        }

        // A path with 0 or 1 points, or nowPos on the last point, has no segment left to travel.
        if (SingletonMonoBehavior<gameModel>.instance.playerPath.Count <= 1 ||
          nowPos + 1 >= SingletonMonoBehavior<gameModel>.instance.playerPath.Count)
        {
            OnWalkedOverPath();
            return;
        }

        // A point equal to default(mapV3Pos) skips movement for this frame.
        if (SingletonMonoBehavior<gameModel>.instance.playerPath[nowPos] == default(mapV3Pos))
        {
            return;
        }

        // lerpTime reaches 1 after SpeedTime seconds, the same time stepDelay waits, so each
        // segment ends as nowPos advances.
        lerpTime += Time.deltaTime / SingletonMonoBehavior<gameView>.instance.pathParticleSetting.SpeedTime;
        mapV3Pos nowPosV3 = SingletonMonoBehavior<gameModel>.instance.findBoxMapv3PosInFoot(SingletonMonoBehavior<gameModel>.instance.playerPath[nowPos]);
        mapV3Pos nextPosV3 = SingletonMonoBehavior<gameModel>.instance.findBoxMapv3PosInFoot(SingletonMonoBehavior<gameModel>.instance.playerPath[nowPos + 1]);

        Vector3 nowPoint = nowPosV3;
        Vector3 nextPoint = nextPosV3;

        nowPoint = new Vector3(nowPoint.x, 1 + nowPoint.y, nowPoint.z);
        nextPoint = new Vector3(nextPoint.x, 1 + nextPoint.y, nextPoint.z);

        lerpV3 = Vector3.Lerp(nowPoint, nextPoint, lerpTime);
        transform.position = lerpV3;
    }

    IEnumerator stepDelay()
    {
        CDLock = true;
        yield return new WaitForSeconds(SingletonMonoBehavior<gameView>.instance.pathParticleSetting.SpeedTime);

        CDLock = false;
        // The post-increment compares the old nowPos. With 4 points, old values 0 and 1 turn the
        // particle toward the next box. Old value 2 leaves nowPos at 3, the last point, and ends
        // the path.
        if (nowPos++ >= SingletonMonoBehavior<gameModel>.instance.playerPath.Count - 2)
        {
            OnWalkedOverPath();
        }
        else
        {
            OnWalkedOneBox();
        }
    }

    private void OnWalkedOneBox()
    {
        Vector3 nextPoint = SingletonMonoBehavior<gameModel>.instance.findBoxMapv3PosInFoot(SingletonMonoBehavior<gameModel>.instance.playerPath[nowPos + 1]);
        transform.LookAt(new Vector3(nextPoint.x, 1 + nextPoint.y, nextPoint.z));
        lerpTime = 0;
    }

    private void OnWalkedOverPath()
    {
        SingletonMonoBehavior<gameController>.instance.UnregisterUpdateDg(autoMovement);
        StartCoroutine(destoryDelay());

        mapV3Pos endofroundV3 = SingletonMonoBehavior<gameModel>.instance.findBoxMapv3PosInFoot(
           SingletonMonoBehavior<gameModel>.instance.playerPath[SingletonMonoBehavior<gameModel>.instance.playerPath.Count - 1]);


        trackInObject = SingletonMonoBehavior<gameView>.instance.spawnParticle(endofroundV3, gameView.particleChooseEnum.track_in);
    }

    IEnumerator destoryDelay()
    {
        yield return new WaitForSeconds(SingletonMonoBehavior<gameView>.instance.pathParticleSetting.destoryDelayTime);
        Destroy(gameObject);
    }

    /// <summary>
    /// Also destroys the track_in particle, so it lasts only as long as this object.
    /// </summary>
    private void OnDestroy()
    {
        SingletonMonoBehavior<gameController>.instance.UnregisterUpdateDg(autoMovement);
        Destroy(trackInObject);
        StopAllCoroutines();
    }
}
