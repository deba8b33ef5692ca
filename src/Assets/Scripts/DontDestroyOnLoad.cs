using UnityEngine;

/// Lets object survive scene changes
/// Only works on objects that are root in scene hierarchy
public class DontDestroyOnLoad : MonoBehaviour
{
    // Private
    private static GameObject _instance;

    private void Awake()
    {
        // Singleton
        if (!_instance)
        {
            _instance = gameObject;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        DontDestroyOnLoad(_instance);
    }
}
