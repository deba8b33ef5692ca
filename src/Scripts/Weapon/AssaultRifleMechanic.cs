/*
 * Fires bursts of three bullets, then waits ten FireRate periods before the next burst. The sound
 * plays on the first shot of each burst, and the muzzle flash is cleared when a burst ends. Each
 * bullet is half scale, pushed along the barrel-to-muzzle vector times Force, and destroyed three
 * seconds after it spawns.
 */
using UnityEngine;

public class AssaultRifleMechanic : MonoBehaviour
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

    private float _burstAcc;
    private int _fireCount;
    void Update()
    {
        _burstAcc += Time.deltaTime;
        
        // With FireRate 1 the gun stays idle for 10 seconds after a burst, and acc does not
        // advance during that wait.
        if (_burstAcc < FireRate * 10)
        {
            return;
        }
        
        acc += Time.deltaTime;

        if (acc > FireRate)
        {
            if (_fireCount == 0)
            {
                AudioManager.PlayAssaultRifle();
            }

            _fireCount++;
            muzzleSprite.sprite = MuzzleFlash;
            
            var bullet = Instantiate(bulletPrefab);
            bullet.transform.localScale *= .5f;
            bullet.transform.position = firePoint.position;
            // The impulse is the barrel-to-muzzle offset times Force, so moving those two child
            // transforms apart also makes the bullet faster.
            bullet.GetComponent<Rigidbody2D>().AddForce(new Vector2(firePoint.position.x - fireBarrel.position.x, firePoint.position.y - fireBarrel.position.y) * Force, ForceMode2D.Impulse);
            acc = 0;
            Destroy(bullet, 3);
        }
        else if (acc > FireRate / 15)
        {
            // With FireRate 1 the flash stays visible for about 0.067 seconds (1/15) after each
            // shot.
            muzzleSprite.sprite = null;
        }

        // After the third shot both counters reset, which starts the long pause again.
        if (_fireCount >= 3)
        {
            _burstAcc = 0;
            _fireCount = 0;
            muzzleSprite.sprite = null;
        }
    }
}
