/*
 * Config asset loaded from Resources/LocalManagers that holds a level id and level name,
 * defaulting to 1 and Level1.
 */
using Sirenix.OdinInspector;
using Sirenix.Utilities;
using UnityEngine;

[GlobalConfig("Resources/LocalManagers", UseAsset = true)]
[CreateAssetMenu(menuName = "LocalManagers/LevelManagerLocal")]
[HideMonoScript]
[HideReferenceObjectPicker]
public class LevelManagerLocal : GlobalConfig<LevelManagerLocal>
{
    public int LevelId = 1;
    public string LevelName = "Level1";
    
}
