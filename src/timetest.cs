/*
 * Runs a clock-reading quiz on an NGUI dial. Update turns the second hand, and it moves the hour
 * and minute hands from system time until a question is set. A question picks a random hour and
 * five-minute mark and turns the hands to them. It then fills three labels, in shuffled order,
 * with the correct time and two neighbouring hours. Pressing a label checks its text against the
 * stored answer, logs the result and sets the next question half a second later.
 */
using UnityEngine;
using System.Collections;

public class timetest : MonoBehaviour
{
	
		/// <summary>
		/// Degrees per mark on a 12-mark dial: 30 per hour and 6 per minute or second, so minute 20
		/// gives 120 degrees.
		/// </summary>
		private const float hoursToDegrees = 360f / 12f;
		private const float minutesToDegrees = 360f / 60f;
		private const float secondsToDegrees = 360f / 60f;
	
		/* Editor Props */
		public UISprite	hour_hand;
		public UISprite	minute_hand;
		public UISprite second_hand;
		public UILabel	_choice01L;
		public UILabel	_choice02L;
		public UILabel	_choice03L;
		public GameObject bt_ClickMe;
		public GameObject bt_choice01;
		public GameObject bt_choice02;
		public GameObject bt_choice03;
		
		/* Choices */
		private int	choice01;
		private int choice02;
		private int	choice03;
		
		/// <summary>
		/// Minute value of the current question, shared by all three options and always a multiple
		/// of 5 from 0 to 55.
		/// </summary>
		private int	choice02M;
		
		private int[] hour = new int[] { 1,2,3,4,5,6,7,8,9,10,11,12};
		private string[] choiceIndices = {"0", "1", "2"};
		
		private string[] _choicesString=new string[3];
		private UILabel[] _choicesLB=new  UILabel[3];
		
		/**
	 * Set initial state.
	 */
		void Start()
		{
			UIEventListener.Get(bt_ClickMe).onClick += ClickMeButtonPressed;
			UIEventListener.Get(bt_choice01).onClick += choice01ButtonPressed;
			UIEventListener.Get(bt_choice02).onClick += choice02ButtonPressed;
			UIEventListener.Get(bt_choice03).onClick += choice03ButtonPressed; 
			// Gathers the labels into an array so reshuffle can fill them by index.
			_choicesLB[0]=_choice01L;
			_choicesLB[1]=_choice02L;
			_choicesLB[2]=_choice03L;
			
			
		}
		
		/**
	 * @Update
	 */
		void Update()
		{
			System.DateTime time = System.DateTime.Now;
			// Angles are negated because a positive z rotation turns counter-clockwise. Hour 15
			// gives -450 degrees, which is the same pose as 3 o'clock.
			// From the first question on (choice02 is then 1..12), the hour and minute hands keep its time.
			if (choice02 == 0) {
				hour_hand.transform.localRotation = Quaternion.Euler(0, 0,  time.Hour * hoursToDegrees* -1);		
				minute_hand.transform.localRotation = Quaternion.Euler(0, 0,  time.Minute * minutesToDegrees * -1);
			}
			second_hand.transform.localRotation = Quaternion.Euler(0, 0,  time.Second * secondsToDegrees  * -1);
			
		}
	
		/// <summary>
		/// Sets the hour hand to 360 minus 30 times r, the same pose as the negated angle in
		/// Update. It stores r as the right hour and two neighbours as the wrong ones, so r 7 gives
		/// 150 degrees and options 6, 7 and 8.
		/// </summary>
		private void RotateHour (int r)
		{
			// At 1 and 12 both wrong hours sit on one side, since 0 and 13 are not clock hours: 1
			// gives 2 and 3, and 12 gives 11 and 10.
			if (r == 1) {
				hour_hand.transform.localRotation = Quaternion.Euler (0, 0, 330);
				choice02 = 1;
				choice01 = choice02 + 1;
				choice03 = choice02 + 2;
			} else if (r == 2) {
				hour_hand.transform.localRotation = Quaternion.Euler (0, 0, 300);
				choice02 = 2;
				choice01 = choice02 - 1;
				choice03 = choice02 + 1;
			} else if (r == 3) {
				hour_hand.transform.localRotation = Quaternion.Euler (0, 0, 270);
				choice02 = 3;
				choice01 = choice02 - 1;
				choice03 = choice02 + 1;
			} else if (r == 4) {
				hour_hand.transform.localRotation = Quaternion.Euler (0, 0, 240);
				choice02 = 4;
				choice01 = choice02 - 1;
				choice03 = choice02 + 1;
			} else if (r == 5) {
				hour_hand.transform.localRotation = Quaternion.Euler (0, 0, 210);
				choice02 = 5;
				choice01 = choice02 - 1;
				choice03 = choice02 + 1;
			} else if (r == 6) {
				hour_hand.transform.localRotation = Quaternion.Euler (0, 0, 180);
				choice02 = 6;
				choice01 = choice02 - 1;
				choice03 = choice02 + 1;
			} else if (r == 7) {
				hour_hand.transform.localRotation = Quaternion.Euler (0, 0, 150);
				choice02 = 7;
				choice01 = choice02 - 1;
				choice03 = choice02 + 1;
			} else if (r == 8) {
				hour_hand.transform.localRotation = Quaternion.Euler (0, 0, 120);
				choice02 = 8;
				choice01 = choice02 - 1;
				choice03 = choice02 + 1;
			} else if (r == 9) {
				hour_hand.transform.localRotation = Quaternion.Euler (0, 0, 90);
				choice02 = 9;
				choice01 = choice02 - 1;
				choice03 = choice02 + 1;
			} else if (r == 10) {
				hour_hand.transform.localRotation = Quaternion.Euler (0, 0, 60);
				choice02 = 10;
				choice01 = choice02 - 1;
				choice03 = choice02 + 1;
			} else if (r == 11) {
				hour_hand.transform.localRotation = Quaternion.Euler (0, 0, 30);
				choice02 = 11;
				choice01 = choice02 - 1;
				choice03 = choice02 + 1;
			} else if (r == 12) {
				hour_hand.transform.localRotation = Quaternion.Euler (0, 0, 0);
				choice02 = 12;
				choice01 = choice02 - 1;
				choice03 = choice02 - 2;
			}
		}
		
		
		/// <summary>
		/// Maps r to a five-minute mark: the angle is 360 minus 30 times r and the minute is 5
		/// times r, so r 4 gives 240 degrees and 20, and r 12 wraps to 0.
		/// </summary>
		private void RotateMinute (int r)
		{
			if (r == 1) {
				minute_hand.transform.localRotation = Quaternion.Euler (0, 0, 330);
				choice02M = 5;
			} else if (r == 2) {
				minute_hand.transform.localRotation = Quaternion.Euler (0, 0, 300);
				choice02M = 10;
			} else if (r == 3) {
				minute_hand.transform.localRotation = Quaternion.Euler (0, 0, 270);
				choice02M = 15;
			} else if (r == 4) {
				minute_hand.transform.localRotation = Quaternion.Euler (0, 0, 240);
				choice02M = 20;
			} else if (r == 5) {
				minute_hand.transform.localRotation = Quaternion.Euler (0, 0, 210);
				choice02M = 25;
			} else if (r == 6) {
				minute_hand.transform.localRotation = Quaternion.Euler (0, 0, 180);
				choice02M = 30;
			} else if (r == 7) {
				minute_hand.transform.localRotation = Quaternion.Euler (0, 0, 150);
				choice02M = 35;
			} else if (r == 8) {
				minute_hand.transform.localRotation = Quaternion.Euler (0, 0, 120);
				choice02M = 40;
			} else if (r == 9) {
				minute_hand.transform.localRotation = Quaternion.Euler (0, 0, 90);
				choice02M = 45;
			} else if (r == 10) {
				minute_hand.transform.localRotation = Quaternion.Euler (0, 0, 60);
				choice02M = 50;
			} else if (r == 11) {
				minute_hand.transform.localRotation = Quaternion.Euler (0, 0, hoursToDegrees);
				choice02M = 55;
			} else if (r == 12) {
				minute_hand.transform.localRotation = Quaternion.Euler (0, 0, 0);
				choice02M = 0;
		}
		}
	
	private void displayChoicesBTs ()
	{
		// The strings must be built before reshuffle copies them into the labels.
		processChoicesString ();
		reshuffle ();
		
    }
	
	private void reshuffle()
	{
		
		// Label i receives the answer string whose index is the i-th shuffled entry, so the label
		// order follows the shuffled order.
		string[] shuffledIndices = shuffleTool.RandomizeStrings (choiceIndices);
		for (int i=0; i<3; i++) {
			int tmp = System.Convert.ToInt16 (shuffledIndices [i]);
			_choicesLB [i].text = _choicesString [tmp];
		}
	}
	
		void processChoicesString ()
		{
			// Minutes are not zero-padded, so hour 3 at minute 5 reads 3:5; the button handlers
			// build the same format, which keeps their comparison matching.
			_choicesString [0] = choice01.ToString () + ":" + choice02M.ToString ();
			
			_choicesString [1] = choice02.ToString () + ":" + choice02M.ToString ();
			
			_choicesString [2] = choice03.ToString () + ":" + choice02M.ToString ();
		}
	
		private void ClickMeButtonPressed (GameObject go)
		{
			// Random.Range with int bounds excludes the upper bound, which gives 1 to 12 for both
			// hands.
			int randomH = Random.Range (1, 13);
			int randomM = Random.Range (1, 13);
			RotateHour (randomH);
			RotateMinute (randomM);
			displayChoicesBTs ();
		}
	
		/// <summary>
		/// Works like the click handler and also logs both picks; DelayGenerate calls it after each
		/// answer.
		/// </summary>
		private void GenerateTimeAndBTs ()
		{
			int randomH = Random.Range (1, 13);
			int randomM = Random.Range (1, 13);
			RotateHour (randomH);
			RotateMinute (randomM);
			Debug.Log ("randomH: " + randomH);
			Debug.Log ("randomM: " + randomM);
			displayChoicesBTs ();
		}
	
		/// <summary>
		/// Rebuilds the correct answer in the label format and compares it with this label's text,
		/// so it counts as right only when this label holds the correct answer.
		/// </summary>
		private void choice01ButtonPressed (GameObject go)
		{
			string tmp = choice02.ToString () + ":" + choice02M.ToString ();
			Debug.Log ("tmp: " + tmp);
			if (tmp == _choice01L.text) {
				Debug.Log ("Right!!! " + tmp);
		} else {
				Debug.Log ("Wrong!!! " + _choice01L.text);
		}
			// StartCoroutine with a string finds the method by name, so renaming DelayGenerate
			// means changing this string in all three handlers.
			StartCoroutine ("DelayGenerate");
	}	
	
		
		
		private void choice02ButtonPressed (GameObject go)
		{
			string tmp = choice02.ToString () + ":" + choice02M.ToString ();
			Debug.Log ("tmp: " + tmp);
			if (tmp == _choice02L.text) {
				Debug.Log ("Right!!! " + tmp);
		} else {
				Debug.Log ("Wrong!!! " + _choice02L.text);
		}
			StartCoroutine ("DelayGenerate");
	}
	
		private void choice03ButtonPressed (GameObject go)
		{
			string tmp = choice02.ToString () + ":" + choice02M.ToString ();
			Debug.Log ("tmp: " + tmp);
			if (tmp == _choice03L.text) {
				Debug.Log ("Right!!! " + tmp);
		} else {
				Debug.Log ("Wrong!!! " + _choice03L.text);
		}
			StartCoroutine ("DelayGenerate");
	}
		
		private IEnumerator DelayGenerate ()
		{
			// Holds back the next question for half a second after an answer.
			yield return new WaitForSeconds(0.5f);
			GenerateTimeAndBTs ();
	}
}
