/*
 * Tracks a player's level and fractional progress toward the next level from three sources that
 * load independently: the current level, the level-up table and the total RP earned. MaxValue
 * sentinels mark what has not arrived yet. Once all three are present, OnAllDataArrived pushes the
 * level to PlayerLevel, computes progress and fires the loaded and changed callbacks. Points
 * reported afterwards by the scheduler are added to the total, may raise the level by one or more
 * steps, and refresh progress.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Controls anything to do with level advancement
/// </summary>
internal sealed class PlayerLevelProgress : ComponentBase2, IPlayerLevelAdvancementController
{
    Action<float> _onLevelAdvancementChanged;
    Action<float> _onLevelAdvancementLoaded;
    uint _currentLevel;

    List<LevelUpData> _levelUpData;

    /// <summary>
    /// Total RP earned, counting up while collecting RP in game.
    /// </summary>
    uint _totalRP;

    float _currentLevelProgress;

    IFrameworkScheduler _rewardPointsSource;
    IPlayerLevelData _playerLevelData;
    IPlayerLevel _playerLevel;
    ITotalRPEarned _totalRpEarned;

    /// <summary>
    /// A shared no-op starts the callback chain, so invoking it needs no null check.
    /// </summary>
    static readonly System.Action<float> _sEmptyAction = (a) => { };
    
    public PlayerLevelProgress()
    {
        _onLevelAdvancementLoaded = (_sEmptyAction);
        _onLevelAdvancementChanged = (a) => { };
        // MaxValue means not loaded yet, and the checks below compare against these sentinels.
        _currentLevel = uint.MaxValue;
        _totalRP = uint.MaxValue;
        _currentLevelProgress = float.MaxValue;
    }

    [Svelto.IoC.Inject]
    public IFrameworkScheduler RewardPointsSource
    {
        private get { return _rewardPointsSource; }
        set { _rewardPointsSource = value; }
    }

    [Svelto.IoC.Inject]
    public IPlayerLevelData LevelData
    {
        private get { return _playerLevelData; }
        set { _playerLevelData = value; }
    }

    [Svelto.IoC.Inject]
    public IPlayerLevel PlayerLevel
    {
        private get { return _playerLevel; }
        set { _playerLevel = value; }
    }

    [Svelto.IoC.Inject]
    public ITotalRPEarned TotalRpEarned
    {
        private get { return _totalRpEarned; }
        set { _totalRpEarned = value; }
    }

    public void OnDependenciesInjected()
    {
        // Point events are subscribed only when a scheduler was injected.
        if (_rewardPointsSource != null)
        {
            _rewardPointsSource.OnAdvancementGained(
                (uint points) =>
                {
                    // Points that arrive before all data has loaded reach only the RP tracker.
                    if (_currentLevel == uint.MaxValue || _levelUpData == null || _totalRP == uint.MaxValue)
                    {
                        // Before loading completes, points still reach TotalRpEarned but are not
                        // added to _totalRP.
                        TotalRpEarned.ChangeTotalRPEarned((int) points);
                        return;
                    }
                    _totalRP += points;
                    TotalRpEarned.ChangeTotalRPEarned((int) points);
                    IsPlayerEligibleForNewLevel();
                    // Progress is computed after any level-up, so it is measured within the new
                    // level.
                    _onLevelAdvancementChanged(GetPlayerAdvancementForCurrentLevel());
                }); 
        }

        PlayerLevel.OnPlayerLevelChanged(OnPlayerLevelChanged);

        LevelData.OnLevelDataLoaded(
            (levels) =>
            {
                _levelUpData = levels;
                OnAllDataArrived();
            });

        TotalRpEarned.OnTotalRPEarnedLoaded(OnTotalEarnedRPLoaded); 
    }

    public void OnPlayerLevelProgressLoaded(System.Action<float> onXPLoaded)
    {
        // Progress that has already been computed is handed over at once; otherwise the callback
        // waits for AssignLevelUpData. Listeners for changes get no such replay.
        if (_currentLevelProgress != float.MaxValue)
        {
            onXPLoaded(_currentLevelProgress);
            return;
        }

        _onLevelAdvancementLoaded += onXPLoaded;
    }

    public void OnPlayerLevelProgressChanged(System.Action<float> onXPChanged)
    {
        _onLevelAdvancementChanged += onXPChanged;
    }

    public void RemovePlayerLevelProgressLoaded(System.Action<float> onXPLoaded)
    {
        _onLevelAdvancementLoaded -= onXPLoaded;
    }

    public void RemovePlayerLevelProgressChanged(System.Action<float> onXPChange)
    {
        _onLevelAdvancementChanged -= onXPChange;
    }

    void OnPlayerLevelChanged(uint level)
    {
        _currentLevel = level;
        OnAllDataArrived();
    }

    void OnTotalEarnedRPLoaded(uint RP)
    {
        _totalRP = RP;
        OnAllDataArrived();
    }

    void OnAllDataArrived()
    {
        //we need everything else updated first
        if (_currentLevel == uint.MaxValue ||
            _levelUpData == null || 
            _totalRP == uint.MaxValue)
            return;

        // Runs again on each later level change or reload, firing the loaded callbacks again each
        // time, since they are never removed.
        AssignLevelUpData();
    }

    void AssignLevelUpData()
    {
        SetPlayerLevel();
        // Called for its side effect of setting _currentLevelProgress, which the callbacks below
        // receive.
        GetPlayerAdvancementForCurrentLevel();
        _onLevelAdvancementLoaded(_currentLevelProgress);
        _onLevelAdvancementChanged(_currentLevelProgress);
    }

    void SetPlayerLevel()
    {
        PlayerLevel.SetPlayerLevel(_currentLevel);
    }

    void IsPlayerEligibleForNewLevel()
    {
        // Each entry holds the RP needed to leave that level, and the last level is never passed.
        // Example: with thresholds 100, 250 and 500, level 0 and 260 RP, the loop reaches level 2
        // and stops because there is no level 3 entry.
        while ((_currentLevel + 1L < _levelUpData.Count) && (_totalRP >= _levelUpData[(int)_currentLevel].pointsRequiredToGetNextLevel))
        {
            _currentLevel++;
            PlayerLevel.SetPlayerLevelAfterLoad(_currentLevel); //this is for credits info panel

            AnalyticsLogger.LevelComplete((int)_currentLevel);
        }
    }

    float GetPlayerAdvancementForCurrentLevel()
    {
        var pointsRequriedToNextLevel = _levelUpData[(int)_currentLevel].pointsRequiredToGetNextLevel;
        uint pointsRequriedToMyLevel = 0;

        if (_currentLevel > 0)
            pointsRequriedToMyLevel = _levelUpData[(int)_currentLevel - 1].pointsRequiredToGetNextLevel;

        if (pointsRequriedToNextLevel > pointsRequriedToMyLevel)
        {
            // Progress is the share of the current level's span already covered: at level 2 with
            // thresholds 250 and 500 and 260 RP, (260-250)/(500-250) gives 0.04.
            _currentLevelProgress = Mathf.Clamp01( (float)(_totalRP - pointsRequriedToMyLevel)     /   (pointsRequriedToNextLevel - pointsRequriedToMyLevel) );
        }
        else _currentLevelProgress = 1;

        return _currentLevelProgress;
    }
}
