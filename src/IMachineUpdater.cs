/// <summary>
/// Moves a remote machine each frame and fixed frame, on its own playback clock.
/// </summary>
internal interface IMachineUpdater
{
    void SetPing(float ping);
    float GetCurrentTime();
    void Tick(float deltaTime);
    void FixedTick(float deltaTime);
}
