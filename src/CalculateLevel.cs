/*
 * Loads experience, level, kills and deaths from PlayerPrefs at Start. Every 7 seconds it
 * refreshes the stats text, applies a level-up and writes the values back.
 */
using UnityEngine;

public class CalculateLevel : MonoBehaviour
{

    private float timer;
	public GameObject Level;
    public GameObject Stats;

    public GameObject EXP;

    public GameObject avatarLevel;

    
	void Start () {
        timer = 0;

        PlayerGlobalVariables.exp = PlayerPrefs.GetInt("EXP");
        PlayerGlobalVariables.level = PlayerPrefs.GetInt("Level");
        PlayerGlobalVariables.kills = PlayerPrefs.GetInt("Kills");
        PlayerGlobalVariables.deaths = PlayerPrefs.GetInt("Deaths");
        
    }

    // Update is called once per frame
    void Update()
    {

        timer += Time.deltaTime;
        if (timer > 7f)
        {
            timer = 0;

            Update_Stats();
        }


    }

    private void Update_Stats()
    {
        Level.GetComponent<TextMesh>().text = "Level: " + PlayerGlobalVariables.level;
        // The ratio uses float division, so zero deaths gives infinity, or NaN at zero kills,
        // instead of an exception.
        Stats.GetComponent<TextMesh>().text = "Kills: " + PlayerGlobalVariables.kills +
            "       Deaths: " + PlayerGlobalVariables.deaths + "       " +((float)PlayerGlobalVariables.kills/PlayerGlobalVariables.deaths) + " K/D";

        string repeated = string.Empty;

        // Each refresh grants at most one level. For example, 50 exp becomes one more level and 7
        // exp, and the bar waits for the next refresh. There the inclusive loop draws exp + 1
        // bars, so 7 exp shows 8.
        if(PlayerGlobalVariables.exp >= 43)
        {
            PlayerGlobalVariables.level++;
            PlayerGlobalVariables.exp -= 43;
        }
        else
        {
            for (int i = 0; i <= PlayerGlobalVariables.exp; i++)
            {
                repeated += "|";
            }
            EXP.GetComponent<TextMesh>().text = repeated;
        }

        PlayerPrefs.SetInt("EXP", PlayerGlobalVariables.exp);
        PlayerPrefs.SetInt("Level", PlayerGlobalVariables.level);
        PlayerPrefs.SetInt("Kills", PlayerGlobalVariables.kills);
        PlayerPrefs.SetInt("Deaths", PlayerGlobalVariables.deaths);
    }

}
