using UnityEngine;

/// <summary>
/// Deactivates its object life seconds after each time it is enabled.
/// </summary>
internal sealed class DisableAfterTime : MonoBehaviour
{
    public float life;

    float _elapsed;

    void OnEnable()
    {
        _elapsed = 0f;
    }

    void Update()
    {
        _elapsed += Time.deltaTime;
        if (_elapsed >= life)
            gameObject.SetActive(false);
    }
}
