/*
 * Holds one level's stats and the price of upgrading from that level.
 */
using UnityEngine;

public class TankLevelStats : MonoBehaviour
{

    public int health;
    public int speed;
    public int damage;
    public int fireRate;
    public int upgradePrice;

}
