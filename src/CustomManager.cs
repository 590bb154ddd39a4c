/*
 * Sets the network ack delay to zero, sends a client to the NetError scene after it disconnects,
 * and has the GameManager recheck teams when a player leaves the server.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;

public class CustomManager : NetworkManager {
	
	
	void Awake()
	{
				connectionConfig.AckDelay=0;
	}
	void Start(){

	
	
	}
	
	void Update(){
			
		
	}
	

	public override void OnClientDisconnect(NetworkConnection conn)
	{
		base.OnClientDisconnect(conn);
			SceneManager.LoadScene("NetError");
			StopHost();
			StopMatchMaker();
		  
	}

	public override void OnServerDisconnect(NetworkConnection conn)
	{
		
		base.OnServerDisconnect(conn);
		// The scene object must be named "GameManager".
		GameManager gm = GameObject.Find ("GameManager").GetComponent<GameManager> ();

				Debug.Log("disc: "+conn.connectionId+"  "+gm.TeamAPC.Count+"  "+gm.TeamBPC.Count);
		gm.CheckTeam(); 


		
		
		
		
		
	}




}
