/*
 * Empty Level component plus LevelData, a name holder whose int constructor turns e.g. 3 into "3".
 */
using UnityEngine;

public class Level : MonoBehaviour
{
  
}

public class LevelData
{
    public string Name;

    public LevelData(string i_LevelName)
    {
        Name = i_LevelName;
    }

    public LevelData(int i_LevelNumber)
    {
        Name = i_LevelNumber.ToString();
    }
}
