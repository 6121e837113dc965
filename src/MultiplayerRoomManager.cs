/*
 * Keeps one RoomConnection per room id and opens and closes PlayerIO multiplayer rooms.
 * OpenConnection starts a join for an unknown id, or waits on the join already running for that
 * id. CloseConnection removes the map entry and disconnects once any join has settled. Rooms leave
 * the map on close, on a failed join or on a server disconnect. FindOrCreateRoom lists mothership
 * rooms and reuses one under the player limit, or builds a fresh id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Framework.Networking;
using Framework.Tick;
using Mothership;
using Mothership.Serverside;
using PlayerIOClient;
using PlayerIOClient.Unity;
using Svelto.ServiceLayer;
using Svelto.Tasks;
using UnityEngine;

sealed class MultiplayerRoomManager
{
	/// <summary>
	/// Tracks one room's join and close. isConnecting is true while CreateJoinRoom is pending.
	/// isDisconnecting records a close requested before or during the join.
	/// </summary>
	sealed class RoomConnection
	{
		public string roomId;

		RoomType serverType;

		Dictionary<string, string> matchCriteria = new Dictionary<string, string>();

		bool isConnecting;

		bool isDisconnecting;

		Connection connection = null;

		public RoomConnection(string roomId, RoomType tServerType, string autoMatchCriterias)
		{
			this.roomId = roomId;
			serverType = tServerType;
			matchCriteria = MultiplayerRoomManager.CreateMatchCriteria(autoMatchCriterias);
			isConnecting = false;
			isDisconnecting = false;
		}

		public void JoinRoom(Action<ConnectionWrapper> onConnected, Action<Exception> onNotConnected)
		{
			ConnectionManager.GetInstance().RunWithClient(delegate(Client client)
			{
				if(SessionManager.GetInstance().IsEnding())
				{
					return;
				}
				isConnecting = true;
				client.Multiplayer.CreateJoinRoom(roomId, MultiplayerRoomManager.RoomTypeNames[serverType], true, matchCriteria, null, delegate(Connection rc)
				{
					// Unhooks the disconnect handler of any earlier connection before a new one
					// can replace it.
					if(connection != null)
					{
						connection.OnDisconnect -= new DisconnectEventHandler(OnDisconnected);
					}
					// A failed join is reported on the main thread, and isConnecting is cleared
					// there.
					if(!rc.Connected)
					{
						ReportError(onNotConnected, new Exception("NotConnected"), roomId, client);
						return;
					}
					SessionManager.GetInstance().SetRoomConnection(rc);
					// If Disconnect ran during the join, the new connection is closed at once, the
					// flag is cleared and onConnected is never called.
					if(!isDisconnecting)
					{
						connection = rc;
						rc.AddOnDisconnect(new DisconnectEventHandler(OnDisconnected));
						onConnected(new ConnectionWrapper(rc));
					}
					else
					{
						isDisconnecting = false;
						rc.Disconnect();
					}
					isConnecting = false;
				}, delegate(PlayerIOError err)
				{
					ReportError(onNotConnected, err, roomId, client);
				});
			});
		}

		void ReportError(Action<Exception> onNotConnected, Exception exc, string roomId, Client client)
		{
			// All of this, including onNotConnected, runs later on the main thread, with the room
			// id logged under the appId key.
			MainThreadCaller.Instance.PushAction(delegate
			{
				Dictionary<string, string> data = new Dictionary<string, string>();
				data.Add("appId", roomId);
				data.Add("exception", exc.ToString());
				client.ErrorLog.WriteError("Creating room", client.ConnectUserId, null, data);
				Print.Log(exc.ToString());
				onNotConnected(exc);
				isConnecting = false;
			});
		}

		void OnDisconnected(object sender, string reason)
		{
			connection = null;
			isConnecting = false;
			isDisconnecting = false;
			// RemoveRoom only drops this exact instance, so a newer room under the same id is
			// kept.
			MultiplayerRoomManager.GetInstance().RemoveRoom(this);
			Print.LogWarning("Disconnected by " + reason);
		}

		public void Disconnect()
		{
			if(!isDisconnecting)
			{
				isDisconnecting = true;
				TaskRunner.Instance.Run(WaitWhileConnecting(delegate
				{
					// This is checked again after waiting. If the join finished in the meantime,
					// JoinRoom has already closed the connection and cleared the flag, so it is
					// not disconnected twice.
					if(isDisconnecting && IsConnected())
					{
						connection.Disconnect();
					}
				}));
			}
		}

		public void WaitForConnection(Action<ConnectionWrapper> onConnected, Action<Exception> onError)
		{
			// Serves a second opener of a room that is still joining. Once the join settles it
			// gets the live connection or a TimeOutOpenRoom error. It gets neither if a close is
			// pending.
			TaskRunner.Instance.Run(WaitWhileConnecting(delegate
			{
				if(!isDisconnecting)
				{
					if(IsConnected())
					{
						onConnected(new ConnectionWrapper(connection));
					}
					else
					{
						onError(new Exception("TimeOutOpenRoom"));
					}
				}
			}));
		}

		public bool IsConnected()
		{
			return object.ReferenceEquals(connection, null) == false && connection.Connected == true;
		}

		/// <summary>
		/// Polls once per frame until no join is running, then calls onSettled.
		/// </summary>
		IEnumerator WaitWhileConnecting(Action onSettled)
		{
			while(isConnecting)
			{
				yield return null;
			}
			onSettled();
		}
	}

	/// <summary>
	/// Room type names used by CreateJoinRoom and ListRooms. Simulation and SimulationTeam share
	/// one name.
	/// </summary>
	static Dictionary<RoomType, string> RoomTypeNames = new Dictionary<RoomType, string>
	{
		{
			RoomType.Mothership,
			"set_ship_positions"
		},
		{
			RoomType.Simulation,
			"stats_simulations"
		},
		{
			RoomType.SimulationTeam,
			"stats_simulations"
		},
		{
			RoomType.Platoon,
			"stats_platoons"
		},
		{
			RoomType.Friend,
			"friends"
		}
	};

	static MultiplayerRoomManager instance;

	Dictionary<string, RoomConnection> rooms = new Dictionary<string, RoomConnection>();

	string cachedRoomId;

	public MultiplayerRoomManager()
	{
	}

	public static MultiplayerRoomManager GetInstance()
	{
		if(instance == null)
		{
			CreateInstance();
		}
		return instance;
	}

	static void CreateInstance()
	{
		instance = new MultiplayerRoomManager();
	}

	internal void ClearCachedRoomId()
	{
		cachedRoomId = null;
	}

	/// <summary>
	/// The chosen room id is cached, so later calls return it at once without asking the server
	/// until ClearCachedRoomId is called. A failed listing answers null and caches nothing.
	/// </summary>
	internal void FindOrCreateRoom(string applicationId, string rpcId, Callback<string> onEvent)
	{
		if(cachedRoomId == null)
		{
			ConnectionManager.GetInstance().RunWithClient(delegate(Client c)
			{
				// maxPlayersPerServer from the servers config becomes the room limit, then every
				// mothership room is listed.
				c.BigDB.Load("config", "servers", delegate(DatabaseObject config)
				{
					int playerLimit = config.GetInt("maxPlayersPerServer");
					c.Multiplayer.ListRooms(RoomTypeNames[RoomType.Mothership], null, 0, 0, delegate(RoomInfo[] roomList)
					{
						SelectRoom(applicationId, rpcId, roomList, playerLimit, onEvent);
					}, delegate(PlayerIOError error)
					{
						UnityEngine.Debug.LogError("ERROR! ShipGridManager/CreateMatch" + error);
						onEvent(null);
					});
				});
			});
		}
		else
		{
			onEvent(cachedRoomId);
		}
	}

	void SelectRoom(string applicationId, string rpcId, RoomInfo[] roomInfoList, int roomLimit, Callback<string> onEvent)
	{
		// Find a room that isn't full; if there is none, create a new one.
		string roomId = FindAvailableRoom(rpcId, roomInfoList, roomLimit);

		if(roomId.Length == 0)
		{
			roomId = CreateUniqueRoomId(applicationId, rpcId, roomInfoList);
		}
		cachedRoomId = roomId;
		onEvent(roomId);
	}

	static string FindAvailableRoom(string mainShipId, RoomInfo[] roomInfoList, int roomLimit)
	{
		// Takes the first room whose main_ship_id matches, whose id contains the ship id and whose
		// OnlineUsers is below roomLimit. Matching rooms whose id lacks the ship id are logged and
		// skipped. An empty result means no room fits.
		string result = string.Empty;

		foreach(RoomInfo ri in roomInfoList)
		{
			if(ri.RoomData["main_ship_id"] == mainShipId)
			{
				if(!ri.Id.Contains(mainShipId))
				{
					ConnectionManager.GetInstance().GetClient().ErrorLog.WriteError("main_ship_id wasn't appid", ri.Id, null, null);
				}
				else if(ri.OnlineUsers < roomLimit)
				{
					result = ri.Id;
					break;
				}
			}
		}
		return result;
	}

	// Create a new room id that differs from every listed room.
	string CreateUniqueRoomId(string applicationId, string rpcId, RoomInfo[] roomInfoList)
	{
		string roomId = string.Empty;
		int suffix = 0;
		bool match;
		// Example: with A;R;0 and A;R;1 listed, suffix climbs until A;R;2 matches nothing.
		do
		{
			match = false;
			roomId = applicationId + ";" + rpcId + ";" + suffix.ToString();
			foreach(RoomInfo rInfo in roomInfoList)
			{
				if(rInfo.Id == roomId)
				{
					match = true;
				}
			}
			suffix++;
		}
		while(match);
		return roomId;
	}

	static Dictionary<string, string> CreateMatchCriteria(string mainShipId)
	{
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		dictionary.Add("main_ship_id", mainShipId);
		return dictionary;
	}

	internal void OpenConnection(string roomId, RoomType tServerType, string autoMatchCriterias, Action<ConnectionWrapper> onConnected, Action<Exception> onNotConnected)
	{
		MultiplayerRoomManager.RoomConnection room = GetRoom(roomId);
		// A new room enters the map before its join starts, so a second open for that id waits on
		// it. A failed join removes the room before the error is forwarded.
		if(room == null)
		{
			Print.Log(StringDecryptor.GetString(-2055333156) + roomId + StringDecryptor.GetString(-2055303247));
			room = new RoomConnection(roomId, tServerType, autoMatchCriterias);
			rooms.Add(roomId, room);
			room.JoinRoom(onConnected, delegate(Exception exception)
			{
				RemoveRoom(room);
				onNotConnected(exception);
			});
		}
		else
		{
			room.WaitForConnection(onConnected, onNotConnected);
		}
	}

	internal void CloseConnection(string roomId)
	{
		MultiplayerRoomManager.RoomConnection room = GetRoom(roomId);
		if(room != null)
		{
			Print.Log(StringDecryptor.GetString(-2055333121) + roomId + StringDecryptor.GetString(-2055303247));
			// The entry is removed before Disconnect, so the later OnDisconnected finds no match,
			// and a new open for this id starts a fresh join.
			rooms.Remove(room.roomId);
			room.Disconnect();
		}
		else
		{
			UnityEngine.Debug.LogError("Can't close the server for roomId = " + roomId + " because it doesn't exist");
		}
	}

	RoomConnection GetRoom(string roomId)
	{
		if(rooms.ContainsKey(roomId))
		{
			return rooms[roomId];
		}
		return null;
	}

	void RemoveRoom(RoomConnection room)
	{
		if(GetRoom(room.roomId) == room)
		{
			rooms.Remove(room.roomId);
		}
	}
}
