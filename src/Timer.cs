/*
 * Runs a countdown that survives scene loads, tracking the seconds left until a deadline saved in
 * PlayerPrefs as a date vector and a time vector. Start restores the countdown from the saved
 * deadline, and Update lowers it by frame time. When it reaches zero, the saved vectors are
 * cleared. SetTimeNextVideo sets a deadline one hour ahead, or two minutes ahead when test is set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Timer : MonoBehaviour
{

	private bool test=false;

	private Vector3 target_hours;
	private Vector3 dateVideo;
	private Vector3 dateHour;
	private float time_left_seconds;
	public static Timer Instance;

	public float Time_left_seconds{
		get{
			return time_left_seconds;
		}
	}

	void Awake()
	{
		// A duplicate created on a later scene load destroys itself, so the first instance keeps
		// its running countdown.
		if (Instance != null && Instance != this) {
			Destroy (gameObject);
			return;
		} else {
			Instance = this;
		}

		DontDestroyOnLoad (gameObject);
	}	

	void Start ()
	{
		dateVideo = PlayerPrefsX.GetVector3 ("dateVideo", new Vector3 (0, 0, 0));
		dateHour = PlayerPrefsX.GetVector3 ("dateHour", new Vector3 (0, 0, 0));

		// The zero vector written by ResetVectors marks that no deadline is saved.
		if (dateVideo == Vector3.zero) {
			ResetVectors ();
			time_left_seconds = 0;
			return;
		}

		time_left_seconds = getSecondsLeft ((int)dateVideo.x, (int)dateVideo.y, (int)dateVideo.z, (int)dateHour.x, (int)dateHour.y, (int)dateHour.z);

		// A saved deadline that has passed or is out of range yields 0, so the stale vectors are
		// cleared.
		if (time_left_seconds == 0) {
			ResetVectors ();
			time_left_seconds = 0;
		}
	}



	public void Reset ()
	{
		ResetVectors ();
		time_left_seconds = 0;
	}



	// Update is called once per frame
	void Update ()
	{
		if (time_left_seconds > 0) {
			time_left_seconds = time_left_seconds - Time.deltaTime;

			if (time_left_seconds <= 0) {
				ResetVectors ();
				time_left_seconds = 0;
			}
		}
	}

	public void Initialize ()
	{
		
	}
		

	/// <summary>
	/// Returns the seconds from now until the given time, but only for deadlines dated today or
	/// tomorrow. For example, with now at 23:30:00 and a target of 00:30:00 the next day, the
	/// result is (24*3600+1800) - 84600 = 3600.
	/// </summary>
	public int getSecondsLeft (int year, int month, int day, int hours, int minutes, int seconds)
	{
		bool nextday = false;
		System.DateTime target = new System.DateTime (year, month, day, hours, minutes, seconds);
		System.DateTime now = System.DateTime.Now;

		if (target.Date < now.Date || target.Date > now.Date.AddDays (1))
			return 0;
		
		if (target.Date > now.Date) {
			nextday = true;
		}

		int target_seconds;

		if (nextday) {
			target_seconds = (target.Hour + 24) * 60 * 60 + target.Minute * 60 + target.Second;
		} else {
			target_seconds = target.Hour * 60 * 60 + target.Minute * 60 + target.Second;
		}
		
		
		int now_seconds = now.Hour * 60 * 60 + now.Minute * 60 + now.Second;
		
		int left = target_seconds - now_seconds;

		// Results of zero or less, or above 7300 (just over two hours), are treated as expired and
		// return 0.
		if (left <= 0 || left > 7300)
			return 0;
		else
			return left;
	}



	


	private void SetTimeNextVideo ()
	{
		System.DateTime nextvideo;
		
		if (test) {
			nextvideo = System.DateTime.Now.AddMinutes (2);
		} else {
			nextvideo = System.DateTime.Now.AddHours (1);
		}
		
		dateVideo = new Vector3 (nextvideo.Year, nextvideo.Month, nextvideo.Day);
		dateHour = new Vector3 (nextvideo.Hour, nextvideo.Minute, nextvideo.Second);
		
		// The countdown is derived from the same vectors that get saved, so it matches what Start
		// would restore.
		time_left_seconds = getSecondsLeft ((int)dateVideo.x, (int)dateVideo.y, (int)dateVideo.z, (int)dateHour.x, (int)dateHour.y, (int)dateHour.z);
		
		PlayerPrefsX.SetVector3("dateVideo", dateVideo);
		PlayerPrefsX.SetVector3("dateHour", dateHour);
	}


	private void ResetVectors(){
		dateVideo = new Vector3 (0, 0, 0);
		dateHour = new Vector3 (0, 0, 0);		
		PlayerPrefsX.SetVector3("dateVideo", dateVideo);
		PlayerPrefsX.SetVector3("dateHour", dateHour);
	}
}
