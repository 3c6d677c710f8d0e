using UnityEngine;

/// <summary>
/// Switches the character between its alive and dead looks.
/// </summary>
public class CharacterDead : MonoBehaviour
{
    public static CharacterDead instance;
    public GameObject aliveModel, deadModel;

    void Awake()
    {
        instance = this;
    }

    public void DeadPose()
    {
        deadModel.SetActive(true);
        aliveModel.SetActive(false);
    }

    public void AlivePose()
    {
        aliveModel.SetActive(true);
        deadModel.SetActive(false);
    }
}
