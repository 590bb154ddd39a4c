// Stand-in for UNet's matchmaker (UnityEngine.Networking.Match): rooms live in this process, the
// service's address (baseUri) is stored and never contacted, and every call answers through its
// callback. A second device's room is added through the stand-in's own CreateRemoteRoom.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Networking.Types;

namespace UnityEngine.Networking.Types
{
    public enum NetworkID : ulong { Invalid = ulong.MaxValue }
    public enum NodeID : ushort { Invalid = 0 }
}

namespace UnityEngine.Networking.Match
{
    public delegate void BasicResponseDelegate(bool success, string extendedInfo);
    public delegate void DataResponseDelegate<T>(bool success, string extendedInfo, T responseData);

    public class MatchInfo
    {
        public NetworkID networkId;
        public NodeID nodeId;
    }

    public class MatchInfoSnapshot
    {
        public NetworkID networkId;
        public string name;
        public int maxSize;
        public int currentSize;
        public int averageEloScore;
        /// <summary>Stand-in: true when this device hosts the room, false for another device's room.</summary>
        internal bool hostedHere;
        internal ushort lastNode = 1;
    }

    public class NetworkMatch : MonoBehaviour
    {
        static List<MatchInfoSnapshot> rooms = new List<MatchInfoSnapshot>();
        static ulong lastId;
        public Uri baseUri;

        /// <summary>Stand-in API: another device creates a room of its own.</summary>
        public static MatchInfoSnapshot CreateRemoteRoom(string name, int eloScore)
        {
            MatchInfoSnapshot room = new MatchInfoSnapshot { networkId = (NetworkID)(++lastId), name = name, maxSize = 8, currentSize = 1, averageEloScore = eloScore };
            rooms.Add(room);
            return room;
        }

        internal static MatchInfoSnapshot Room(NetworkID id) { return rooms.FirstOrDefault(r => r.networkId == id); }
        internal static void Close(NetworkID id) { rooms.RemoveAll(r => r.networkId == id); }

        public void CreateMatch(string matchName, uint matchSize, bool matchAdvertise, string matchPassword, string publicClientAddress,
            string privateClientAddress, int eloScoreForMatch, int requestDomain, DataResponseDelegate<MatchInfo> callback)
        {
            // matchAdvertise and matchPassword are ignored here, so this room is listed and can be
            // joined without a password; in UNet an unadvertised match is left out of lists and a
            // password must match.
            MatchInfoSnapshot room = CreateRemoteRoom(matchName, eloScoreForMatch);
            room.maxSize = (int)matchSize;
            room.hostedHere = true;
            // The callback runs before CreateMatch returns, whereas UNet answers later from a
            // coroutine.
            callback(true, "", new MatchInfo { networkId = room.networkId, nodeId = (NodeID)room.lastNode });
        }

        public void ListMatches(int startPageNumber, int resultPageSize, string matchNameFilter, bool filterOutPrivateMatchesFromResults,
            int eloScoreTarget, int requestDomain, DataResponseDelegate<List<MatchInfoSnapshot>> callback)
        {
            callback(true, "", rooms.Where(r => r.name.Contains(matchNameFilter)).Skip(startPageNumber * resultPageSize).Take(resultPageSize)
                .Select(r => new MatchInfoSnapshot { networkId = r.networkId, name = r.name, maxSize = r.maxSize, currentSize = r.currentSize, averageEloScore = r.averageEloScore })
                .ToList());
        }

        public void JoinMatch(NetworkID netId, string matchPassword, string publicClientAddress, string privateClientAddress,
            int eloScoreForClient, int requestDomain, DataResponseDelegate<MatchInfo> callback)
        {
            MatchInfoSnapshot room = Room(netId);
            if (room == null || room.currentSize >= room.maxSize)
            {
                callback(false, room == null ? "No such match" : "Match is full", null);
                return;
            }
            room.currentSize++;
            callback(true, "", new MatchInfo { networkId = room.networkId, nodeId = (NodeID)(++room.lastNode) });
        }

        /// <summary>Leaves the room; a room whose host leaves, or that empties, is closed.</summary>
        public void DropConnection(NetworkID netId, NodeID dropNodeId, int requestDomain, BasicResponseDelegate callback)
        {
            MatchInfoSnapshot room = Room(netId);
            if (room == null)
            {
                callback(false, "No such match");
                return;
            }
            room.currentSize--;
            if (room.currentSize <= 0 || room.hostedHere) rooms.Remove(room);
            callback(true, "");
        }
    }
}
