/// <summary>
/// Runs in the editor and spawns the game menu prefab whenever this is enabled and no instance is
/// held yet.
/// </summary>
[UnityEngine.ExecuteInEditMode]
public class AddGameMenu : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject gameMenuPref;
    private UnityEngine.GameObject gm;
    private void OnEnable()
    {
        // gm is not serialized, so it is null again after a reload, and enabling again can spawn
        // another copy.
        if(gm == null)
            gm = UnityEngine.Object.Instantiate(gameMenuPref, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
    }
}
