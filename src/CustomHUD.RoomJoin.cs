using UnityEngine.Networking.Match;
using System.Linq;

public partial class CustomHUD {

	/// <summary>
	/// Room button handler: joins the n-th room shown by ShowListToPanel, which leaves out the
	/// "$$$" rooms of publicRoomList.
	/// </summary>
	public void JoinPublicRoom(int n)
	{
		MatchInfoSnapshot match = publicRoomList.Where (m => !m.name.Contains ("$$$")).ElementAt (n);
		manager.matchName = match.name;
		manager.matchSize = (uint)match.currentSize;
		matchMaker.JoinMatch (match.networkId, "", "", "", 0, 0, OnMatchJoined);
	}

	/// <summary>
	/// Quick match: lists the rooms and hands them to OnMatchList, which joins a "quickmatch" room.
	/// </summary>
	public void QuickMatch()
	{
		matchMaker.ListMatches (0, 10, "", true, 0, 0, OnMatchList);
	}
}
