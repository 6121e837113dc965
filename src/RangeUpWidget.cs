using Svelto.IoC;
using UnityEngine;

/// <summary>
/// The rank-up view: hands itself to its controller and shows the rank before and after the battle,
/// appearing and leaving with its animations.
/// </summary>
internal sealed class RangeUpWidget : MonoBehaviour
{
    public uint previousRank;
    public uint newRank;

    [Inject] internal RangeUpScreenController Controller { private get; set; }

    void OnDependenciesInjected()
    {
        Controller.RangeUpView = this;
    }

    public void SetValues(uint previous, uint current)
    {
        previousRank = previous;
        newRank = current;
    }

    public void PlayShowAnimations()
    {
        gameObject.SetActive(true);
    }

    public void PlayHideAnimations()
    {
        gameObject.SetActive(false);
    }

    public bool IsActive()
    {
        return gameObject.activeSelf;
    }
}
