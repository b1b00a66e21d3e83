/*
 * Drives a countdown label and a rewarded-video button from Timer's seconds left. While time
 * remains, the label is shown at scale one and the button is hidden. Once the countdown ends, the
 * label is hidden by scaling it to zero, and the button shows only while a rewarded video is
 * loaded. In TestMopub mode the label is hidden and the button is only ever switched on.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class TimerHandler : MonoBehaviour {
	

	public Text timerTXT;
	private int sec;
	private int minutes;
	private int hours;
	private string h;
	private string m;
	private string s;
	public GameObject videoBT;
	public LocalizedString message;

	// Use this for initialization
	void Start () {
		s=string.Empty;
		m=string.Empty;
		h=string.Empty;
		sec=0;
		minutes=0;
		hours=0;
		UpdateTimer ();
	}

	void OnEnable(){
		UpdateTimer ();
	}
	
	void Update(){
		if(AdsManager.Instance.TestMopub){
			if(gameObject.transform.localScale==Vector3.one){
				gameObject.transform.localScale=Vector3.zero;
				if(AdsManager.Instance.IsRewardedVideoLoaded() && !videoBT.activeSelf){
					videoBT.SetActive(true);
				}
			}else{
				if (AdsManager.Instance.IsRewardedVideoLoaded () && !videoBT.activeSelf) {
					videoBT.SetActive(true);
				}
			}
			return;
		}

		UpdateTimer ();
		
		if(Timer.Instance.Time_left_seconds>0){
			if(gameObject.transform.localScale!=Vector3.one){
				gameObject.transform.localScale=Vector3.one;
			}
			
			if(videoBT.activeSelf){
				videoBT.SetActive(false);
			}
		}else{
			
			// When the countdown is over, a rewarded-in-row count of five or more goes back to
			// zero.
			if(AllDialogs.instance.rewardedInRow>=5){
				AllDialogs.instance.rewardedInRow=0;		
			}
			
			if(gameObject.transform.localScale!=Vector3.zero){
				gameObject.transform.localScale=Vector3.zero;
			}
			
			if(AdsManager.Instance.IsRewardedVideoLoaded()){
				if(!videoBT.activeSelf){
					videoBT.SetActive(true);
				}
			}else{
				if(videoBT.activeSelf){
					videoBT.SetActive(false);
				}
			}
		}
	}



	
	/// <summary>
	/// Formats the seconds left as HH:MM:SS under the localized message, and skips the work while
	/// the label is scaled to zero. For example, 3725.4 seconds gives 01:02:05.
	/// </summary>
	private void UpdateTimer(){

		if(gameObject.transform.localScale==Vector3.zero)
			return;

		
		string time=string.Empty;
		float t = Timer.Instance.Time_left_seconds;
		sec = (int)(t % 60);
		minutes = (int)((t / 60) % 60);
		// Hours wrap at 24, which is enough for Timer's cap of about two hours.
		hours = (int)((t / 3600) % 24);
		
		s=sec.ToString();
		m=minutes.ToString();
		h=hours.ToString();
		
		if(s.Length==1){
			s="0"+sec.ToString();
		}
		if(m.Length==1){
			m="0"+minutes.ToString();
		}
		if(h.Length==1){
			h="0"+hours.ToString();
		}
		
		
		time=string.Empty+h+":"+m+":"+s;

		timerTXT.text=string.Empty+message+"\n"+time;
		
	}

}
