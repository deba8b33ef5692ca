/*
 * Shows exactly one of two child scroll views. Awake finds them by name, Start shows the weapon
 * view, and the two public methods switch which one is active.
 */
using UnityEngine;

namespace UI
{
    public class ContentPanelController : MonoBehaviour
    {
        private Transform _weaponScrollView;
        private Transform _levelScrollView;

        private void Awake()
        {
            // Find looks only at direct children by name; if either child is missing, the field
            // stays null and every SetActive call on it throws.
            _weaponScrollView = transform.Find("WeaponScrollView");
            _levelScrollView = transform.Find("LevelScrollView");
        }

        void Start()
        {
            _weaponScrollView.gameObject.SetActive(true);
            _levelScrollView.gameObject.SetActive(false);
        }
        
        public void SetToWeaponContent()
        {
            _weaponScrollView.gameObject.SetActive(true);
            _levelScrollView.gameObject.SetActive(false);
        }
        
        public void SetToLevelContent()
        {
            _weaponScrollView.gameObject.SetActive(false);
            _levelScrollView.gameObject.SetActive(true);
        }
    }
}
