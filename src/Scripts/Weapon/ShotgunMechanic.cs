/*
 * Every FireRate seconds, fires three half-size bullets and plays the shotgun sound. The muzzle
 * flash is hidden once FireRate/15 has elapsed. Each impulse is the barrel-to-muzzle vector times
 * Force. The second bullet's y component is raised by 0.1 and the third's lowered by 0.1, which
 * spreads the shot. Every bullet is destroyed three seconds after it spawns.
 */
using UnityEngine;

public class ShotgunMechanic : MonoBehaviour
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
            AudioManager.PlayShotgun();
            
            var bullet = Instantiate(bulletPrefab);
            bullet.transform.localScale *= .5f;
            bullet.transform.position = firePoint.position;
            bullet.GetComponent<Rigidbody2D>().AddForce(new Vector2(firePoint.position.x - fireBarrel.position.x, firePoint.position.y - fireBarrel.position.y) * Force, ForceMode2D.Impulse);
            Destroy(bullet, 3);
            
            bullet = Instantiate(bulletPrefab);
            bullet.transform.localScale *= .5f;
            bullet.transform.position = firePoint.position;
            // The 0.1 is added before multiplying by Force, so with Force 25 it shifts the y
            // impulse by 2.5. A longer barrel-to-muzzle gap narrows the spread angle.
            bullet.GetComponent<Rigidbody2D>().AddForce(new Vector2(firePoint.position.x - fireBarrel.position.x, firePoint.position.y - fireBarrel.position.y + 0.1f) * Force, ForceMode2D.Impulse);
            Destroy(bullet, 3);
            
            bullet = Instantiate(bulletPrefab);
            bullet.transform.localScale *= .5f;
            bullet.transform.position = firePoint.position;
            bullet.GetComponent<Rigidbody2D>().AddForce(new Vector2(firePoint.position.x - fireBarrel.position.x, firePoint.position.y - fireBarrel.position.y - 0.1f) * Force, ForceMode2D.Impulse);
            Destroy(bullet, 3);
            
            // acc is cleared only after all three bullets spawn, so they share one firing tick.
            acc = 0;
        }
        else if (acc > FireRate / 15)
        {
            muzzleSprite.sprite = null;
        }
    }
}
