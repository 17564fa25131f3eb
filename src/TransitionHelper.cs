/*
 * Extension methods that move or turn a MonoBehaviour toward a world point over several frames,
 * using coroutines on that object. When the object is inactive and coroutines cannot run, they
 * apply the result at once.
 */
using System;
using System.Collections;
using UnityEngine;

public static class TransitionHelper
{
    public static void SmoothMove(this MonoBehaviour obj, Vector3 destination, TransitionConfig tc)
    {
        float speed = 0;
        if(tc.Speed.HasValue)
            speed = tc.Speed.Value;
        else
            speed = (obj.transform.position - destination).magnitude / (float)tc.Time.TotalMilliseconds * 1000f;
        if(obj.Visible())
        {
            // Stops every coroutine on the object, so a newer move replaces one still running.
            obj.StopAllCoroutines();
            obj.StartCoroutine(MoveFunc(obj, destination, speed));
        }
        else
        {
            obj.transform.position = destination;
        }
    }

    private static IEnumerator MoveFunc(MonoBehaviour obj, Vector3 destination, float speed)
    {
        // Ends within 0.01 units of the destination, not exactly on it.
        while((obj.transform.position - destination).magnitude > 0.01f)
        {
            obj.transform.position = Vector3.MoveTowards(obj.transform.position, destination, Time.deltaTime * speed);
            yield return null;
        }
    }

    public static void SmoothRotate(this MonoBehaviour obj, Vector3 destination, TransitionConfig tc, Action callback = null)
    {
        float speed = 0;
        if(tc.Speed.HasValue)
            speed = tc.Speed.Value;
        else
            speed = (obj.transform.position - destination).magnitude / (float)tc.Time.TotalMilliseconds * 1000f;
        if(obj.Visible())
        {
            obj.StopAllCoroutines();
            obj.StartCoroutine(RotateFunc(obj, destination, speed));
        }
        else
        {

            var relPos = destination - obj.transform.position;
            // Subtracting 90 degrees points the object's up axis, not its right axis, at the
            // destination.
            var angle = Mathf.Atan2(relPos.y, relPos.x) * Mathf.Rad2Deg - 90;
            obj.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        }
        // Runs right away, before any rotation coroutine that was started has finished.
        if(callback != null)
            callback();
    }

    private static IEnumerator RotateFunc(MonoBehaviour obj, Vector3 destination, float speed)
    {
        var dir = destination - obj.transform.position;
        var angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg - 90;
        float rot = 0f;
        // The angle grows from 0 in steps of 0.05, about twenty frames in all, and is then set
        // exactly.
        while(rot <= 1f)
        {
            obj.transform.rotation = Quaternion.AngleAxis(angle * rot, Vector3.forward);
            rot += 0.05f;
            yield return null;
        }
        obj.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
    }
}
