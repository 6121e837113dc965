/*
 * Polls the PlayerIO room list and offers a room the player may join based on their current
 * ranking. Construction starts the loop: RefreshRooms waits for a client, ListRooms queries one
 * room type with fixed search criteria, and both success and failure schedule another refresh
 * after the retry delay. The list is therefore refreshed about every ten seconds until a world
 * switch sets the switching flag. Ranking updates and the switching signal arrive through
 * listeners added once dependencies are injected.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PlayerIOClient;
using Svelto.Context;
using Svelto.IoC;
using UnityEngine;

internal sealed class RoomListService : ComponentBase2, IWaitForFrameworkDestruction
{
  public bool isLoaded;
  private float _retryDelay = 10f;
  private Dictionary<string, RoomEntry> _rooms = new Dictionary<string, RoomEntry>();
  private Dictionary<string, string> _searchCriteria = new Dictionary<string, string>();
  private float _currentRanking;
  private bool established;
  private bool terminated;
  private bool _worldIsSwitching;
  private IRobotRanking _robotRanking;
  private NetworkStatusMonitor _userProfile;
  private IRankService _matchmaking;
  private PlayerSetupService _worldSwitchSignals;

  public RoomListService()
  {
    _searchCriteria.Add(StringDecryptor.GetString(-2055303430), StringDecryptor.GetString(-2055303413));
    // Runs before injection, so nothing reached from here may use the injected services.
    RefreshRooms();
  }

  [Inject]
  public IRobotRanking RobotRanking
  {
    private get { return _robotRanking; }
    set { _robotRanking = value; }
  }

  [Inject]
  public NetworkStatusMonitor UserProfile
  {
    private get { return _userProfile; }
    set { _userProfile = value; }
  }

  [Inject]
  public IRankService Matchmaking
  {
    private get { return _matchmaking; }
    set { _matchmaking = value; }
  }

  [Inject]
  public PlayerSetupService WorldSwitchSignals
  {
    private get { return _worldSwitchSignals; }
    set { _worldSwitchSignals = value; }
  }

  public void OnDependenciesInjected()
  {
    RobotRanking.AddCurrentRankingChangedListener(new Action<float, uint>(OnRankingChanged));
    WorldSwitchSignals.OnWorldIsSwitching.Add(OnWorldSwitching());
  }

  public void OnFrameworkDestroyed()
  {
    RobotRanking.RemoveCurrentRankingChangedListener(new Action<float, uint>(OnRankingChanged));
  }

  /// <summary>
  /// As an iterator, this body runs only when the returned enumerator is stepped; at that point it
  /// sets the flag that stops further listing.
  /// </summary>
  private IEnumerator OnWorldSwitching()
  {
    _worldIsSwitching = true;
    yield break;
  }

  public bool HasRooms()
  {
    return _rooms.Count > 0;
  }

  public RoomInfo FindJoinableRoom()
  {
    // A room is offered only after SetSwitchingState has run with false, with a positive ranking
    // and an unblocked queue.
    if (!established || terminated)
      return null;
    if (_currentRanking <= 0f)
      return null;
    if (Matchmaking.IsQueueBlocked())
      return null;
    // Returns the first entry that has room data and whose rank range admits the ranking;
    // dictionary order is not defined, so which match wins is not fixed.
    foreach (KeyValuePair<string, RoomEntry> room in _rooms)
    {
      if (room.Value.GetRoomData() != null && room.Value.IsRankAllowed(_currentRanking))
        return room.Value.GetRoomInfo();
    }
    return null;
  }

  public string GetPlayerRoomKey()
  {
    string playerKey = !UserProfile.HasRoomOverride() ? Session.GetCurrent().GetUserId() : UserProfile.GetRoomOverride();
    return playerKey + StringDecryptor.GetString(-2055303408);
  }

  public void SetSwitchingState(bool isSwitching)
  {
    terminated = isSwitching;
    established = true;
  }

  private void OnRankingChanged(float ranking, uint rank)
  {
    _currentRanking = ranking;
  }

  private void RefreshRooms()
  {
    ConnectionManager.GetInstance().RunWithClient(new Action<Client>(OnClientReady));
  }

  private void ListRooms(Client client, string roomType)
  {
    if (_worldIsSwitching)
      return;
    client.Multiplayer.ListRooms(roomType, _searchCriteria, 0, 0, new Callback<RoomInfo[]>(OnRoomsListed), error =>
    {
      TaskRunner.Instance.Run(WaitAndRefresh(_retryDelay));
    });
  }

  private IEnumerable WaitAndRefresh(float time)
  {
    // Counts the delay down by each frame's delta time; at 60 frames per second, 10 seconds takes
    // about 600 frames.
    while ((time -= Time.deltaTime) > 0f)
      yield return null;
    RefreshRooms();
  }

  private void StoreRooms(RoomInfo[] rooms)
  {
    // Each listing replaces the whole set; rooms whose data carries the excluded key and value are
    // left out.
    _rooms.Clear();
    for (int index = 0; index < rooms.Length; ++index)
    {
      Dictionary<string, string> roomData = rooms[index].RoomData;
      if (roomData.ContainsKey(StringDecryptor.GetString(-2055303388)) && roomData[StringDecryptor.GetString(-2055303388)] == StringDecryptor.GetString(-2055303413))
        continue;
      RoomEntry roomEntry = new RoomEntry(rooms[index]);
      _rooms.Add(rooms[index].Id, roomEntry);
    }
  }

  private void OnClientReady(Client client)
  {
    ListRooms(client, StringDecryptor.GetString(-2055303375));
  }

  private void OnRoomsListed(RoomInfo[] rooms)
  {
    StoreRooms(rooms);
    TaskRunner.Instance.Run(WaitAndRefresh(_retryDelay));
  }
}
