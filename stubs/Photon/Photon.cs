// Stand-in for the Photon PUN networking client and its game server (not PUN's code): views that
// share an id are the copies of one networked object in this one process, and RPCs and serialized
// state pass between them directly.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
	}
}

[AttributeUsage(AttributeTargets.Method)]
public class PunRPCAttribute : Attribute { }

public enum PhotonTargets { Others, OthersBuffered }

public class PhotonMessageInfo { }

public class PhotonStream
{
	readonly List<object> data;
	int read;

	internal PhotonStream(bool writing, List<object> data)
	{
		isWriting = writing;
		this.data = data;
	}

	public bool isWriting { get; private set; }

	public void SendNext(object value) { data.Add(value); }

	public object ReceiveNext() { return data[read++]; }
}

public class Room
{
	public string Name;
}

public class RoomOptions { }

public class TypedLobby { }

/// <summary>
/// One copy of a networked object. isMine and viewID are set by whoever makes the object; the copies
/// with the same viewID stand for the other players' machines.
/// </summary>
public class PhotonView : Photon.MonoBehaviour
{
	public bool isMine;
	public int viewID;

	class BufferedCall
	{
		public PhotonView sender;
		public string method;
		public object[] args;
		public HashSet<PhotonView> reached = new HashSet<PhotonView>();
	}

	static List<BufferedCall> buffer = new List<BufferedCall>();

	internal static void ClearBuffer() { buffer.Clear(); }

	IEnumerable<PhotonView> Copies()
	{
		return UnityEngine.Scene.objects.ToList().SelectMany(g => g.components.OfType<PhotonView>()).Where(v => v.viewID == viewID && v != this);
	}

	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		BufferedCall call = new BufferedCall { sender = this, method = methodName, args = parameters };
		if (target == PhotonTargets.OthersBuffered) buffer.Add(call);
		foreach (PhotonView copy in Copies()) Deliver(call, copy);
	}

	static void Deliver(BufferedCall call, PhotonView copy)
	{
		call.reached.Add(copy);
		foreach (UnityEngine.MonoBehaviour behaviour in copy.gameObject.components.OfType<UnityEngine.MonoBehaviour>().ToList())
		{
			MethodInfo method = behaviour.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(m => m.Name == call.method && m.IsDefined(typeof(PunRPCAttribute), true) && m.GetParameters().Length == call.args.Length);
			if (method != null) method.Invoke(behaviour, call.args);
		}
	}

	/// <summary>A copy that starts late gets the buffered calls of its id.</summary>
	void Start()
	{
		foreach (BufferedCall call in buffer.ToList())
		{
			if (call.sender.viewID == viewID && call.sender != this && !call.reached.Contains(this)) Deliver(call, this);
		}
	}

	/// <summary>Each frame the owner's writes reach the copies' reads.</summary>
	void Update()
	{
		if (!isMine) return;
		List<object> data = new List<object>();
		Serialize(this, new PhotonStream(true, data));
		foreach (PhotonView copy in Copies()) Serialize(copy, new PhotonStream(false, data));
	}

	static void Serialize(PhotonView view, PhotonStream stream)
	{
		foreach (UnityEngine.MonoBehaviour behaviour in view.gameObject.components.OfType<UnityEngine.MonoBehaviour>().ToList())
		{
			MethodInfo method = behaviour.GetType().GetMethod("OnPhotonSerializeView", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) method.Invoke(behaviour, new object[] { stream, new PhotonMessageInfo() });
		}
	}
}

/// <summary>The client's connection, lobby and room, kept in memory; the clock is the game's.</summary>
public static class PhotonNetwork
{
	public static bool connectedAndReady { get; private set; }
	public static bool insideLobby { get; private set; }
	public static Room room { get; private set; }

	/// <summary>Milliseconds of game time, so timers stay deterministic.</summary>
	public static int ServerTimestamp { get { return (int)(Time.time * 1000); } }

	public static bool ConnectUsingSettings(string gameVersion) { connectedAndReady = true; return true; }
	public static bool JoinLobby() { insideLobby = connectedAndReady; return insideLobby; }
	public static bool LeaveLobby() { insideLobby = false; return true; }
	public static bool JoinOrCreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby) { room = new Room { Name = roomName }; return true; }
	public static bool LeaveRoom(bool becomeInactive) { room = null; return true; }

	public static void Disconnect()
	{
		connectedAndReady = false;
		insideLobby = false;
		room = null;
	}

	internal static void Clear()
	{
		Disconnect();
		PhotonView.ClearBuffer();
	}
}
