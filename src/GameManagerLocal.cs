/*
 * Empty Odin GlobalConfig asset loaded from Resources/LocalManagers, creatable from the
 * LocalManagers asset menu.
 */
using UnityEngine;
using Sirenix.Utilities;
using Sirenix.OdinInspector;

[GlobalConfig("Resources/LocalManagers", UseAsset = true), HideReferenceObjectPicker, HideMonoScript]
[CreateAssetMenu(menuName = "LocalManagers/GameManagerLocal")]
public class GameManagerLocal : GlobalConfig<GameManagerLocal>
{

}
