// Stand-in for Photon PUN: Room, PhotonPlayer, RoomOptions, TypedLobby and ExitGames' Hashtable.
using System.Text.Json.Nodes;

public class Room
{
	bool visible;

	internal Room(string name, bool visible)
	{
		Name = name;
		this.visible = visible;
	}

	public string Name { get; }

	public bool IsVisible
	{
		get { return visible; }
		set
		{
			visible = value;
			PhotonNetwork.Send(new JsonObject { ["t"] = "visible", ["v"] = value });
		}
	}
}

public class PhotonPlayer
{
	internal PhotonPlayer(int id, string nickName)
	{
		ID = id;
		NickName = nickName;
	}

	public int ID { get; }
	public string NickName { get; }
}

public class RoomOptions
{
	public string[] CustomRoomPropertiesForLobby;
	public ExitGames.Client.Photon.Hashtable CustomRoomProperties;
	public byte MaxPlayers;
	public bool IsVisible = true;
}

public class TypedLobby
{
	public static readonly TypedLobby Default = new TypedLobby();
}

namespace ExitGames.Client.Photon
{
	/// <summary>
	/// Reading a missing key throws here, as Dictionary does; Photon's Hashtable indexer gives null
	/// instead.
	/// </summary>
	public class Hashtable : System.Collections.Generic.Dictionary<object, object> { }
}
