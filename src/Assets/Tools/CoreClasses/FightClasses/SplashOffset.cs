/*
 * Wanders this transform among random points on the horizontal plane within a radius of the world
 * origin, and spins it about the vertical axis, through two coroutines that share the paused flag.
 * Initialize caches the transform both coroutines read, so it must run before either steps.
 */
using System.Collections;
using UnityEngine;

public class FighterOffset : MonoBehaviour
{
    [SerializeField]
    float speed;

    [SerializeField]
    float maxDistanceFromCenter = 5f;

    [SerializeField]
    float minRotationSpeed;
    [SerializeField]
    float maxRotationSpeed;

    float curRotateSpeed;

    Transform trans;

    bool paused;

    public void Initialize()
    {
        trans = transform;
    }

    IEnumerator Step()
    {
        while (true)
        {
            Vector3 targetPos = Random.insideUnitCircle.normalized * Random.Range(0, maxDistanceFromCenter);
            // The circle sample's y moves into z, placing the target on the XZ plane.
            targetPos.z = targetPos.y;
            targetPos.y = 0;
            while (Vector3.Distance(trans.position, targetPos) > 0.2f)
            {
                while (paused)
                    yield return null;

                trans.position = Vector3.MoveTowards(trans.position, targetPos, speed * Time.deltaTime);
                yield return null;

            }
        }
    }

    IEnumerator Rotate()
    {
        curRotateSpeed = 0;
        while (true)
        {
            while (paused)
            {
                // Zeroing here makes spinning ramp up from rest after Play.
                curRotateSpeed = 0;
                yield return null;
            }

            // Lerps toward a new random speed each frame; the result is applied as degrees per
            // frame, not scaled by deltaTime.
            curRotateSpeed = Mathf.Lerp(curRotateSpeed, Random.Range(minRotationSpeed, maxRotationSpeed), Time.deltaTime);
            trans.Rotate(Vector3.up * curRotateSpeed);

            yield return null;
        }
    }

    public void Pause()
    {
        paused = true;
    }

    public void Play()
    {
        paused = false;
    }
}
