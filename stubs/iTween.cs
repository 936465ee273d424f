// A small working replacement of the iTween plug-in, not iTween itself: ShakePosition only.
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 origin, amount;
    float timeLeft;

    /// Moves the target by a new random offset within ±amount each frame for that time, then puts it back.
    /// A shake called again while one runs goes on from the same place.
    public static void ShakePosition(GameObject target, Vector3 amount, float time)
    {
        iTween shake = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
        if (shake.timeLeft <= 0) shake.origin = target.transform.position;
        shake.amount = amount;
        shake.timeLeft = time;
    }

    void Update()
    {
        if (timeLeft <= 0) return;
        timeLeft -= Time.deltaTime;
        transform.position = timeLeft <= 0 ? origin : origin + new Vector3(
            Random.Range(-amount.x, amount.x), Random.Range(-amount.y, amount.y), Random.Range(-amount.z, amount.z));
    }
}
