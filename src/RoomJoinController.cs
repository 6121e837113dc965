/*
 * Picks a multiplayer room by listing rooms through the PlayerIO client and filtering them by
 * tier, room-data flags and occupancy. Each listing waits, as a polling TaskRunner task, until the
 * load-balancing request started in OnDependenciesInjected delivers the tier mapping. Room IDs are
 * split on underscores, and the middle field holds a tier that is compared against the mapped
 * tier.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using PlayerIOClient;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;

internal sealed class RoomJoinController : ComponentBase2
{
	/// <summary>
	/// Only the success callback of the load-balancing request sets this. OnServiceRequestError
	/// leaves it false, so queued waiters keep polling.
	/// </summary>
	private bool _tiersRetrieved;

	/// <summary>
	/// Maps a robot tier to the tier written in room IDs. A tier missing from the mapping makes
	/// GetMappedTier throw.
	/// </summary>
	private Dictionary<uint, uint> _wonTierMapping;

	private IRobotTier _robotTier;

	private IServiceRequestFactory _serviceRequestFactory;

	private UserProfileData _userProfile;

	private RoomListService _session;

	private IRankService _inventory;

	private NetworkStatusMonitor _networkStatus;

	/// <summary>
	/// Static, so every instance shares it. A non-empty value short-circuits TryJoinRoom, and it
	/// makes NeedsReconnect return false once the earlier checks there pass.
	/// </summary>
	public static string pendingErrorMessage = string.Empty;

	[Inject]
	internal IRobotTier RobotTier
	{
		private get
		{
			return this._robotTier;
		}
		set
		{
			this._robotTier = value;
		}
	}

	[Inject]
	internal IServiceRequestFactory RequestFactory
	{
		private get
		{
			return this._serviceRequestFactory;
		}
		set
		{
			this._serviceRequestFactory = value;
		}
	}

	[Inject]
	internal UserProfileData UserProfile
	{
		private get
		{
			return this._userProfile;
		}
		set
		{
			this._userProfile = value;
		}
	}

	[Inject]
	internal RoomListService Session
	{
		private get
		{
			return this._session;
		}
		set
		{
			this._session = value;
		}
	}

	[Inject]
	internal IRankService Inventory
	{
		private get
		{
			return this._inventory;
		}
		set
		{
			this._inventory = value;
		}
	}

	[Inject]
	internal NetworkStatusMonitor NetworkStatus
	{
		private get
		{
			return this._networkStatus;
		}
		set
		{
			this._networkStatus = value;
		}
	}

	/// <summary>
	/// Issues the load-balancing request once. Its answer fills the tier mapping that every room
	/// query waits for.
	/// </summary>
	public void OnDependenciesInjected()
	{
		IServiceRequest serviceRequest = this.RequestFactory.Create<ILoadBalancingTask>().SetAnswer(new ServiceAnswer<LoadBalancingResult>(new Action<LoadBalancingResult>(this.TierWinConfigRequestReceivedCallback), new Action<ServiceBehaviour>(this.OnServiceRequestError)));
		serviceRequest.Execute();
	}

	public void TryJoinRoom(Client client, string roomName, Action<string> onRoomFound, Action<string> onRoomFailed)
	{

		// A pending message goes straight to a callback and no listing runs: onRoomFailed when the
		// session is loaded and the network is connected, onRoomFound otherwise.
		if (!string.IsNullOrEmpty(pendingErrorMessage))
		{
			if (this.Session.isLoaded && this.NetworkStatus.IsConnected())
			{
				onRoomFailed(pendingErrorMessage);
			}
			else
			{
				onRoomFound(pendingErrorMessage);
			}
			return;
		}

		// With a loaded session, the player's room key is passed to onRoomFailed and no rooms are
		// listed.
		if (this.Session.isLoaded)
		{
			onRoomFailed(this.Session.GetPlayerRoomKey());
			return;
		}

		this.RunWhenTiersRetrieved(() =>
		{
			// A failed listing reaches onRoomFailed with its message.
			client.Multiplayer.ListRooms(roomName, null, 0, 0, delegate (RoomInfo[] roomInfoArray)
			{
				uint currentTier = this.RobotTier.currentTier;
				string roomId = this.GetRoomId(roomInfoArray, currentTier);
				onRoomFound(roomId);
			}, delegate (PlayerIOError ex)
			{
				onRoomFailed(ex.Message);
			});
		});
	}

	private string GetRoomId(RoomInfo[] roomInfoArray, uint queriedTier)
	{
		string roomId = string.Empty;
		RoomInfo roomInfo = this.GetRoomInfo(roomInfoArray, queriedTier);
		if (roomInfo != null)
		{
			roomId = roomInfo.Id;
		}
		return roomId;
	}

	public void RequestRoomIdForTier(Client client, uint tier, string roomName, Action<string> onRoomFound, Action<string> onRoomFailed)
	{
		if (this.Session.isLoaded)
		{
			onRoomFailed(this.Session.GetPlayerRoomKey());
			return;
		}
		// Waits first for the current tier file and then for the tier mapping, then filters by the
		// tier passed in instead of the robot's current tier.
		this.RunWhenCurrentTierLoaded(() =>
		{
			this.RunWhenTiersRetrieved(() =>
			{
				client.Multiplayer.ListRooms(roomName, null, 0, 0, delegate (RoomInfo[] roomInfoArray)
				{
					string roomId = this.GetRoomId(roomInfoArray, tier);
					onRoomFound(roomId);
				}, delegate (PlayerIOError ex)
				{
					onRoomFailed(ex.Message);
				});
			});
		});
	}

	public void JoinAnyRoom(Client client, string roomName, Action<string> onRoomCreated, Action onRoomFailed)
	{
		// Each miss calls onRoomFailed and then schedules another attempt, so one call can report
		// failure many times. A listing error reports failure once and stops.
		Action joinRandomRoom = delegate ()
		{
			client.Multiplayer.ListRooms(roomName, null, 0, 0, new Callback<RoomInfo[]>(delegate (RoomInfo[] roomInfos)
			{
				RoomInfo roomInfo = this.GetRoomWithBotTier(roomInfos);
				if (roomInfo != null)
				{
					onRoomCreated(roomInfo.Id);
					return;
				}
				onRoomFailed();
				// With retryTime 0, the delay loop exits on its first step whenever Time.deltaTime
				// is positive, so the rooms are listed again almost at once.
				TaskRunner.Instance.Run(this.DelayedJoinAnyRoom(0f, client, roomName, onRoomCreated, onRoomFailed));
			}), delegate (PlayerIOError ex)
			{
				ConnectionManager.GetInstance().GetClient().ErrorLog.WriteError(StringDecryptor.GetString(-2055277525) + ex.Message, ex);
				onRoomFailed();
			});
		};
		this.RunWhenTiersRetrieved(joinRandomRoom);
	}

	/// <summary>
	/// The checks run in order and the first match decides. No tier mapping yet gives false. A
	/// loaded session compares the ID against its room key. A special room follows the special-room
	/// queue, and a joinable session room reverses that. Otherwise the tiers are compared.
	/// </summary>
	public bool NeedsReconnect(string roomId)
	{
		if (!this._tiersRetrieved)
		{
			return false;
		}
		bool isSpecialRoom = this.IsSpecialRoom(roomId);
		if (this.Session.isLoaded)
		{
			return roomId != this.Session.GetPlayerRoomKey();
		}
		if (isSpecialRoom)
		{
			return this.Inventory.IsQueuedForSpecialRoom();
		}
		if (this.Session.FindJoinableRoom() != null)
		{
			return !this.Inventory.IsQueuedForSpecialRoom();
		}
		if (string.IsNullOrEmpty(pendingErrorMessage))
		{
			if (string.IsNullOrEmpty(roomId))
			{
				return true;
			}
			// For example, room ID a_2_b gives tier 2, so if the current tier maps to 2 no
			// reconnect is needed. The ID needs a second underscore field, or parsing throws.
			return !(this.GetRoomTier(roomId) == this.GetMappedTier(this.RobotTier.currentTier));
		}
		return false;
	}

	/// <summary>
	/// A room is special when the text after its last underscore equals a fixed marker. An ID
	/// without underscores is compared whole.
	/// </summary>
	private bool IsSpecialRoom(string roomId)
	{
		if (string.IsNullOrEmpty(roomId))
		{
			return false;
		}
		string[] idFields = roomId.Split('_');
		if (idFields.Length <= 0)
		{
			return false;
		}
		return idFields[idFields.Length - 1] == StringDecryptor.GetString(-2055277477);
	}

	/// <summary>
	/// Takes the second underscore-separated field. It throws if the ID has fewer than two fields
	/// or if that field is not an unsigned number.
	/// </summary>
	private uint GetRoomTier(string roomId)
	{
		string[] idFields = roomId.Split('_');
		return uint.Parse(idFields[1]);
	}

	private uint GetMappedTier(uint tier)
	{
		return this._wonTierMapping[tier];
	}

	/// <summary>
	/// A null client or session returns silently, and listing errors are ignored. The listing is
	/// queried by tierName, while roomName is matched against the IDs.
	/// </summary>
	internal void VerifyRoomFreshness(Client client, RoomSession session, DateTime lastUpdated, string roomName, string tierName)
	{
		if (client == null || session == null)
		{
			return;
		}
		this.RunWhenTiersRetrieved(() =>
		{
			client.Multiplayer.ListRooms(tierName, null, 0, 0, delegate (RoomInfo[] roomInfoArray)
			{
				this.CheckRoomFreshness(session, lastUpdated, roomName, roomInfoArray);
			}, delegate (PlayerIOError ex)
			{
			});
		});
	}

	/// <summary>
	/// Leaves the session when the named room is missing from the listing or when its room-data
	/// timestamp is later than lastUpdated. Equal timestamps count as fresh.
	/// </summary>
	private void CheckRoomFreshness(RoomSession session, DateTime lastUpdated, string roomName, RoomInfo[] roomInfoArray)
	{
		bool isOutdated = false;
		bool found = false;
		for (int i = 0; i < roomInfoArray.Length; i++)
		{
			RoomInfo roomInfo = roomInfoArray[i];
			if (roomName == roomInfo.Id)
			{
				found = true;
				DateTime roomUpdated = ParseRoomTimestamp(roomInfo.RoomData[StringDecryptor.GetString(-2055277472)]);
				if (roomUpdated > lastUpdated)
				{
					isOutdated = true;
					break;
				}
			}
		}
		if (isOutdated || !found)
		{
			ConnectionManager.GetInstance().GetClient().ErrorLog.WriteError(string.Concat(new object[] { StringDecryptor.GetString(-2055277443), found, StringDecryptor.GetString(-2055303247), roomName }));
			Debug.LogError(string.Concat(new object[] { StringDecryptor.GetString(-2055277443), found, StringDecryptor.GetString(-2055303247), roomName }));
			session.Leave();
		}
	}

	/// <summary>
	/// Uses a fixed culture with useUserOverride false, so the machine's regional settings don't
	/// change how timestamps are read.
	/// </summary>
	public static DateTime ParseRoomTimestamp(string timestamp)
	{
		return DateTime.Parse(timestamp, new CultureInfo(StringDecryptor.GetString(-2055277395), false));
	}

	private IEnumerable DelayedJoinAnyRoom(float retryTime, Client client, string roomName, Action<string> onRoomCreated, Action onRoomFailed)
	{
		float waitTilRetry = retryTime;
		for (;;)
		{
			waitTilRetry -= Time.deltaTime;
			if (waitTilRetry < 0f)
			{
				break;
			}
			yield return null;
		}
		this.JoinAnyRoom(client, roomName, onRoomCreated, onRoomFailed);
	}

	/// <summary>
	/// Queues a task that polls each step until the tier mapping arrives, then runs the action
	/// once. If the mapping is already present, the action runs on the task's first step.
	/// </summary>
	private void RunWhenTiersRetrieved(Action onRetrieved)
	{
		TaskRunner.Instance.Run(this.WaitForTiersRetrieved(onRetrieved));
	}

	private IEnumerator WaitForTiersRetrieved(Action onRetrieved)
	{
		while (!this._tiersRetrieved)
		{
			yield return null;
		}
		onRetrieved();
	}

	private void RunWhenCurrentTierLoaded(Action onLoaded)
	{
		TaskRunner.Instance.Run(this.WaitForCurrentTierFileToLoad(onLoaded));
	}

	private IEnumerator WaitForCurrentTierFileToLoad(Action onLoaded)
	{
		while (!this.RobotTier.CurrentTierLoaded())
		{
			yield return null;
		}
		onLoaded();
		yield break;
	}

	private void TierWinConfigRequestReceivedCallback(LoadBalancingResult response)
	{
		this._wonTierMapping = response.tierMapping;
		this._tiersRetrieved = true;
	}

	private void OnServiceRequestError(ServiceBehaviour error)
	{
		ErrorWindow.ShowStandardErrorWindow(error);
	}

	/// <summary>
	/// When the session is not loaded and has rooms, a joinable room from it is preferred over the
	/// listing. Otherwise the listing is filtered by tier and by ranking use, and the
	/// least-populated room wins.
	/// </summary>
	private RoomInfo GetRoomInfo(RoomInfo[] roomInfoArray, uint queriedTier)
	{
		RoomInfo roomInfo;
		if (!this.Session.isLoaded && this.Session.HasRooms())
		{
			roomInfo = this.Session.FindJoinableRoom();
			if (roomInfo != null)
			{
				return roomInfo;
			}
		}
		List<RoomInfo> queriedRooms = this.GetAllQueriedRooms(roomInfoArray, queriedTier);
		return this.GetFirstNotFullRoom(queriedRooms);
	}

	private RoomInfo GetRoomWithBotTier(RoomInfo[] roomInfoArray)
	{
		List<RoomInfo> queriedRooms = this.GetAllRoomsWithRoomDataInfo(roomInfoArray);
		RoomInfo result = this.GetFirstNotFullStrongBotRoom(queriedRooms);
		return result;
	}

	private bool IsRoomIdInQueriedRooms(RoomInfo[] roomInfoArray, string roomId)
	{
		for (int i = 0; i < roomInfoArray.Length; i++)
		{
			if (roomInfoArray[i].Id == roomId)
			{
				return true;
			}
		}
		return false;
	}

	private List<RoomInfo> GetAllQueriedRooms(RoomInfo[] roomInfoArray, uint queriedTier)
	{
		List<RoomInfo> queriedRooms = new List<RoomInfo>();
		for (int j = 0; j < roomInfoArray.Length; j++)
		{
			// IsRoomTierOK calls back synchronously, so the lambda still sees the current j, and
			// rooms are added in listing order.
			this.IsRoomTierOK(roomInfoArray[j].Id, queriedTier, delegate (bool tierOk)
			{
				if (tierOk && this.DoesRoomUseRankings(roomInfoArray[j].RoomData))
				{
					queriedRooms.Add(roomInfoArray[j]);
				}
			});
		}
		return queriedRooms;
	}

	private List<RoomInfo> GetAllRoomsWithRoomDataInfo(RoomInfo[] roomInfoArray)
	{
		List<RoomInfo> botTierRooms = new List<RoomInfo>();
		for (int i = 0; i < roomInfoArray.Length; i++)
		{
			if (this.DoesRoomContainBotTier(roomInfoArray[i].RoomData))
			{
				botTierRooms.Add(roomInfoArray[i]);
			}
		}
		return botTierRooms;
	}

	private bool DoesRoomUseRankings(Dictionary<string, string> roomData)
	{
		return !this.DoesRoomIgnoreRankings(roomData);
	}

	private bool DoesRoomContainBotTier(Dictionary<string, string> roomData)
	{
		return !DoesRoomIgnoreTierRestrictions(roomData) && this.DoesRoomContainCorrectTier(roomData);
	}

	/// <summary>
	/// Passes unless the flag key parses to true while the bot count is not given as zero. For
	/// example, flag true with 0 bots passes, flag true with 3 bots fails, and no flag passes.
	/// </summary>
	private bool DoesRoomContainCorrectTier(Dictionary<string, string> roomData)
	{
		bool value = true;
		bool isFlagSet = roomData.ContainsKey(StringDecryptor.GetString(-2055303430)) && bool.Parse(roomData[StringDecryptor.GetString(-2055303430)]) == value;
		bool hasNoBots = roomData.ContainsKey(StringDecryptor.GetString(-2055277391)) && int.Parse(roomData[StringDecryptor.GetString(-2055277391)]) == 0;
		return !isFlagSet || hasNoBots;
	}

	/// <summary>
	/// Answers through the callback. Special rooms, and IDs without exactly three underscore
	/// fields, get false. Otherwise the middle field must equal the mapped queried tier: a_2_b
	/// matches when the queried tier maps to 2.
	/// </summary>
	private void IsRoomTierOK(string roomID, uint queriedTier, Action<bool> res)
	{
		string[] idFields = roomID.Split('_');
		if (idFields.Length <= 0)
		{
			res(false);
		}
		if (idFields[idFields.Length - 1] == StringDecryptor.GetString(-2055277477))
		{
			res(false);
		}
		else
		{
			if (idFields.Length != 3)
			{
				res(false);
				return;
			}
			uint roomTier = uint.Parse(idFields[1]);
			uint mappedTier = this.GetMappedTier(queriedTier);
			res(roomTier == mappedTier);
		}
	}

	private bool DoesRoomIgnoreRankings(Dictionary<string, string> roomData)
	{
		return roomData.ContainsKey(StringDecryptor.GetString(-2055303388)) && roomData[StringDecryptor.GetString(-2055303388)] == StringDecryptor.GetString(-2055303413);
	}

	private static bool DoesRoomIgnoreTierRestrictions(Dictionary<string, string> roomData)
	{
		return roomData.ContainsKey(StringDecryptor.GetString(-2055277361)) && roomData[StringDecryptor.GetString(-2055277361)] == StringDecryptor.GetString(-2055303413);
	}

	/// <summary>
	/// Needs both the player-count key and the bot-count key. For example, 5 players and 3 bots
	/// with capacity 10 gives true, while 6 and 4 gives false.
	/// </summary>
	private static bool IsRoomNotFrozen(Dictionary<string, string> roomData, int capacity)
	{
		if (!roomData.ContainsKey(StringDecryptor.GetString(-2055277345)))
		{
			return false;
		}
		if (!roomData.ContainsKey(StringDecryptor.GetString(-2055277391)))
		{
			return false;
		}
		int playerCount = int.Parse(roomData[StringDecryptor.GetString(-2055277345)]);
		int botCount = int.Parse(roomData[StringDecryptor.GetString(-2055277391)]);
		return playerCount + botCount < capacity;
	}

	private RoomInfo GetFirstNotFullRoom(List<RoomInfo> rooms)
	{
		return this.GetRoomWithMinimalAmountOfPlayers(rooms);
	}

	/// <summary>
	/// A room without a player-count key is returned at once. Otherwise the lowest count wins and
	/// ties keep the earlier room, so counts 4, 2, 2 pick the second room.
	/// </summary>
	private RoomInfo GetRoomWithMinimalAmountOfPlayers(List<RoomInfo> rooms)
	{
		int minPlayerCount = int.MaxValue;
		RoomInfo result = null;
		for (int i = 0; i < rooms.Count; i++)
		{
			if (!rooms[i].RoomData.ContainsKey(StringDecryptor.GetString(-2055277345)))
			{
				return rooms[i];
			}
			int playerCount = int.Parse(rooms[i].RoomData[StringDecryptor.GetString(-2055277345)]);
			if (playerCount < minPlayerCount)
			{
				minPlayerCount = playerCount;
				result = rooms[i];
			}
		}
		return result;
	}

	private RoomInfo GetFirstNotFullStrongBotRoom(List<RoomInfo> rooms)
	{
		return this.GetRoomWithMinimalAmountOfStrongBots(rooms);
	}

	/// <summary>
	/// Rooms without a bot-count key are skipped. The lowest count wins, ties keep the earlier
	/// room, and null is returned when no room has the key.
	/// </summary>
	private RoomInfo GetRoomWithMinimalAmountOfStrongBots(List<RoomInfo> rooms)
	{
		int minBotCount = int.MaxValue;
		RoomInfo result = null;
		for (int i = 0; i < rooms.Count; i++)
		{
			if (rooms[i].RoomData.ContainsKey(StringDecryptor.GetString(-2055277391)))
			{
				int botCount = int.Parse(rooms[i].RoomData[StringDecryptor.GetString(-2055277391)]);
				if (botCount < minBotCount)
				{
					minBotCount = botCount;
					result = rooms[i];
				}
			}
		}
		return result;
	}

	private RoomInfo GetRoomWithId(List<RoomInfo> rooms, string id)
	{
		for (int i = 0; i < rooms.Count; i++)
		{
			if (rooms[i].Id == id)
			{
				return rooms[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Starts at zero, so rooms with zero players are never picked, and a list holding only empty
	/// or keyless rooms gives null.
	/// </summary>
	private RoomInfo GetRoomWithMostAmountOfPlayers(List<RoomInfo> rooms)
	{
		int maxPlayerCount = 0;
		RoomInfo result = null;
		for (int i = 0; i < rooms.Count; i++)
		{
			if (rooms[i].RoomData.ContainsKey(StringDecryptor.GetString(-2055277345)))
			{
				int playerCount = int.Parse(rooms[i].RoomData[StringDecryptor.GetString(-2055277345)]);
				if (playerCount > maxPlayerCount)
				{
					maxPlayerCount = playerCount;
					result = rooms[i];
				}
			}
		}
		return result;
	}
}
