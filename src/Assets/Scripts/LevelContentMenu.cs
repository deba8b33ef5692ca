/*
 * On Start, creates one LevelButton under this object for each LevelId value, in the enum's value
 * order, and gives each the level that LevelManager returns for that id.
 */
using UnityEngine;

public class LevelContentMenu : MonoBehaviour
{
    public GameObject LevelButtonPrefab;

    private void Start()
    {
        InstantiateLevelButtons();
    }

    private void InstantiateLevelButtons()
    {
        foreach (LevelManager.LevelId id in System.Enum.GetValues(typeof(LevelManager.LevelId)))
        {
            var level = LevelManager.GetLevel(id);
            var obj   = Instantiate(LevelButtonPrefab, transform);
            var comp  = obj.GetComponent<LevelButton>();
            comp.SetLevel(level);
        }
    }
}
