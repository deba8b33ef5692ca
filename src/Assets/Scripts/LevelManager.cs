/*
 * Keeps the inspector-defined levels in a static array so other code can look them up by id.
 * Unlocked states persist in PlayerPrefs under per-level keys. Awake restores the unlocked flags,
 * and SetLevelUnlocked writes them back at once. Selecting a level stores its prefabs in
 * GameManager's static fields and reloads the scene through ResetLevel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    [Serializable]
    public class Level
    {
        public LevelId id;
        public GameObject levelPrefab;
        public GameObject levelRagdoll;
        public int cost;
        public Sprite ragdollImagePreview;
        public bool unlocked;
    }

    public Level[] levels;
    private static Level[] _levels;
    public enum LevelId
    {
        Level1,
        Level2,
        Level3
    }
    
    // Level unlocked strings
    private static readonly Dictionary<LevelId, string> LevelUnlockedStrings = new Dictionary<LevelId, string>
    {
        {LevelId.Level2, "Level2Unlocked"},
        {LevelId.Level3, "Level3Unlocked"}
    };

    #region Unity events

    private void Awake()
    {
        _levels = levels;
        
        // Load unlocked states
        LoadLevelUnlockedState();
    }

    #endregion

    #region Static methods

    public static Level GetLevel(LevelId id)
    {
        // Single throws if no level or more than one level has the id, so each id that is looked
        // up must appear exactly once.
        return _levels.Single(l => l.id.Equals(id));
    }

    private void LoadLevelUnlockedState()
    {
        // Level 2
        if (PlayerPrefs.GetInt(LevelUnlockedStrings[LevelId.Level2], 0) > 0)
        {
            // Only ever sets the flag true; a stored 0 leaves the inspector's unlocked value as it
            // was.
            GetLevel(LevelId.Level2).unlocked = true;
        }
        
        // Level 3
        if (PlayerPrefs.GetInt(LevelUnlockedStrings[LevelId.Level3], 0) > 0)
        {
            GetLevel(LevelId.Level3).unlocked = true;
        }
    }

    public static void SetLevelUnlocked(LevelId id)
    {
        // Level1 has no key in the dictionary, so it returns here; indexing the dictionary with it
        // would throw KeyNotFoundException.
        if (id.Equals(LevelId.Level1))
        {
            return;
        }

        GetLevel(id).unlocked = true;
        
        PlayerPrefs.SetInt(LevelUnlockedStrings[id], 1);
        // Saves at once so the unlock is written to disk without waiting for the application to
        // quit.
        PlayerPrefs.Save();
    }

    public static void LevelSelected(Level level)
    {
        // Update prefabs
        GameManager.RagdollPrefab = level.levelRagdoll;
        // These static fields survive the reload, so GameManager's Awake in the new scene
        // instantiates them.
        GameManager.BackgroundPrefab = level.levelPrefab;
        
        // Reset level with current settings
        FindObjectOfType<GameManager>().ResetLevel();
    }

    #endregion


}
