/*
 * Loads EXP from PlayerPrefs and sets health to 31. About once a second, it redraws the HP text as
 * a bar of pipes.
 */
using UnityEngine;

public class Player_Screen_Stats : MonoBehaviour {

    public GameObject HP;
    private float timer;

	// Use this for initialization
	void Start () {
        timer = 0f;
        PlayerGlobalVariables.exp = PlayerPrefs.GetInt("EXP");
        PlayerGlobalVariables.health = 31;
	}
	
	// Update is called once per frame
	void Update () {
        timer += Time.deltaTime;
        if(timer > 1f)
        {
            timer = 0f;
            Update_Stats();
        }
	}

    private void Update_Stats()
    {
        string tempHP = "";
        // The loop includes health itself, so a health of 31 draws 32 pipes.
        for(int i=0; i <= PlayerGlobalVariables.health; i++)
        {
            tempHP += "|";
        }

        HP.GetComponent<TextMesh>().text = tempHP;
    }
}
