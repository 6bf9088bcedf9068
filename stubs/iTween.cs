// Stand-in for the iTween animation plug-in: Hash, and MoveTo moving an object linearly, frame by frame,
// to the x, y and z given over "time" seconds (the only ease the game uses). "oncomplete" calls nothing here.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear
    }

    Hashtable args;
    Vector3 from;
    float elapsed;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        var tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.from = target.transform.position;
    }

    float To(string axis, float start) => args.ContainsKey(axis) ? Convert.ToSingle(args[axis]) : start;

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = Math.Min(1, elapsed / Convert.ToSingle(args["time"]));
        transform.position = new Vector3(from.x + (To("x", from.x) - from.x) * t, from.y + (To("y", from.y) - from.y) * t, from.z + (To("z", from.z) - from.z) * t);
        if (t >= 1)
        {
            Destroy(this);
        }
    }
}
