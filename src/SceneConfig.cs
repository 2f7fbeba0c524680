/*
 * Scene-level settings reached through the static instance set in Awake: the start transform, the
 * player's movement sets and the MissionConfig the mission manager reads.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PlayerMovementData
{
    public List<PlayerMovement> listPlayerMovement;
    public int startCover;
}

public class SceneConfig : MonoBehaviour
{
    public static SceneConfig instance;
    public Transform transStart;
    [SerializeField]
    private List<PlayerMovementData> listPlayerMovementData;

    public MissionConfig misisonConfig;


    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Throws for an index outside the serialized list.
    /// </summary>
    public PlayerMovementData GetInfoMove(int index = 0)
    {
        return listPlayerMovementData[index];
    }


}
