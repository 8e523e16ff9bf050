/*
 * Stored data adds fields for the current score and current level.
 */
using LorvaTor;
using Sirenix.OdinInspector;

public class StorageManager : StorageManagerBase
{
}

public class StorageData : StorageDataBase
{
    public int CurrentScore;
    public int CurrentLevel;
}
