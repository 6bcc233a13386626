/// <summary>
/// Runs in the editor and spawns the game menu prefab whenever this is enabled and no instance is
/// held yet.
/// </summary>
[UnityEngine.ExecuteInEditMode]
public class AddGameMenu : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject gameMenuPref;
    // Serialized, so the instance is still held after a reload and enabling again spawns no copy.
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject gm;
    private void OnEnable()
    {
        if(gm == null)
            gm = UnityEngine.Object.Instantiate(gameMenuPref, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
    }
}
