/*
 * Holds a shared instance of game settings and per-level scores. On Awake it loads the sound,
 * music and help flags from PlayerPrefs and takes the current level and clan from the loaded
 * scene's name. Flags are stored as the text "True"/"False" and read back with bool.Parse, so any
 * other stored text throws. Best scores use int keys shaped "Level{level}Clan{clan}" and target
 * scores use "GoodScoreLevel{level}Clan{clan}"; a missing key reads as 0.
 */
using UnityEngine;

public class Global : MonoBehaviour {
	/// <summary>
	/// Assigned in each Awake; if several instances exist, the last one to wake wins.
	/// </summary>
	public static Global Instance { get; private set; }
	public static bool restarted = false;

	public bool sounds = true;
	public bool music = true;
	public bool firstStart = true;
	public bool ShowHelpMessages = true;
	public int selectedClan = 2;
	public int level = 1;

	public int maxLevels = 25; 

	private void Awake ()
	{
		Instance = this;

		if(PlayerPrefs.HasKey("Music")) {
			music = bool.Parse(PlayerPrefs.GetString("Music"));
		}
		
		if(PlayerPrefs.HasKey("Sounds")) {
			sounds = bool.Parse (PlayerPrefs.GetString("Sounds"));
		}

		if(PlayerPrefs.HasKey("ShowMessage")) {
			ShowHelpMessages = bool.Parse (PlayerPrefs.GetString("ShowMessage"));
		}

		// Both branches leave the key "false"; firstStart stays true only on the very first start,
		// when the key is missing.
		if(PlayerPrefs.HasKey("FirstStart")) {
			if(bool.Parse(PlayerPrefs.GetString("FirstStart")))
			{
				PlayerPrefs.SetString("FirstStart", "false");
			}
			firstStart = false;
		}
		else
		{
			PlayerPrefs.SetString("FirstStart", "false");
			firstStart = true;
		}

		// A scene named "Level3Clan2" becomes level 3, clan 2: TrimStart strips any leading L, e
		// or v characters (a character set, not a prefix), leaving "3Clan2", which splits on
		// "Clan" into "3" and "2". Names without exactly one "Clan" keep the default level and
		// clan.
		string lvlName = Application.loadedLevelName;
		lvlName = lvlName.TrimStart("Level".ToCharArray());
		
		string[] tempStrings = lvlName.Split(new string[] { "Clan" }, System.StringSplitOptions.None);
		
		if( tempStrings.Length == 2 )
		{
			level = int.Parse(tempStrings[0]);
			selectedClan = int.Parse(tempStrings[1]);
		}
	}

	private void Start () {
		Time.timeScale = 1f;
	}

	/// <summary>
	/// Unlike LoadData, a missing key defaults to true here.
	/// </summary>
	public bool GetSounds()
	{
		if(CheckKeyExist("Sounds"))
		{
			return bool.Parse(PlayerPrefs.GetString("Sounds"));
		}
		return true;
	}

	public bool GetMusic()
	{
		if(CheckKeyExist("Music"))
		{
			return bool.Parse(PlayerPrefs.GetString("Music"));
		}
		return true;
	}

	private void SetActors()
	{

	}

	public bool CheckKeyExist(string keyName)
	{
		if(PlayerPrefs.HasKey(keyName))
		{
			return true;
		}
		return false;
	}

	public bool LoadData(string keyName)
	{
		if(CheckKeyExist (keyName))
		{
			return bool.Parse(PlayerPrefs.GetString(keyName));
		}
		return false;
	}

	public void SaveData(string keyName, bool value)
	{
		PlayerPrefs.SetString(keyName, value.ToString());
	}


	public void RestartLevel()
	{
		// Unity's bool conversion is false once this component is destroyed, so the call is
		// skipped then.
		if(this)
		{
			StopAllCoroutines();
		}
	}

	/// <summary>
	/// Keeps only the best result: it writes only when points exceed the stored value, and since a
	/// missing key reads as 0, a score of 0 or less is never saved.
	/// </summary>
	public void SaveLevel(int clan, int _level, int points)
	{
		if(LoadLevel(clan, _level) < points)
		{
			PlayerPrefs.SetInt("Level"+_level.ToString()+"Clan"+clan.ToString(), points);
		}
	}

	public void SaveLevel(int points)
	{
		if(LoadLevel(selectedClan, level) < points)
		{
			PlayerPrefs.SetInt("Level"+level.ToString()+"Clan"+selectedClan.ToString(), points);
		}
	}

	public int LoadLevel(int clan, int _level)
	{
		if(PlayerPrefs.HasKey("Level"+_level.ToString()+"Clan"+clan.ToString()))
		{
			return PlayerPrefs.GetInt("Level"+_level.ToString()+"Clan"+clan.ToString());
		}
		return 0;
	}

	public int LoadLevel(int _level)
	{
		if(PlayerPrefs.HasKey("Level"+_level.ToString()+"Clan"+selectedClan.ToString()))
		{
			return PlayerPrefs.GetInt("Level"+_level.ToString()+"Clan"+selectedClan.ToString());
		}
		return 0;
	}

	/// <summary>
	/// Overwrites unconditionally, using the current level and clan fields.
	/// </summary>
	public void SaveGoodScore(int points)
	{
		PlayerPrefs.SetInt("GoodScoreLevel"+level.ToString()+"Clan"+selectedClan.ToString(), points);
	}

	public int LoadLevelGoodScore(int _level)
	{
		if(PlayerPrefs.HasKey("GoodScoreLevel"+_level.ToString()+"Clan"+selectedClan.ToString()))
		{
			return PlayerPrefs.GetInt("GoodScoreLevel"+_level.ToString()+"Clan"+selectedClan.ToString());
		}
		return 0;
	}
	
	public int LoadLevelGoodScore(int _level, int _selectedClan)
	{
		if(PlayerPrefs.HasKey("GoodScoreLevel"+_level.ToString()+"Clan"+_selectedClan.ToString()))
		{
			return PlayerPrefs.GetInt("GoodScoreLevel"+_level.ToString()+"Clan"+_selectedClan.ToString());
		}
		return 0;
	}

}
