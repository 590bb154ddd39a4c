using System;
using System.Collections.Generic;

/*
 *  The player's saved progress, serialized with JsonUtility into PlayerPrefs ("PlayerData") and
 *  into the cloud document. A new object starts with empty status lists.
 */
[Serializable]
public class PlayerData {

	public string username, emailid, password, name;
	public int coins, kills, level, exp, CTierNo, AKills, BKills, CKills, DKills, maxCTierNo;
	public List<int> PStatus = new List<int> (), SStatus = new List<int> (), MStatus = new List<int> (), LStatus = new List<int> (), AStatus = new List<int> ();
}
