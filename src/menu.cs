/*
 * Runs the main menu scene: it draws an analog clock from the system time, sends each menu button
 * to a scene load after a fade-out, and shows or hides an info screen. On start it reads the
 * settings file under the persistent data path, creating it first if missing, and applies the
 * saved sound choice. When the app pauses or quits, it copies the current settings into the
 * userdata object, serializes that to XML and rewrites the file. The XML helpers convert between
 * the object, a UTF-8 string and the file, and the ad services are started once in Start.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.IO;
using System.Text;
using System.Collections.Generic;

public class menu : MonoBehaviour {
	/// <summary>
	/// The division is integer: 360 / 12 gives 30 degrees per hour, and 360 / 60 gives 6 per minute
	/// or second.
	/// </summary>
	private const float hoursToDegrees = 360 / 12;
	private const float minutesToDegrees = 360 / 60;
	private const float secondsToDegrees = 360 / 60;
	
	public UISprite hour_hand;
	public UISprite minute_hand;
	public UISprite second_hand;
	public GameObject bt_Home;
	public GameObject bt_Memory; 
	public GameObject bt_Puzzles; 
	public GameObject bt_timeTable;
	public GameObject bt_addition;
	public GameObject bt_subtraction;
	public GameObject bt_divide;
	public GameObject bt_count1to10;
	public GameObject bt_count1to20;
	public GameObject bt_time;
	public GameObject bt_about;
	public GameObject buttons;
	public GameObject clock;
	public GameObject infoUI; // menu shown when ? is clicked
	public UIToggle Sound;
	public GameObject bt_moreApps;
	public GameObject bt_AppsMore;
	
	/// <summary>
	/// The info screen switches this camera to black, and Home restores the color saved in
	/// camColor.
	/// </summary>
	public Camera camera1; // needed for camera color
	public UIPanel panel1; // needed for move the UI with mouse/finger
	
	private Color camColor; // needed for camera color

	string _PlayerName = "User";
	/// <summary>
	/// These defaults stay in effect when no save data can be read.
	/// </summary>
	public int _numberSprites = 21;
	public int _soundOnOff = 1;

	/// <summary>
	/// Created up front so a save on pause or quit has an object to fill even when no file was
	/// loaded.
	/// </summary>
	userdata myData = new userdata ();
	
	private string _FileLocation; 
	private string _FileName;
	private string _data;
	private string path;
	
	/// <summary>
	/// Passed to the ad service only in non-debug builds.
	/// </summary>
	private string[] testIDDevices = new string[] {"TEST_DEVICE_ID_1","TEST_DEVICE_ID_2"};
	
	void Start () {
		// image to be faded in
		ScreenFade.Fade(Color.black,ScreenFade.CurrentAlpha,0f,1f,0f,false,null);

		// get the dataPath from the device
		_FileLocation = Application.persistentDataPath;
		_FileName = "SaveData.xml";

		// Must run before the save check further down, because it fills _data. On a first run the
		// file is missing, so CreateXML writes _data while it is still null, which gives an empty
		// file. Reading that back makes _data empty, the deserialize step is skipped and the
		// defaults stay.
		LoadXML ();
		
		// Buttons
		UIEventListener.Get(bt_timeTable).onClick += timeTableButtonPressed; // send bt_timeTable
		UIEventListener.Get(bt_Puzzles).onClick += puzzlesButtonPressed; 		
		UIEventListener.Get(bt_addition).onClick += additionButtonPressed;
		UIEventListener.Get(bt_subtraction).onClick += subtractionButtonPressed;
		UIEventListener.Get(bt_divide).onClick += divideButtonPressed; 		
		UIEventListener.Get(bt_count1to10).onClick += count1to10ButtonPressed;
		UIEventListener.Get(bt_count1to20).onClick += count1to20ButtonPressed; 		
		UIEventListener.Get(bt_time).onClick += timeButtonPressed;
		UIEventListener.Get(bt_Memory).onClick += memoryButtonPressed;
		UIEventListener.Get(bt_about).onClick += aboutButtonPressed;
		UIEventListener.Get(bt_moreApps).onClick += moreAppsButtonPressed;
		UIEventListener.Get(bt_AppsMore).onClick += moreAppsButtonPressed;
		UIEventListener.Get(bt_Home).onClick += HomeBTPressed;
		
		// Sound
		EventDelegate.Add(Sound.onChange, SoundOnOff);
		
		// load savegame
		if (_data != string.Empty) {
		 try {
		  myData = (userdata) DeserializeObject (_data);
		  _PlayerName = myData._iUser.name;
		  _numberSprites = myData._iUser.numberSprites;
		  _soundOnOff = myData._iUser.soundOnOff;
		  // set sound
		  if (_soundOnOff==1) {
			  Sound.value = true;
		  } else {
			  Sound.value = false;
		  }
		 } catch (InvalidOperationException) {
		  // A malformed file, such as one cut short while it was written, leaves the defaults in
		  // place; the next save writes a whole file over it.
		 }
		 }
		// Captured after loading so HomeBTPressed can restore it after the info screen has changed
		// it.
		camColor = camera1.backgroundColor;

		// Chartboost
		ChartboostAndroid.init ("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE",true);
		ChartboostAndroid.cacheInterstitial("default");
		ChartboostAndroid.cacheMoreApps();
		
		// AdMob
		if (!Debug.isDebugBuild) {
			string BannerID = "YOUR_ADMOB_BANNER_ID"; 	// banner ad unit ID
			string InterstitialID = "YOUR_ADMOB_INTERSTITIAL_ID"; 	// interstitial ad unit ID
			AdMob.init (BannerID, InterstitialID);

			AdMob.setTestDevices(testIDDevices); // test IDs of the devices
			AdMob.createBanner(AdMobBanner.Banner, AdMobLocation.BOTTOM_CENTER);
		}
	}

	void Update(){
		DateTime myTime = DateTime.Now;
		// A negative Z angle turns the hand clockwise. The hour is 0 to 23 and gets no minute
		// fraction, so at 15:40 the hand sits at -450 degrees, the same position as 3 o'clock, and
		// it moves in whole-hour steps.
		hour_hand.transform.localRotation = Quaternion.Euler(0, 0, myTime.Hour * -hoursToDegrees);
		minute_hand.transform.localRotation = Quaternion.Euler(0, 0, myTime.Minute * -minutesToDegrees);
		second_hand.transform.localRotation = Quaternion.Euler(0, 0, myTime.Second * -secondsToDegrees);
		
		// On Android the Escape key is the back button, which quits from this menu.
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKey(KeyCode.Escape) ) Application.Quit();
		}
	}
	
	/// <summary>
	/// Each game button follows the same pattern: fade to opaque, then load its scene through
	/// LoadLevel, which waits long enough for the fade to show.
	/// </summary>
	void timeTableButtonPressed(GameObject go) {
		ScreenFade.Fade(Color.black,ScreenFade.CurrentAlpha,1f,1f,0f,false,null);
		StartCoroutine(LoadLevel(1));
	}
	void puzzlesButtonPressed(GameObject go) {
		ScreenFade.Fade(Color.black,ScreenFade.CurrentAlpha,1f,1f,0f,false,null);
		StartCoroutine(LoadLevel(2));
	}
	void additionButtonPressed(GameObject go){
		ScreenFade.Fade(Color.black,ScreenFade.CurrentAlpha,1f,1f,0f,false,null);
		StartCoroutine(LoadLevel(3));
	}
	void subtractionButtonPressed(GameObject go){
		ScreenFade.Fade(Color.black,ScreenFade.CurrentAlpha,1f,1f,0f,false,null);
		StartCoroutine(LoadLevel(4));
	}
	void divideButtonPressed(GameObject go){
		ScreenFade.Fade(Color.black,ScreenFade.CurrentAlpha,1f,1f,0f,false,null);
		StartCoroutine(LoadLevel(5));
	}
	void count1to10ButtonPressed(GameObject go){
		ScreenFade.Fade(Color.black,ScreenFade.CurrentAlpha,1f,1f,0f,false,null);
		StartCoroutine(LoadLevel(6));
	}
	void count1to20ButtonPressed(GameObject go){
		ScreenFade.Fade(Color.black,ScreenFade.CurrentAlpha,1f,1f,0f,false,null);
		StartCoroutine(LoadLevel(7));
	}
	void timeButtonPressed(GameObject go){
		ScreenFade.Fade(Color.black,ScreenFade.CurrentAlpha,1f,1f,0f,false,null);
		StartCoroutine(LoadLevel(8));
	}
	void memoryButtonPressed(GameObject go){
		ScreenFade.Fade(Color.black,ScreenFade.CurrentAlpha,1f,1f,0f,false,null);
		StartCoroutine(LoadLevel(9));
	}

	/// <summary>
	/// Hides the clock and buttons and shows the info panel. HomeBTPressed reverses each of these
	/// steps.
	/// </summary>
	void aboutButtonPressed(GameObject go){
		clock.SetActive(false);
		buttons.SetActive(false);
		infoUI.SetActive(true);
		camera1.backgroundColor = Color.black;
	}
	
	void moreAppsButtonPressed(GameObject go){
		// The more-apps page is cached again before it is shown.
		ChartboostAndroid.cacheMoreApps();
		ChartboostAndroid.showMoreApps();
	}
	
	void HomeBTPressed(GameObject go){
		camera1.backgroundColor = camColor;
		buttons.SetActive(true);
		clock.SetActive(true);
		infoUI.SetActive(false);
	}

	/// <summary>
	/// Waits one second, then loads the scene whose build index equals the argument. Only 1 to 9
	/// are handled, and any other value loads nothing.
	/// </summary>
	IEnumerator LoadLevel(int level) {
		yield return new WaitForSeconds(1.0f);
		//  levels in unity/File/BuildSettings/
		switch (level) {
		case 1:
			Application.LoadLevel(1);
			break;
		case 2:
			Application.LoadLevel(2);
			break;
		case 3:
			Application.LoadLevel(3);
			break;
		case 4:
			Application.LoadLevel(4);
			break;
		case 5:
			Application.LoadLevel(5);
			break;
		case 6:
			Application.LoadLevel(6);
			break;
		case 7:
			Application.LoadLevel(7);
			break;
		case 8:
			Application.LoadLevel(8);
			break;
		case 9:
			Application.LoadLevel(9);
			break;
		}
	}
	
	
	//---------------------------------------- XML Save Game Data
		// serialized objects, XML 
		string UTF8ByteArrayToString(byte[] characters) {   
			UTF8Encoding encoding = new UTF8Encoding();     
			return encoding.GetString(characters);
		}
		
		byte[] StringToUTF8ByteArray(string pXmlString) {   
			UTF8Encoding encoding = new UTF8Encoding(); 
			return encoding.GetBytes(pXmlString);
		}
		
		/// <summary>
		/// Always builds the serializer for userdata, whatever the argument's runtime type. The XML
		/// is written as UTF-8 into memory and decoded back into a string.
		/// </summary>
		string SerializeObject(object pObject) {
			MemoryStream memoryStream = new MemoryStream();
			XmlSerializer xs = new XmlSerializer(typeof(userdata));
			XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
			xs.Serialize(xmlTextWriter, pObject);
			return UTF8ByteArrayToString(memoryStream.ToArray());
		}

		/// <summary>
		/// Reverses SerializeObject. Malformed XML throws InvalidOperationException, which Start
		/// catches.
		/// </summary>
		object DeserializeObject(string pXmlizedString) {
			XmlSerializer xs = new XmlSerializer(typeof(userdata));
			MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
			return xs.Deserialize(memoryStream);
		}
		
		/// <summary>
		/// Deletes any existing file and writes _data into a new one, so each save replaces the
		/// whole file.
		/// </summary>
		void CreateXML() {
			StreamWriter writer;
			string fn = _FileLocation +"/"+ _FileName;
			FileInfo t = new FileInfo(fn);
			if(!t.Exists)
					writer = t.CreateText();
			else{
					t.Delete();
					writer = t.CreateText();
			}
			writer.Write(_data);
			writer.Close();
		}

		// Load xml from file
		void LoadXML() {
			Debug.Log("_FileLocation: " + _FileLocation);
			string fn = _FileLocation +"/"+ _FileName;
			Debug.Log("fn: " + fn);
			
			string path = pathForDocumentsFile(_FileName);
			Debug.Log("path in LoadXML: " + path);
			
			FileInfo t = new FileInfo(fn);
			if(!t.Exists) {
				CreateXML();
			}
			StreamReader r = File.OpenText(fn);
			_data = r.ReadToEnd();
			r.Close();
		}
		
		// write a string out to a file
		public void writeStringToFile(string str , string filename)
		{
			// CreateText replaces any existing file with the same name.
			string path = pathForDocumentsFile (filename);
			Debug.Log("path in writeStringToFile: " + path);
			StreamWriter writer;
			FileInfo t = new FileInfo(path);
			writer = t.CreateText();
			writer.Write(str);		
			writer.Close();
		}
		
		// read a string from a file
		public string readStringFromFile( string filename )
		{
			string path = pathForDocumentsFile( filename );
			Debug.Log("path: " + path);
			if (File.Exists(path))
			{
				FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
				StreamReader reader = new StreamReader(fs);
				// Only the first line is returned, so text after the first line break is not read.
				string tmp = reader.ReadLine();
				reader.Close();
				fs.Close();
				return tmp;
			}
			// return null if the file doesn't exist
			return null;
		}
		
		public string pathForDocumentsFile( string filename )
		{
			
			if (Application.platform == RuntimePlatform.IPhonePlayer) {  // iOS
				// On iOS the data path ends in "/Data". Removing those five characters leaves the
				// app bundle folder, and cutting after the last slash leaves its container. For
				// example, "C/X.app/Data" becomes "C/X.app", then "C", and the result is
				// "C/Documents/filename".
				string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
				path = path.Substring(0, path.LastIndexOf('/'));
				return Path.Combine(Path.Combine(path, "Documents"), filename);	
				
			} else if (Application.platform == RuntimePlatform.Android) { // Android
				string path = Application.persistentDataPath;
				// Uses the parent folder of the persistent data path.
				path = path.Substring(0, path.LastIndexOf('/'));
				return Path.Combine(path, filename);	
			} else if (Application.platform == RuntimePlatform.WindowsEditor) { // Windows editor
				string path = Application.persistentDataPath;
				Debug.Log("path: " + path);
				return Path.Combine(path, filename);	
			} else { // other platforms
				// Uses the folder that contains the data path.
				string path = Application.dataPath;
				path = path.Substring(0, path.LastIndexOf('/'));
				return Path.Combine(path, filename);
			}
		}

	
	//----------------------------------------------------------------
	// A paused app may be ended by the system without OnApplicationQuit, so pausing saves too.
	void OnApplicationPause(bool pauseStatus) {
		// Runs only when the app goes into the background, not when it resumes.
		if (pauseStatus) OnApplicationQuit();
	}

	/// <summary>
	/// Copies the three settings into myData, serializes it and overwrites the save file. Because
	/// the pause handler calls this too, a save can happen several times in one session.
	/// </summary>
	void OnApplicationQuit() {
		// Settings are saved here, on quitting or pausing.
		myData._iUser.name = _PlayerName;
		myData._iUser.numberSprites = _numberSprites;
		myData._iUser.soundOnOff = _soundOnOff;
		_data = SerializeObject (myData);
		CreateXML (); // write file
	}
	
	/// <summary>
	/// Called when the sound toggle changes. It stores 1 or 0 for the next save, and
	/// AudioListener.pause mutes or unmutes all audio in the game.
	/// </summary>
	void SoundOnOff() {
		if (Sound.value) {
			_soundOnOff = 1;
			AudioListener.pause = false;
		} else {
			_soundOnOff = 0;
			AudioListener.pause = true;
		}
	}

}
