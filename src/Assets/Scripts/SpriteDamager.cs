/*
 * Paints damage onto a sprite by replacing random pixels of a private copy of its texture. The new
 * pixels take colors between damageColorFrom and damageColorTo, or are fully transparent when the
 * blood setting is off. Collisions from CollisionDetector2D draw damage at most once per cooldown,
 * and only while their summed force stays under the cap. LimbController2D calls DrawDamageOnSprite
 * directly for explosions.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;


[RequireComponent(typeof(CollisionDetector2D), typeof(SpriteRenderer))]
public class SpriteDamager : MonoBehaviour
{

    private float _maxAmount          = 1000f;
    private float _cooldown           = .25f;

    /// <summary>
    /// Stays true until a BloodEnabled broadcast arrives from SettingsManager.
    /// </summary>
    private bool _bloodEnabled = true;

    public Color damageColorFrom;
    public Color damageColorTo;

    private float _accAmount;
    private float _acc;

    private CollisionDetector2D _collisionDetector;
    private SpriteRenderer _renderer;

    private Sprite _damageSprite;
    private Rect _pixelRect;
    
    private void Awake()
    {
        _collisionDetector = GetComponent<CollisionDetector2D>();
        _renderer = GetComponent<SpriteRenderer>();
        
        CreateLocalTexture();
    }

    private void OnEnable()
    {
        _collisionDetector.OnCollision += Collision;
        SettingsManager.OnSettingChanged += OnSettingChanged;
    }

    private void OnSettingChanged(SettingsManager.Setting setting, int value)
    {
        if (setting.Equals(SettingsManager.Setting.BloodEnabled))
        {
            _bloodEnabled = value > 0;
        }
    }

    private void OnDisable()
    {
        _collisionDetector.OnCollision -= Collision;
        SettingsManager.OnSettingChanged -= OnSettingChanged;
    }

    private void Update()
    {
        _acc += Time.deltaTime;
    }

    private void CreateLocalTexture()
    {
        // Copies only this sprite's rectangle into a new texture, so painting never touches the
        // shared texture. The source texture must be readable for GetPixels to work, and the new
        // sprite pivots at its center.
        _pixelRect = _renderer.sprite.textureRect;
        var data = _renderer.sprite.texture.GetPixels((int)_pixelRect.x, (int)_pixelRect.y, 
            (int)_pixelRect.width,
            (int)_pixelRect.height);
        var texture = new Texture2D((int) _pixelRect.width, (int) _pixelRect.height);
        texture.filterMode = FilterMode.Point;

        _damageSprite = Sprite.Create(texture, new Rect(0, 0, _pixelRect.width, _pixelRect.height),
            Vector2.one / 2f, _renderer.sprite.pixelsPerUnit);
        _renderer.sprite = _damageSprite;
        
        _damageSprite.texture.SetPixels(data);
        _damageSprite.texture.Apply();

    }

    private void Collision(Vector2 pos, float amount)
    {
        _accAmount += amount;
        // Every collision adds to the total even when nothing is drawn, so once 1000 total force
        // has arrived, collisions stop drawing.
        if (_accAmount < _maxAmount && _acc > _cooldown)
        {
            DrawDamageOnSprite(amount);
            _acc = 0f;
        }
    }

    public void DrawDamageOnSprite(float amount)
    {
        var data = _damageSprite.texture.GetPixels();
        var dmgPercent = amount / _maxAmount;
        // A hit of 100 against the 1000 cap damages 10% of the pixels, which is 409 writes on a
        // 64x64 texture. The indices are random and may repeat.
        var pixelsToDamage = (int)(data.Length * dmgPercent);
        
        for (var i = 0; i < pixelsToDamage; i++)
        {
            var indexToDamage = Random.Range(0, data.Length);
            var colorToDamage = Color.Lerp(damageColorFrom, damageColorTo, Random.Range(0f, 1f));

            if (!_bloodEnabled)
            {
                colorToDamage = new Color(0f, 0f, 0f, 0f);
            }
            

            data[indexToDamage] = colorToDamage;
        }

        _damageSprite.texture.SetPixels(data);
        _damageSprite.texture.Apply();
    }

    private void Initialize()
    {
        _accAmount = 0;
    }
}
