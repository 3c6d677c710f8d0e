using UnityEngine;

/// <summary>
/// Marks a power-up pickup: 1 score booster, 2 gem booster, 3 pause time, 4 invincible.
/// </summary>
public class Powerup : MonoBehaviour
{
    public int powerupIndex;
}
