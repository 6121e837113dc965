using Svelto.IoC;
using UnityEngine;

/// <summary>
/// The blur drawn behind the interface; it hands itself to the BlurEffectToggle.
/// </summary>
internal sealed class InterfaceBlurEffect : MonoBehaviour
{
    [Inject] internal BlurEffectToggle Toggle { private get; set; }

    /// <summary>Whether the blur is drawn.</summary>
    public bool effectsEnabled { get; private set; }

    void OnDependenciesInjected()
    {
        Toggle.blurEffect = this;
    }

    public void EnableEffects(bool enable)
    {
        effectsEnabled = enable;
    }
}
