using UnityEngine;

public class True_Scoreboard : MonoBehaviour {
	//scoreboard
	private Object[] players;
	private int player_count;
	public GameObject Text;
	/// <summary>
	/// Holds at most 100 players.
	/// </summary>
	private NetworkedPlayer[] netplayers = new NetworkedPlayer[100];
	private float timer;
	// Use this for initialization
	void Start () {
		timer = 0;
	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		// Rebuilds every 3 seconds, but only once the local networked player exists.
		if(timer > 3.0f && GlobalVariables.NetPlayer != null){
			timer = 0;
			Update_Scoreboard();
		}
	}
	void Update_Scoreboard(){
		player_count = GetNetworkedPlayers ();
		string message = string.Empty;
		for(int i = 0; i < player_count;i++){
			message = message + (this.netplayers[i].GetName() + "      Kills: " + this.netplayers[i].GetKills() + "  Deaths: " + this.netplayers[i].GetDeaths() + "\n" );
		}
		GetComponent<TextMesh> ().text = message;
	}
	
	/// <summary>
	/// Players are found by the instance name "NetworkedPlayer(Clone)", and the local player by
	/// "NetworkedPlayer", the name its Start gives it. The count is also stored in
	/// GlobalVariables.playercount. Slots past the count keep old entries that are not read.
	/// </summary>
	int GetNetworkedPlayers(){
		player_count = 0;
		GameObject[] gos = (GameObject[]) GameObject.FindObjectsOfType(typeof (GameObject));
		foreach (GameObject go in gos) {
			
			if(go.name == "NetworkedPlayer(Clone)" || go.name == "NetworkedPlayer"){
				netplayers[player_count] = go.GetComponent<NetworkedPlayer>();
				player_count++;
			}
		}
		GlobalVariables.playercount = player_count;
		return player_count;
	} 
}
