namespace Framework.Tick
{
    /// <summary>
    /// Ticked once a frame by the tick engine.
    /// </summary>
    internal interface ITickable
    {
        void Tick(float deltaTime);
    }
}
