// Stand-in for UNet (UnityEngine.Networking), plainly and in-process: NetworkManager starts a host or
// a client on this device, spawns each connection's player from playerPrefab, and hands a second
// device's joining and leaving (the stand-in's own AddRemotePlayer/DropRemote, driven by the host
// program) to the usual server and client callbacks. Every object exists once, so a [Command] or
// [ClientRpc] method runs as a plain call and a [SyncVar] is a plain field.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Networking.Match;
using UnityEngine.SceneManagement;

namespace UnityEngine.Networking
{
    [AttributeUsage(AttributeTargets.Field)] public sealed class SyncVarAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method)] public sealed class ServerAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method)] public sealed class CommandAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method)] public sealed class ClientRpcAttribute : Attribute { }

    public struct NetworkInstanceId
    {
        public uint Value;
        public override string ToString() { return Value.ToString(); }
    }

    public class NetworkConnection
    {
        public int connectionId;
        public readonly List<GameObject> playerObjects = new List<GameObject>();
    }

    public class ConnectionConfig
    {
        public uint AckDelay = 33;
    }

    public static class NetworkServer
    {
        public static bool active;
        static uint lastId;

        public static void Spawn(GameObject obj)
        {
            foreach (NetworkBehaviour b in obj.transform.Subtree().SelectMany(t => t.gameObject.components).OfType<NetworkBehaviour>())
                b.netId = new NetworkInstanceId { Value = ++lastId };
        }
    }

    public class NetworkClient
    {
        public static bool active;
    }

    public class NetworkBehaviour : MonoBehaviour
    {
        public NetworkInstanceId netId;
        public bool isServer { get { return NetworkServer.active && netId.Value != 0; } }
        public bool isLocalPlayer;
    }

    public class NetworkManager : MonoBehaviour
    {
        public bool dontDestroyOnLoad = true;
        public string offlineScene = "";
        public GameObject playerPrefab;
        public string matchName = "default";
        public uint matchSize = 4;
        public MatchInfo matchInfo;
        public NetworkMatch matchMaker;
        public ConnectionConfig connectionConfig = new ConnectionConfig();
        readonly List<NetworkConnection> connections = new List<NetworkConnection>();
        static int lastConnection;

        // A script that declares its own Awake hides this one, as in Unity.
        void Awake()
        {
            if (dontDestroyOnLoad) DontDestroyOnLoad(gameObject);
        }

        public void StartMatchMaker()
        {
            if (matchMaker == null) matchMaker = gameObject.AddComponent<NetworkMatch>();
        }

        public void StopMatchMaker()
        {
            if (matchMaker != null) Destroy(matchMaker);
            matchMaker = null;
        }

        public virtual void OnMatchCreate(bool success, string extendedInfo, MatchInfo info)
        {
            if (!success) return;
            matchInfo = info;
            StartHost();
        }

        public virtual void OnMatchJoined(bool success, string extendedInfo, MatchInfo info)
        {
            if (!success) return;
            matchInfo = info;
            StartClient();
        }

        public NetworkClient StartHost()
        {
            NetworkServer.active = true;
            Connect(true);
            return StartClient();
        }

        public NetworkClient StartClient()
        {
            NetworkClient.active = true;
            return new NetworkClient();
        }

        public void StopHost()
        {
            foreach (NetworkConnection c in connections.ToList()) Disconnect(c);
            foreach (NetworkBehaviour b in FindObjectsOfType(typeof(NetworkBehaviour)).Cast<NetworkBehaviour>().Where(b => b.netId.Value != 0))
                Destroy(b.gameObject);
            NetworkServer.active = NetworkClient.active = false;
            if (!string.IsNullOrEmpty(offlineScene)) SceneManager.LoadScene(offlineScene);
        }

        NetworkConnection Connect(bool local)
        {
            NetworkConnection conn = new NetworkConnection { connectionId = local ? 0 : ++lastConnection };
            connections.Add(conn);
            GameObject player = (GameObject)Instantiate(playerPrefab, Vector3.zero, Quaternion.identity);
            foreach (NetworkBehaviour b in player.transform.Subtree().SelectMany(t => t.gameObject.components).OfType<NetworkBehaviour>()) b.isLocalPlayer = local;
            NetworkServer.Spawn(player);
            conn.playerObjects.Add(player);
            return conn;
        }

        void Disconnect(NetworkConnection conn)
        {
            connections.Remove(conn);
            foreach (GameObject g in conn.playerObjects) Destroy(g);
        }

        /// <summary>Stand-in API: a second device joins the match this device hosts; answers its player.</summary>
        public GameObject AddRemotePlayer()
        {
            MatchInfoSnapshot room = matchInfo == null ? null : NetworkMatch.Room(matchInfo.networkId);
            if (!NetworkServer.active || room == null || room.currentSize >= room.maxSize) return null;
            room.currentSize++;
            return Connect(false).playerObjects[0];
        }

        /// <summary>Stand-in API: the second device leaves. On a hosted match its connection drops
        /// (OnServerDisconnect); when this device is the client, the host is lost (OnClientDisconnect).</summary>
        public bool DropRemote()
        {
            if (NetworkServer.active)
            {
                NetworkConnection conn = connections.LastOrDefault(c => c.connectionId != 0);
                if (conn == null) return false;
                MatchInfoSnapshot room = NetworkMatch.Room(matchInfo.networkId);
                if (room != null) room.currentSize--;
                OnServerDisconnect(conn);
                return true;
            }
            if (!NetworkClient.active) return false;
            NetworkMatch.Close(matchInfo.networkId);
            OnClientDisconnect(new NetworkConnection());
            return true;
        }

        public virtual void OnServerDisconnect(NetworkConnection conn) { Disconnect(conn); }

        public virtual void OnClientDisconnect(NetworkConnection conn) { NetworkClient.active = false; }
    }
}
