/*
 * Runs the server-side capture logic for team bases. Each registered base has its own
 * CaptureState, and progress changes are broadcast as network events. Nothing runs until the
 * level-started listener reads the capture and decay speeds and unpauses the controller. Pause
 * stops ticks and base events again. Every detectionInterval seconds, Tick checks started, living
 * players against each base's threat and capture radii, then broadcasts the states whose progress
 * changed. Base activation adds or decays progress and sends section events. The first full
 * capture fires the ready listeners once.
 */
using Feedback;
using Framework.ES;
using Framework.Service;
using Framework.Tick;
using Svelto.IoC;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using UDB;
using UnityEngine;

sealed class TeamBaseCaptureController : ComponentBase2, ITickable
{
	Dictionary<int, TeamBaseBehaviourServer> bases = new Dictionary<int, TeamBaseBehaviourServer>();

	Dictionary<int, CaptureState> captureStates = new Dictionary<int, CaptureState>();

	Dictionary<int, float> lastProgress = new Dictionary<int, float>();

	float elapsed;

	float playerCaptureSpeed;

	float decaySpeed;

	bool paused = true;

	Action<int> onCaptured;

	EventBus eventBus;

	CommandFactory commandFactory;

	CubeRegistry cubeRegistry;

	PlayerIdProvider playerIdProvider;

	DetectionService detectionService;

	LevelStartNotifier levelStartNotifier;

	BaseTimingConfig timingConfig;

	ThreatIndicator threatIndicator;

	HudController hudController;

	[Inject]
	public EventBus Events
	{
		private get
		{
			return eventBus;
		}
		set
		{
			eventBus = value;
		}
	}

	[Inject]
	public CommandFactory Commands
	{
		private get
		{
			return commandFactory;
		}
		set
		{
			commandFactory = value;
		}
	}

	[Inject]
	public CubeRegistry Cubes
	{
		private get
		{
			return cubeRegistry;
		}
		set
		{
			cubeRegistry = value;
		}
	}

	[Inject]
	public PlayerIdProvider PlayerIds
	{
		private get
		{
			return playerIdProvider;
		}
		set
		{
			playerIdProvider = value;
		}
	}

	[Inject]
	public DetectionService Detection
	{
		private get
		{
			return detectionService;
		}
		set
		{
			detectionService = value;
		}
	}

	[Inject]
	public LevelStartNotifier LevelStart
	{
		private get
		{
			return levelStartNotifier;
		}
		set
		{
			levelStartNotifier = value;
		}
	}

	[Inject]
	public BaseTimingConfig TimingConfig
	{
		private get
		{
			return timingConfig;
		}
		set
		{
			timingConfig = value;
		}
	}

	[Inject]
	public ThreatIndicator Threats
	{
		private get
		{
			return threatIndicator;
		}
		set
		{
			threatIndicator = value;
		}
	}

	[Inject]
	public HudController Hud
	{
		private get
		{
			return hudController;
		}
		set
		{
			hudController = value;
		}
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddBaseReadyListener(Action<int> onCaptured)
	{
		// Listeners are combined. All of them fire on the first capture and are then cleared.
		this.onCaptured = (Action<int>)Delegate.Combine(this.onCaptured, onCaptured);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveBaseReadyListener(Action<int> onCaptured)
	{
		this.onCaptured = (Action<int>)Delegate.Remove(this.onCaptured, onCaptured);
	}

	public void OnDependenciesInjected()
	{
		LevelStart.AddLevelStartedListener(OnLevelStarted);
	}

	void OnLevelStarted()
	{
		playerCaptureSpeed = TimingConfig.GetPlayerCaptureSpeed();
		decaySpeed = TimingConfig.GetDecaySpeed();
		paused = false;
	}

	public void Pause()
	{
		paused = true;
	}

	public void RegisterBase(TeamBaseBehaviourServer baseBehaviour)
	{
		// bases is written by indexer, but lastProgress and captureStates use Add. A second base
		// with the same teamId therefore throws after bases has already been overwritten.
		int baseTeamId = baseBehaviour.teamId;
		bases[baseTeamId] = baseBehaviour;
		lastProgress.Add(baseTeamId, 0f);
		captureStates.Add(baseTeamId, new CaptureState());
		captureStates[baseTeamId].AddCapturedListener(delegate
		{
			OnBaseCaptured(baseTeamId);
		});
		baseBehaviour.onBaseActivated += new Action<int, int, float>(OnBaseActivated);
		// Start and stop events are ignored while paused or once the base is captured.
		baseBehaviour.onBaseCaptureStarted += delegate(int teamId)
		{
			if(paused)
			{
				return;
			}
			if(captureStates[teamId].IsCaptured())
			{
				return;
			}
			SendCaptureStart(teamId);
		};
		baseBehaviour.onBaseCaptureStopped += delegate(int teamId)
		{
			if(paused)
			{
				return;
			}
			if(captureStates[teamId].IsCaptured())
			{
				return;
			}
			SendCaptureStop(teamId);
		};
		Hud.SetMode(HudController.HudMode.TeamBase);
	}

	public void SendInitialStates(int teamID)
	{
		// Sends one TeamBaseInitialise snapshot per base, and only to team teamID.
		using (Dictionary<int, CaptureState>.Enumerator enumerator = captureStates.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				KeyValuePair<int, CaptureState> item = enumerator.Current;
				int key = item.Key;
				CaptureState state = item.Value;
				CaptureSnapshot evt = new CaptureSnapshot(key, state.GetProgress(), state.GetSectionCount());
				Events.BroadcastToTeam(NetworkEvents.NetworkEvent.TeamBaseInitialise, teamID, evt);
			}
		}
	}

	public void CheckUnitDetection(int userid)
	{
		// The base looked up is the one of the player's own team. A player whose team has no base
		// is ignored.
		int playerTeamId = Cubes.GetTeam(userid);
		if(!bases.ContainsKey(playerTeamId))
		{
			return;
		}
		TeamBaseBehaviourServer teamBaseBehaviourServer = bases[playerTeamId];
		CaptureState state = captureStates[playerTeamId];
		Vector3 gameObjectPosition = Detection.GetPositionFrom(userid, teamBaseBehaviourServer.transform.position + teamBaseBehaviourServer.center);
		Vector3[] gunPosition = Detection.GetGunPositions(userid);
		// A player inside their own base's capture radius resets the current section, and a reset
		// is broadcast.
		if(Detection.IsWithinRadius(userid, gameObjectPosition, teamBaseBehaviourServer.radiusSquared, gunPosition))
		{
			state.ResetSection();
			SendCaptureReset(playerTeamId);
		}
	}

	void OnBaseActivated(int teamId, int userid, float progressPercentage)
	{
		if(paused)
		{
			return;
		}
		// The integer part of progress counts completed sections. For example, 1.8 plus 0.5 gives
		// 2.3. Since 2 is greater than 1, a section event is sent, and it is the final one if the
		// base has 2 sections. Decay never raises the count, so it sends nothing.
		int sectionsBefore = (int)captureStates[teamId].GetProgress();
		// A positive userid adds progress scaled by GetCaptureMultiplier and playerCaptureSpeed.
		// Zero or less decays progress by decaySpeed.
		if(userid > 0)
		{
			captureStates[teamId].AddProgress(progressPercentage * GetCaptureMultiplier(userid) * playerCaptureSpeed);
		}
		else
		{
			captureStates[teamId].Decay(progressPercentage * decaySpeed);
		}
		float sectionsAfter = (float)((int)captureStates[teamId].GetProgress());
		float sectionCount = (float)((int)captureStates[teamId].GetSectionCount());
		if(sectionsAfter > (float)sectionsBefore)
		{
			if(sectionsAfter == sectionCount)
			{
				SendFinalSectionComplete(teamId);
			}
			else
			{
				SendSectionComplete(teamId);
			}
		}
	}

	public void Tick(float dt)
	{
		if(paused)
		{
			return;
		}
		elapsed += dt;
		// Detection and state sending run once per detectionInterval seconds rather than every frame, and the
		// whole elapsed time is passed on.
		if(elapsed >= TimingConfig.detectionInterval)
		{
			DetectPlayers(elapsed);
			SendChangedStates();
			// No time is lost by this reset, since the whole elapsed span was just passed on.
			elapsed = 0f;
		}
	}

	void DetectPlayers(float deltaTime)
	{
		ReadOnlyCollection<int> startedPlayersId = PlayerIds.GetStartedPlayerIds();
		foreach (TeamBaseBehaviourServer teamBaseBehaviourServer in bases.Values)
		{
			int playerId;
			Vector3 gameObjectPosition;
			Vector3[] gunPosition;
			for(int j = 0; j < startedPlayersId.Count; j++)
			{
				playerId = startedPlayersId[j];
				// Dead players count neither as threats nor as capturers.
				if(Cubes.IsPlayerDead(playerId)) continue;
				gameObjectPosition = Detection.GetPositionFrom(playerId, teamBaseBehaviourServer.transform.position + teamBaseBehaviourServer.center);
				gunPosition = Detection.GetGunPositions(playerId);
				// Only opponents are tracked as threats. Entering the capture radius is reported
				// for every living player.
				if(teamBaseBehaviourServer.IsPlayerOpponent(playerId))
				{
					if(Detection.IsWithinRadius(playerId, gameObjectPosition, teamBaseBehaviourServer.GetThreatningRadiusSquared(), gunPosition))
					{
						Threats.AddThreat(playerId);
					}
					else
					{
						Threats.RemoveThreat(playerId);
					}
				}
				if(Detection.IsWithinRadius(playerId, gameObjectPosition, teamBaseBehaviourServer.radiusSquared, gunPosition))
				{
					teamBaseBehaviourServer.PlayerEntered(playerId);
				}
			}
			// Called once per base per pass, with the whole elapsed time.
			teamBaseBehaviourServer.EndDetection(deltaTime);
		}
	}

	void OnBaseCaptured(int teamId)
	{
		if(paused)
		{
			return;
		}
		// Listeners fire once and are then dropped, so later captures notify nobody until new
		// listeners are added.
		if(onCaptured != null)
		{
			onCaptured(teamId);
			onCaptured = null;
		}
	}

	void SendCaptureStart(int teamId)
	{
		CaptureState state = captureStates[teamId];
		CaptureSnapshot evt = new CaptureSnapshot(teamId, state.GetProgress(), state.GetSectionCount());
		Events.BroadcastToAll(NetworkEvents.NetworkEvent.TeamBaseCaptureStart, evt);
	}

	void SendCaptureReset(int teamId)
	{
		CaptureState state = captureStates[teamId];
		CaptureSnapshot evt = new CaptureSnapshot(teamId, state.GetProgress(), state.GetSectionCount());
		Events.BroadcastToAll(NetworkEvents.NetworkEvent.TeamBaseCaptureReset, evt);
	}

	void SendCaptureStop(int teamId)
	{
		CaptureState state = captureStates[teamId];
		CaptureSnapshot evt = new CaptureSnapshot(teamId, state.GetProgress(), state.GetSectionCount());
		Events.BroadcastToAll(NetworkEvents.NetworkEvent.TeamBaseCaptureStop, evt);
	}

	void SendSectionComplete(int teamId)
	{
		CaptureState state = captureStates[teamId];
		CaptureSnapshot evt = new CaptureSnapshot(teamId, state.GetProgress(), state.GetSectionCount());
		Events.BroadcastToAll(NetworkEvents.NetworkEvent.TeamBaseSectionComplete, evt);
	}

	void SendFinalSectionComplete(int teamId)
	{
		CaptureState state = captureStates[teamId];
		CaptureSnapshot evt = new CaptureSnapshot(teamId, state.GetProgress(), state.GetSectionCount());
		Events.BroadcastToAll(NetworkEvents.NetworkEvent.TeamBaseFinalSectionComplete, evt);
	}

	void SendChangedStates()
	{
		foreach (KeyValuePair<int, CaptureState> item in captureStates)
		{
			int key = item.Key;
			float progress = item.Value.GetProgress();
			// This is an exact float comparison. Only progress that changed since the last send is
			// broadcast, and the value sent is then stored.
			if(lastProgress[key] == progress)
			{
				continue;
			}
			SendState(key, item.Value);
			lastProgress[key] = progress;
		}
	}

	void SendState(int teamId, CaptureState teamBaseStatus)
	{
		CaptureSnapshot evt = new CaptureSnapshot(teamId, teamBaseStatus.GetProgress(), teamBaseStatus.GetSectionCount());
		Events.BroadcastToAll(NetworkEvents.NetworkEvent.TeamBaseState, evt);
	}

	float GetCaptureMultiplier(int userid)
	{
		// A value of 1 gives 1.0, 3 gives 1.5, and 5 or more gives the cap of 2.0.
		return 1f + Mathf.Min(userid - 1, 4) * 0.25f;
	}
}
