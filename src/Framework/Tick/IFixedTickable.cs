namespace Framework.Tick
{
    /// <summary>
    /// Ticked once a fixed frame by the tick engine.
    /// </summary>
    internal interface IFixedTickable
    {
        void FixedTick(float deltaTime);
    }
}
