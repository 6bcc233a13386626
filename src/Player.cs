/*
 * A lazily created plain object, not a Unity component, that holds the bought power-up flags and
 * the selected tank type. It lives only in memory, and nothing here saves it.
 */
using RENLEZA;

/// <summary>
/// The player's choices kept for the whole run: bought power-ups and the selected tank.
/// </summary>
public class Player
{
    private static Player _instance;

    public static Player instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new Player();
            }
            return _instance;
        }
    }

    public bool PU_BouncyBullets;
    public bool PU_SniperBullets;
    public bool PU_HeavyBullets;
    public bool PU_ClusterBullets;
    public bool PU_Health;
    public bool PU_Speed;
    public bool PU_Fire;
    public bool PU_Reflection;

    /// <summary>
    /// Changed only through SetSelectedTankType; until then it is Light, the first TankType value.
    /// </summary>
    public TankType selectedTankType { get; private set; }

    public void SetSelectedTankType(TankType tankType)
    {
        selectedTankType = tankType;
    }

    /// <summary>
    /// Clears all eight power-up flags, so a new PU_ field has to be added here too or it survives
    /// the reset.
    /// </summary>
    public void RemovePU()
    {
        PU_BouncyBullets = PU_SniperBullets = PU_HeavyBullets = PU_ClusterBullets = false;
        PU_Health = PU_Speed = PU_Fire = PU_Reflection = false;
    }
}
