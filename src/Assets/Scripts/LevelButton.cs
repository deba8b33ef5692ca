/*
 * Displays one level as a button with a preview taken from the level prefab, a ragdoll image, and
 * a lock overlay that shows the cost while the level is locked. SetLevel must run before either
 * click handler, since both read the stored level.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour
{
    private LevelManager.Level _level;

    private Image _levelImage;
    private Image _ragdollImage;
    private Transform  _levelLocked;
    

    private void Awake()
    {
        _levelImage  = transform.Find("LevelImage").GetComponent<Image>();
        _ragdollImage = transform.Find("RagdollImage").GetComponent<Image>();
        _levelLocked = transform.Find("LevelLocked");
    }

    public void SetLevel(LevelManager.Level level)
    {
        _level = level;
        // GetComponentInChildren also checks the prefab root, so the first SpriteRenderer found
        // there or below supplies the preview.
        _levelImage.sprite = level.levelPrefab.GetComponentInChildren<SpriteRenderer>().sprite;
        _ragdollImage.sprite = _level.ragdollImagePreview;
        _levelImage.preserveAspect = true;
        _ragdollImage.preserveAspect = true;

        if (level.unlocked)
        {
            _levelLocked.gameObject.SetActive(false);
            return;
        }

        _levelLocked.Find("Text").GetComponent<TextMeshProUGUI>().text = $"{level.cost}<sprite=0>";
    }

    public void ClickButton()
    {
        LevelManager.LevelSelected(_level);
    }

    public void ClickUnlock()
    {
        // The level is unlocked and the overlay hidden only when the balance covers the cost;
        // RemoveCurrency has already saved the new balance by then.
        if (CurrencyManager.RemoveCurrency(_level.cost))
        {
            LevelManager.SetLevelUnlocked(_level.id);
            
            
            _levelLocked.gameObject.SetActive(false);
        }
    }
    
    
}
