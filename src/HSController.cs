/*
 * Posts and shows online high scores through the GUIText on this object. Start fetches the score
 * list. addScore posts a name and score signed with an MD5 hash of name, score and secretKey, then
 * fetches the list again. Failed requests are only printed, and the text keeps "Loading Scores".
 */
using UnityEngine;
using System.Collections;
using System.Security.Cryptography;
using System.Text;

public class HSController : MonoBehaviour {
	
	// Remember to use the same secret key in the PHP script
	private string secretKey = "SECRET_KEY_PLACEHOLDER"; 
    public string addScoreURL = "http://scores.example/cellinvaders/scores.php?";
    public string highscoreURL = "http://scores.example/cellinvaders/display.php";

    // Use this for initialization
    void Start () {
        StartCoroutine(GetScores());
        // Scales the font with screen height: 16 at 400 pixels, 32 at 800.
        guiText.fontSize = (int)(16 * (Screen.height / 400f));
        Debug.Log("Font size: " + guiText.fontSize);
	}
    
    public void addScore(string name, int score) {
        StartCoroutine(PostScores(name,score));
    }
    
    IEnumerator PostScores(string name, int score) {
        //// This connects to a server side php script that adds the name and score.
        //// Supply it with a string representing the players name and the players score.
        string hash = Md5Sum(name + score + secretKey);
        
        string post_url = addScoreURL + "name=" + WWW.EscapeURL(name) + "&score=" + score + "&hash=" + hash;
        
        // Post the URL to the site and create a download object to get the result.
        WWW hs_post = new WWW(post_url);
        // The coroutine resumes here once the request finishes or fails.
        yield return hs_post; // Wait until the download is done
        if (hs_post.error != null) {
            print("There was an error posting the high score: " + hs_post.error);
        }

        // Refreshes the list even when the post failed.
        StartCoroutine(GetScores());
    }
    
	IEnumerator GetScores() {
        guiText.text = "Loading Scores";
		WWW hs_get = new WWW(highscoreURL);
		yield return hs_get;
		
		if (hs_get.error != null) {
            print("There was an error getting the high score: " + hs_get.error);
		}
        else {
            print("Gotten highscores: " + hs_get.text);
            guiText.text = hs_get.text; // this is a GUIText that will display the scores in game.
        }
	}
	
    // For creating the md5 hash
    public string Md5Sum(string strToEncrypt)
    {
        System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);
 
        // hash bytes
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);
 
        // Convert the hashed bytes to a string (base 16)
        string hashString = "";
 
        for (int i = 0; i < hashBytes.Length; i++)
        {
            // Each byte becomes two lowercase hex digits; PadLeft restores the leading zero, so
            // 0x0a gives "0a" rather than "a".
            hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }
 
        return hashString.PadLeft(32, '0');
    }
}
