/*
 * Fires one full-size bullet and plays the pistol sound every time acc passes FireRate. The muzzle
 * flash is hidden again once FireRate/15 has elapsed. The impulse is the barrel-to-muzzle vector
 * times Force, and each bullet is destroyed three seconds after it spawns.
 */
using UnityEngine;

public class PistolMechanic : MonoBehaviour
{
    public float FireRate = 1;
    public float Force = 25;
    public Sprite MuzzleFlash;
    private SpriteRenderer muzzleSprite;
    private float acc = 0;
    private Transform firePoint;
    private Transform fireBarrel;

    public GameObject bulletPrefab;
    
    void Start()
    {
        firePoint = transform.Find("Muzzle");
        fireBarrel = transform.Find("Barrel");
        muzzleSprite = firePoint.GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        acc += Time.deltaTime;

        if (acc > FireRate)
        {
            muzzleSprite.sprite = MuzzleFlash;
            AudioManager.PlayPistol();
            
            var bullet = Instantiate(bulletPrefab);
            bullet.transform.position = firePoint.position;
            bullet.GetComponent<Rigidbody2D>().AddForce(new Vector2(firePoint.position.x - fireBarrel.position.x, firePoint.position.y - fireBarrel.position.y) * Force, ForceMode2D.Impulse);
            // Resetting to zero discards the overshoot past FireRate, so the real interval is
            // slightly longer than FireRate.
            acc = 0;
            Destroy(bullet, 3);
        }
        else if (acc > FireRate / 15)
        {
            muzzleSprite.sprite = null;
        }
    }
}
