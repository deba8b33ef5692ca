/*
 * Runs an endless fire-and-reload cycle in a coroutine. One second into each cycle the child
 * rocket is fired, and at three seconds a hidden copy becomes the new rocket. Fire clones the
 * rocket under this launcher, keeping its world position, then detaches the original, makes it
 * dynamic, pushes it along the barrel-to-rocket line and arms it.
 */
using System.Collections;
using UnityEngine;

public class RocketLauncherMechanic : MonoBehaviour
{
    private GameObject rocket;
    private GameObject clone;

    private Transform _barrel;

    void Awake()
    {
        rocket = transform.Find("RocketLauncher_Rocket").gameObject;
        _barrel = transform.Find("Barrel");
    }

    void Start()
    {
        StartCoroutine(FireLoop());
    }

    IEnumerator FireLoop()
    {
        var acc = 0f;
        var fired = false;
        while (true)
        {
            acc += Time.deltaTime;

            if (acc > 3)
            {
                // Reload uses the clone created by Fire. The first cycle reaches Fire at one
                // second, before the first reload at three seconds.
                Reload();
                acc = 0;
                fired = false;
            }
            else if (!fired && acc > 1)
            {
                Fire();
                fired = true;
            }

            yield return null;
        }
    }

    void Fire()
    {
        clone = Instantiate(rocket, transform, true);
        clone.SetActive(false);
        rocket.transform.SetParent(null);

        var rb = rocket.GetComponent<Rigidbody2D>();
        rb.isKinematic = false;
        // The direction runs from the barrel to the rocket, scaled by 20, so the launch speed
        // depends on how far apart they sit.
        var force = new Vector2(rocket.transform.position.x - _barrel.position.x, rocket.transform.position.y - _barrel.position.y) * 20;
        rb.AddForce(force, ForceMode2D.Impulse);
        rocket.GetComponent<RocketMechanic>().Activate();
    }

    void Reload()
    {
        clone.SetActive(true);
        rocket = clone;
    }
}
