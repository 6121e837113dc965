using System;
using System.Collections.Generic;
using Svelto.IoC;
using UnityEngine;

/// <summary>
/// A team's base on the server: it registers with the capture controller on Start, collects the opponents
/// detected inside it, and at the end of each detection tells how many there were and when a capture
/// starts and stops.
/// </summary>
internal sealed class TeamBaseBehaviourServer : MonoBehaviour
{
    public int teamId;
    public Vector3 center;
    public float radiusSquared;
    public float threateningRadiusSquared;

    public event Action<int, int, float> onBaseActivated;
    public event Action<int> onBaseCaptureStarted;
    public event Action<int> onBaseCaptureStopped;

    readonly HashSet<int> _opponentsInside = new HashSet<int>();
    bool _capturing;

    [Inject] internal TeamBaseCaptureController CaptureController { private get; set; }
    [Inject] internal CubeRegistry Cubes { private get; set; }

    void Start()
    {
        CaptureController.RegisterBase(this);
    }

    public bool IsPlayerOpponent(int playerId)
    {
        return Cubes.GetTeam(playerId) != teamId;
    }

    public float GetThreatningRadiusSquared()
    {
        return threateningRadiusSquared;
    }

    public void PlayerEntered(int playerId)
    {
        if (IsPlayerOpponent(playerId))
            _opponentsInside.Add(playerId);
    }

    /// <summary>Ends a detection of deltaTime seconds: reports the opponents inside, then forgets them.</summary>
    public void EndDetection(float deltaTime)
    {
        int count = _opponentsInside.Count;
        _opponentsInside.Clear();
        if (count > 0 && !_capturing && onBaseCaptureStarted != null)
            onBaseCaptureStarted(teamId);
        if (count == 0 && _capturing && onBaseCaptureStopped != null)
            onBaseCaptureStopped(teamId);
        _capturing = count > 0;
        if (onBaseActivated != null)
            onBaseActivated(teamId, count, deltaTime);
    }
}
