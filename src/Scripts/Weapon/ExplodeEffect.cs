/*
 * Plays a two-frame explosion: Explode shows texture0, switches to texture1 at half of Duration,
 * and destroys the object after the full 0.1 seconds.
 */
using UnityEngine;

public class ExplodeEffect : MonoBehaviour
{
    private SpriteRenderer _spriteRenderer;
    public Sprite texture0;
    public Sprite texture1;
    private float Duration = 0.1f;
    
    private void Start()
    {
        _spriteRenderer = GetComponent<SpriteRenderer>();
    }

    public void Explode()
    {
        _spriteRenderer.sprite = texture0;
        // Invoke looks the method up by its string name, so renaming EndExplode silently stops the
        // second frame.
        Invoke("EndExplode", Duration / 2);
        Destroy(gameObject, Duration);
    }
    
    private void EndExplode()
    {
        _spriteRenderer.sprite = texture1;
    }
}
