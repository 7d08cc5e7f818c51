// Stand-in for Photon PUN: PhotonNetwork, the client side of the loopback Photon server stand-in (stubs/PhotonServer).
// One JSON object a line each way; values in RPCs and view updates travel as type-tagged strings (see Encode).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using System.Threading;
using ExitGames.Client.Photon;
using UnityEngine;

public static class PhotonNetwork
{
	public static bool autoJoinLobby;
	public static string playerName = "";
	public static bool connected { get; private set; }
	public static int countOfPlayers { get; private set; }
	public static Room room { get; private set; }
	public static PhotonPlayer[] playerList { get { return players.ToArray(); } }
	public static bool isMasterClient { get { return room != null && players[0].ID == actor; } }

	static int actor;
	static List<PhotonPlayer> players = new List<PhotonPlayer>();
	static readonly List<(int Actor, GameObject Go)> made = new List<(int, GameObject)>();
	static TcpClient tcp;
	static StreamWriter output;
	static ConcurrentQueue<string> inbox = new ConcurrentQueue<string>();
	static float lastSent;
	static int lastViewId;

	/// <summary>
	/// gameVersion is ignored in this stub, and the server address comes from PHOTON_SERVER or
	/// localhost:5055, unlike PUN, which reads its server settings and keeps clients of different
	/// game versions apart.
	/// </summary>
	public static bool ConnectUsingSettings(string gameVersion)
	{
		if (connected) return false;
		string[] address = (Environment.GetEnvironmentVariable("PHOTON_SERVER") ?? "localhost:5055").Split(':');
		try
		{
			tcp = new TcpClient(address[0], int.Parse(address[1])) { NoDelay = true };
		}
		catch (SocketException e)
		{
			Debug.LogError("Photon server not reached: " + e.Message);
			return false;
		}
		output = new StreamWriter(tcp.GetStream()) { AutoFlush = true, NewLine = "\n" };
		StreamReader reader = new StreamReader(tcp.GetStream());
		ConcurrentQueue<string> queue = inbox = new ConcurrentQueue<string>();
		bool joinLobby = autoJoinLobby;
		new Thread(() =>
		{
			try
			{
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					queue.Enqueue(line);
					if (joinLobby) queue.Enqueue("{\"t\":\"lobby\"}");
					joinLobby = false;
				}
			}
			catch (IOException) { }
			catch (ObjectDisposedException) { }
			queue.Enqueue("{\"t\":\"closed\"}");
		}) { IsBackground = true }.Start();
		connected = true;
		if (!Engine.FrameHooks.Contains(Pump)) Engine.FrameHooks.Add(Pump);
		return true;
	}

	/// <summary>
	/// No OnDisconnectedFromPhoton callback is broadcast here, unlike PUN, which calls it once the
	/// connection ends.
	/// </summary>
	public static void Disconnect()
	{
		if (!connected) return;
		LeftRoom();
		tcp.Close();
		connected = false;
		inbox = new ConcurrentQueue<string>();
	}

	public static bool JoinRandomRoom(Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers)
	{
		return Send(new JsonObject { ["t"] = "random", ["props"] = Props(expectedCustomRoomProperties), ["max"] = expectedMaxPlayers, ["nick"] = playerName });
	}

	/// <summary>
	/// typedLobby is ignored in this stub, while PUN creates the room in that lobby.
	/// </summary>
	public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
	{
		return Send(new JsonObject { ["t"] = "create", ["room"] = roomName, ["visible"] = roomOptions.IsVisible, ["max"] = roomOptions.MaxPlayers,
			["props"] = Props(roomOptions.CustomRoomProperties), ["nick"] = playerName });
	}

	public static bool JoinRoom(string roomName)
	{
		return Send(new JsonObject { ["t"] = "join", ["room"] = roomName, ["nick"] = playerName });
	}

	/// <summary>
	/// No OnLeftRoom callback is broadcast here, while PUN calls it once the room is left.
	/// </summary>
	public static bool LeaveRoom()
	{
		Send(new JsonObject { ["t"] = "leave" });
		LeftRoom();
		if (autoJoinLobby) inbox.Enqueue("{\"t\":\"lobby\"}");
		return true;
	}

	/// <summary>
	/// rotation and group are ignored in this stub, so objects spawn unrotated, while PUN applies
	/// the rotation and the interest group.
	/// </summary>
	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group)
	{
		return Make(new JsonObject { ["t"] = "inst", ["prefab"] = prefabName, ["pos"] = new JsonArray(position.x, position.y, position.z),
			["owner"] = actor, ["views"] = new JsonArray() }, true);
	}

	internal static bool IsMine(int ownerId)
	{
		return room != null && (ownerId == actor || (Player(ownerId) == null && isMasterClient));
	}

	internal static PhotonPlayer Player(int id)
	{
		return players.FirstOrDefault(p => p.ID == id);
	}

	internal static PhotonPlayer Owner(int ownerId)
	{
		return Player(ownerId) ?? players.FirstOrDefault();
	}

	internal static bool Send(JsonObject message)
	{
		if (!connected) return false;
		output.WriteLine(message.ToJsonString());
		return true;
	}

	internal static void SendRpc(PhotonView view, int to, string method, object[] args)
	{
		Send(new JsonObject { ["t"] = "rpc", ["view"] = view.viewID, ["m"] = method, ["to"] = to,
			["a"] = new JsonArray(args.Select(a => (JsonNode)Encode(a)).ToArray()) });
	}

	static void Pump()
	{
		while (inbox.TryDequeue(out string line)) Handle(JsonNode.Parse(line));
		if (room != null && Math.Abs(Engine.time - lastSent) >= 0.1f)
		{
			lastSent = Engine.time;
			JsonObject views = new JsonObject();
			foreach (PhotonView v in Views().Values)
			{
				if (!v.isMine || !v.gameObject.activeInHierarchy) continue;
				PhotonStream stream = new PhotonStream(true, new List<object>());
				Serialize(v, stream);
				if (stream.data.Count > 0) views[v.viewID.ToString()] = new JsonArray(stream.data.Select(o => (JsonNode)Encode(o)).ToArray());
			}
			if (views.Count > 0) Send(new JsonObject { ["t"] = "ser", ["d"] = views });
		}
	}

	static void Handle(JsonNode m)
	{
		string t = (string)m["t"];
		if (room == null && new[] { "enter", "left", "inst", "own", "rpc", "ser" }.Contains(t)) return;
		Dictionary<int, PhotonView> views = Views();
		switch (t)
		{
			case "lobby":
				Engine.Broadcast("OnJoinedLobby");
				break;
			case "count":
				countOfPlayers = (int)m["n"];
				break;
			case "failed":
				Engine.Broadcast((string)m["cb"]);
				break;
			case "joined":
				actor = (int)m["actor"];
				room = new Room((string)m["room"], (bool)m["visible"]);
				players = m["players"].AsArray().Select(p => new PhotonPlayer((int)p[0], (string)p[1])).ToList();
				foreach (PhotonView v in views.Values) if (v.viewID < 1000) v.ownerId = 0;
				foreach (JsonNode o in m["owners"].AsArray()) if (views.ContainsKey((int)o[0])) views[(int)o[0]].ownerId = (int)o[1];
				foreach (JsonNode o in m["objs"].AsArray()) Make(JsonNode.Parse((string)o), false);
				Engine.Broadcast("OnJoinedRoom");
				break;
			case "enter":
				players.Add(new PhotonPlayer((int)m["id"], (string)m["nick"]));
				break;
			case "left":
				int id = (int)m["id"];
				players.RemoveAll(p => p.ID == id);
				foreach (var o in made.Where(o => o.Actor == id && o.Go != null)) UnityEngine.Object.Destroy(o.Go);
				made.RemoveAll(o => o.Actor == id);
				break;
			case "inst":
				Make(m, false);
				break;
			case "own":
				if (views.ContainsKey((int)m["view"])) views[(int)m["view"]].ownerId = (int)m["owner"];
				break;
			case "rpc":
				if (!views.ContainsKey((int)m["view"])) break;
				object[] args = m["a"].AsArray().Select(a => Decode((string)a)).ToArray();
				foreach (MonoBehaviour c in views[(int)m["view"]].GetComponents<MonoBehaviour>()) Engine.Call(c, (string)m["m"], args);
				break;
			case "ser":
				foreach (KeyValuePair<string, JsonNode> d in m["d"].AsObject())
				{
					if (!views.TryGetValue(int.Parse(d.Key), out PhotonView v) || v.isMine) continue;
					Serialize(v, new PhotonStream(false, d.Value.AsArray().Select(o => Decode((string)o)).ToList()));
				}
				break;
			case "closed":
				if (connected) Disconnect();
				break;
		}
	}

	static GameObject Make(JsonNode m, bool mine)
	{
		GameObject go = Engine.Prefabs[(string)m["prefab"]]();
		List<PhotonView> views = ViewsIn(go.transform, new List<PhotonView>());
		JsonArray ids = m["views"].AsArray();
		for (int i = 0; i < views.Count; i++)
		{
			if (mine) ids.Add(actor * 1000 + ++lastViewId);
			views[i].viewID = (int)ids[i];
			views[i].ownerId = (int)m["owner"];
		}
		go.transform.position = new Vector3((float)m["pos"][0], (float)m["pos"][1], (float)m["pos"][2]);
		made.Add(((int)m["owner"], go));
		if (mine) Send(m.AsObject());
		go.SetActive(true);
		return go;
	}

	static void LeftRoom()
	{
		foreach (var o in made) if (o.Go != null) UnityEngine.Object.Destroy(o.Go);
		made.Clear();
		players.Clear();
		room = null;
		actor = 0;
	}

	static void Serialize(PhotonView view, PhotonStream stream)
	{
		foreach (MonoBehaviour c in view.GetComponents<MonoBehaviour>()) Engine.Call(c, "OnPhotonSerializeView", stream, new PhotonMessageInfo());
	}

	static Dictionary<int, PhotonView> Views()
	{
		Dictionary<int, PhotonView> views = new Dictionary<int, PhotonView>();
		foreach (GameObject go in Engine.Objects)
			foreach (PhotonView v in go.GetComponents<PhotonView>())
				if (v.viewID != 0) views[v.viewID] = v;
		return views;
	}

	static List<PhotonView> ViewsIn(Transform t, List<PhotonView> list)
	{
		list.AddRange(t.GetComponents<PhotonView>());
		for (int i = 0; i < t.childCount; i++) ViewsIn(t.GetChild(i), list);
		return list;
	}

	static JsonObject Props(Hashtable table)
	{
		JsonObject props = new JsonObject();
		if (table != null) foreach (KeyValuePair<object, object> p in table) props[p.Key.ToString()] = Encode(p.Value);
		return props;
	}

	static string Encode(object o)
	{
		CultureInfo c = CultureInfo.InvariantCulture;
		switch (o)
		{
			case null: return "n";
			case bool b: return b ? "b1" : "b0";
			case byte y: return "y" + y;
			case int i: return "i" + i;
			case string s: return "s" + s;
			case byte[] a: return "a" + Convert.ToBase64String(a);
			case Vector2 v: return "v" + v.x.ToString("R", c) + ";" + v.y.ToString("R", c);
			// Only null, bool, byte, int, string, byte[] and Vector2 pass here, while PUN also
			// serializes types such as float, Vector3 and Quaternion, which throw in this stub.
			default: throw new NotSupportedException("Photon stand-in can't send a " + o.GetType());
		}
	}

	static object Decode(string s)
	{
		string r = s.Substring(1);
		switch (s[0])
		{
			case 'b': return r == "1";
			case 'y': return byte.Parse(r);
			case 'i': return int.Parse(r);
			case 's': return r;
			case 'a': return Convert.FromBase64String(r);
			case 'v': string[] xy = r.Split(';'); return new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
			default: return null;
		}
	}
}
