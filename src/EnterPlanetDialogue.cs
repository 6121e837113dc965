using Svelto.IoC;
using UnityEngine;

/// <summary>
/// The boss planet dialogue: hands itself to its controller, shows and hides itself and keeps the
/// availability and times it was given.
/// </summary>
internal sealed class EnterPlanetDialogue : MonoBehaviour
{
    public bool bossAvailable;
    public int currentCooldownTime;
    public int totalCooldownTime;
    public int rankMatchTime;

    [Inject] internal EnterPlanetController Controller { private get; set; }

    void OnDependenciesInjected()
    {
        Controller.enterPlanetDialogue = this;
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public bool IsActive()
    {
        return gameObject.activeSelf;
    }

    public void SetBossAvailaility(bool available)
    {
        bossAvailable = available;
    }

    public void SetCurrentCooldownTime(int time)
    {
        currentCooldownTime = time;
    }

    public void SetTotalCooldownTime(int time)
    {
        totalCooldownTime = time;
    }

    public void SetRankMatchTime(int time)
    {
        rankMatchTime = time;
    }
}
