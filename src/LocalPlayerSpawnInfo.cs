using UnityEngine;

/// <summary>
/// How the local player's machine spawned: the player, team, pose, user name, garage slot and the centre
/// of mass of its first body.
/// </summary>
internal sealed class LocalPlayerSpawnInfo
{
    public int playerId;
    public int teamId;
    public Vector3 position;
    public Quaternion rotation;
    public string userName;
    public int garageSlot;
    public Vector3 centerOfMass;

    public LocalPlayerSpawnInfo(int playerId, int teamId, Vector3 position, Quaternion rotation, string userName, int garageSlot, Vector3 centerOfMass)
    {
        this.playerId = playerId;
        this.teamId = teamId;
        this.position = position;
        this.rotation = rotation;
        this.userName = userName;
        this.garageSlot = garageSlot;
        this.centerOfMass = centerOfMass;
    }
}
