/// <summary>
/// Runs during a world switch: without FadeIn while switching, with FadeIn after it; by ascending Priority.
/// </summary>
internal interface IRunOnWorldSwitching
{
    bool FadeIn { get; }
    int Priority { get; }
    float Duration { get; }
    void Execute(bool fadeIn);
}
