// Stand-in for the Photon cloud server: a loopback TCP server that keeps the lobby and the rooms and relays between PUN clients.
// One JSON object a line; see stubs/Photon/PhotonNetwork.cs for the client side.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using System.Threading;

class Client
{
	public StreamWriter Out;
	public Room Room;
	public int Actor;
	public string Nick;
}

class Room
{
	public string Name;
	public bool Visible;
	public int Max;
	public JsonObject Props;
	public int NextActor = 1;
	public List<Client> Players = new List<Client>();
	public List<(int Actor, string Line)> Objects = new List<(int, string)>();
	public Dictionary<int, int> Owners = new Dictionary<int, int>();
}

static class Program
{
	static readonly object gate = new object();
	static readonly List<Client> clients = new List<Client>();
	static readonly List<Room> rooms = new List<Room>();

	static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 5055;
		// Binds to loopback only, so only clients on this machine reach it, and it speaks JSON
		// lines rather than Photon's own binary protocol.
		TcpListener listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Console.WriteLine("Photon server stand-in listening on 127.0.0.1:" + port);
		while (true)
		{
			TcpClient tcp = listener.AcceptTcpClient();
			new Thread(() => Serve(tcp)) { IsBackground = true }.Start();
		}
	}

	static void Serve(TcpClient tcp)
	{
		tcp.NoDelay = true;
		Client c = new Client { Out = new StreamWriter(tcp.GetStream()) { AutoFlush = true, NewLine = "\n" } };
		lock (gate) { clients.Add(c); Count(); }
		try
		{
			StreamReader reader = new StreamReader(tcp.GetStream());
			string line;
			while ((line = reader.ReadLine()) != null)
				lock (gate) Handle(c, line);
		}
		catch (IOException) { }
		lock (gate) { Leave(c); clients.Remove(c); Count(); }
		tcp.Close();
	}

	static void Handle(Client c, string line)
	{
		JsonNode m = JsonNode.Parse(line);
		string t = (string)m["t"];
		if (t == "create")
		{
			if (rooms.Any(r => r.Name == (string)m["room"]))
				Fail(c, "OnPhotonCreateRoomFailed");
			else
			{
				Room room = new Room { Name = (string)m["room"], Visible = (bool)m["visible"], Max = (int)m["max"], Props = (JsonObject)m["props"].DeepClone() };
				rooms.Add(room);
				Join(c, room, (string)m["nick"]);
			}
		}
		else if (t == "random")
		{
			Room room = rooms.FirstOrDefault(r => r.Visible && Free(r) && ((int)m["max"] == 0 || r.Max == (int)m["max"])
				&& m["props"].AsObject().All(p => (string)r.Props[p.Key] == (string)p.Value));
			if (room == null) Fail(c, "OnPhotonRandomJoinFailed");
			else Join(c, room, (string)m["nick"]);
		}
		else if (t == "join")
		{
			Room room = rooms.FirstOrDefault(r => r.Name == (string)m["room"] && Free(r));
			if (room == null) Fail(c, "OnPhotonJoinRoomFailed");
			else Join(c, room, (string)m["nick"]);
		}
		else if (t == "leave")
			Leave(c);
		else if (c.Room == null)
			return;
		else if (t == "visible")
			c.Room.Visible = (bool)m["v"];
		else if (t == "inst")
		{
			c.Room.Objects.Add((c.Actor, line));
			Others(c, line);
		}
		else if (t == "own")
		{
			c.Room.Owners[(int)m["view"]] = (int)m["owner"];
			Others(c, line);
		}
		else if (t == "ser")
			Others(c, line);
		else if (t == "rpc")
		{
			foreach (Client p in c.Room.Players)
				if ((int)m["to"] == 0 || (int)m["to"] == p.Actor)
					Send(p, line);
		}
	}

	static bool Free(Room r)
	{
		return r.Max == 0 || r.Players.Count < r.Max;
	}

	static void Join(Client c, Room room, string nick)
	{
		Leave(c);
		c.Room = room;
		c.Actor = room.NextActor++;
		c.Nick = nick;
		Others(c, new JsonObject { ["t"] = "enter", ["id"] = c.Actor, ["nick"] = nick }.ToJsonString());
		room.Players.Add(c);
		JsonObject joined = new JsonObject
		{
			["t"] = "joined", ["room"] = room.Name, ["visible"] = room.Visible, ["actor"] = c.Actor,
			["players"] = new JsonArray(room.Players.Select(p => (JsonNode)new JsonArray(p.Actor, p.Nick)).ToArray()),
			["owners"] = new JsonArray(room.Owners.Select(o => (JsonNode)new JsonArray(o.Key, o.Value)).ToArray()),
			["objs"] = new JsonArray(room.Objects.Select(o => (JsonNode)o.Line).ToArray())
		};
		Send(c, joined.ToJsonString());
		Console.WriteLine("room " + room.Name + ": " + nick + " joined as actor " + c.Actor);
	}

	static void Leave(Client c)
	{
		Room room = c.Room;
		if (room == null) return;
		room.Players.Remove(c);
		room.Objects.RemoveAll(o => o.Actor == c.Actor);
		c.Room = null;
		Others(c, new JsonObject { ["t"] = "left", ["id"] = c.Actor }.ToJsonString(), room);
		if (room.Players.Count == 0) rooms.Remove(room);
		Console.WriteLine("room " + room.Name + ": " + c.Nick + " left");
	}

	static void Fail(Client c, string callback)
	{
		Send(c, new JsonObject { ["t"] = "failed", ["cb"] = callback }.ToJsonString());
	}

	static void Count()
	{
		foreach (Client c in clients)
			Send(c, new JsonObject { ["t"] = "count", ["n"] = clients.Count }.ToJsonString());
	}

	static void Others(Client c, string line, Room room = null)
	{
		foreach (Client p in (room ?? c.Room).Players)
			if (p != c) Send(p, line);
	}

	static void Send(Client c, string line)
	{
		try { c.Out.WriteLine(line); }
		catch (IOException) { }
		catch (ObjectDisposedException) { }
	}
}
