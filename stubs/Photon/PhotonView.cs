// Stand-in for Photon PUN: PhotonView, Photon.MonoBehaviour, PhotonStream, PhotonMessageInfo, PunRPC and PhotonTargets.
using System.Collections.Generic;
using System.Text.Json.Nodes;
using UnityEngine;

public class PhotonView : Component
{
	public int viewID;
	public int ownerId;

	public PhotonPlayer owner { get { return PhotonNetwork.Owner(ownerId); } }
	public bool isMine { get { return PhotonNetwork.IsMine(ownerId); } }

	public void TransferOwnership(int newOwnerId)
	{
		ownerId = newOwnerId;
		PhotonNetwork.Send(new JsonObject { ["t"] = "own", ["view"] = viewID, ["owner"] = newOwnerId });
	}

	/// <summary>
	/// target is ignored in this stub, while PUN routes by it, and All runs the method on this
	/// client at once.
	/// </summary>
	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		PhotonNetwork.SendRpc(this, 0, methodName, parameters);
	}

	public void RPC(string methodName, PhotonPlayer targetPlayer, params object[] parameters)
	{
		PhotonNetwork.SendRpc(this, targetPlayer.ID, methodName, parameters);
	}
}

public enum PhotonTargets { All, AllViaServer }

public class PunRPC : System.Attribute { }

public struct PhotonMessageInfo { }

public class PhotonStream
{
	internal readonly List<object> data;
	int next;

	internal PhotonStream(bool writing, List<object> data)
	{
		isWriting = writing;
		this.data = data;
	}

	public bool isWriting { get; }
	public bool isReading { get { return !isWriting; } }

	public void SendNext(object obj)
	{
		data.Add(obj);
	}

	public object ReceiveNext()
	{
		return data[next++];
	}
}

namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
	}
}
