/*
 * Jitters a transform randomly around the local position it had when enabled, by up to
 * shakeAmount, while shake is positive. shake counts down by decreaseFactor per second, so setting
 * it to a positive value starts a shake.
 */
using UnityEngine;

public class ObjectShake : MonoBehaviour {


    public Transform transform;
    private Vector3 originalPos;

    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1.0f;

    public float shake ;

    void Awake()
    {
        if (transform == null)
        {
            transform = GetComponent(typeof (Transform)) as Transform;
        }
    }

    void OnEnable()
    {
        originalPos = transform.localPosition;
    }
    void Update()
    {
        if (shake > 0)
        {
            transform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;

            shake -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            // While idle it rewrites originalPos every frame, so other changes to localPosition do
            // not stick while enabled.
            shake = 0f;
            transform.localPosition = originalPos;

        }
    }
}
