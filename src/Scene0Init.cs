/*
 * Seeds default preference values on start, writing each key only when it is missing, so values
 * saved on earlier runs are kept. It sets the starting currency, XP, the StarLevel digit string
 * that the level scripts read, sound, per-car unlock flags and several counters.
 */
using UnityEngine;


public class Scene0Init : MonoBehaviour
{
    void Start()
    {


        if (!PlayerPrefs.HasKey("EarnedVDollar"))
        {
            PlayerPrefs.SetInt("EarnedVDollar", 100);
        }
        if (!PlayerPrefs.HasKey("xP"))
        {
            PlayerPrefs.SetInt("xP", 0);
        }
        if (!PlayerPrefs.HasKey("StarLevel"))
        {
            // Level8 reads characters 7 and 8 of this string and Level9 characters 8 and 9, so it
            // must stay long enough for those indices.
            PlayerPrefs.SetString("StarLevel", "09999999999999999");
        }
        if (!PlayerPrefs.HasKey("SoundON"))
        {
            PlayerPrefs.SetInt("SoundON", 1);
        }

        // j runs from 0 through 11 inclusive, creating the twelve keys CarUnlock0 to CarUnlock11.
        for (int j = 0; j <= 11; j++)
        {
            if (!PlayerPrefs.HasKey("CarUnlock" + j.ToString()))
            {
                PlayerPrefs.SetInt("CarUnlock" + j.ToString(), 0);
            }
        }
        if (!PlayerPrefs.HasKey("rateUs"))
        {
            PlayerPrefs.SetInt("rateUs", 0);
        }
        if (!PlayerPrefs.HasKey("rated"))
        {
            PlayerPrefs.SetInt("rated", 2);
        }
        if (!PlayerPrefs.HasKey("countStar"))
        {


            PlayerPrefs.SetInt("countStar", 0);
        }
        if (!PlayerPrefs.HasKey("WinTotal"))
        {


            PlayerPrefs.SetInt("WinTotal", 0);
        }

        if (!PlayerPrefs.HasKey("LevelComp"))
        {

            PlayerPrefs.SetInt("LevelComp", 0);
        }
        if (!PlayerPrefs.HasKey("CarUnlockAchiv"))
        {

            PlayerPrefs.SetInt("CarUnlockAchiv", 0);

        }
        if (!PlayerPrefs.HasKey("noAds"))
        {
            PlayerPrefs.SetInt("noAds", 0);
        }
      
		if (!PlayerPrefs.HasKey("UnRepair"))
		{
			PlayerPrefs.SetInt("UnRepair", 0);
		}
		if (!PlayerPrefs.HasKey("UnFuel"))
		{
			PlayerPrefs.SetInt("UnFuel", 0);
		}


    }

}
