// CT_UIM_GameView.cs
//
// Use:  Displays the in-game timer, fare, distance and booster cooldown

using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CT_UIM_GameView : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake, so other code can reach the HUD only after this object has awoken; a
	/// second instance would replace the first.
	/// </summary>
	public static CT_UIM_GameView Instance;
	
	// referencing
	public UI_ScrollerRect scroller_timer;
	public UI_ScrollerRect scaler_pause;
	public UI_ScallerRect scaler_boost;
	public CT_UIM_GameView_PassangerShout psgr_shout;
	public GameObject ArrowPoint;
	public Button btnNos;
	public Button btnPause;
	public Image imgNosCd;
	
	public Text txtTimer;
	public Text txtTotalFare;
	public Text txtDistance;
	
	/// <summary>
	/// Guards PunchTextSize so that calling UpdateView again while the timer is low does not
	/// restart the punch; a sequence callback clears it 0.95 s after the punch starts.
	/// </summary>
	private bool isPunchingText;
	
	/// <summary>
	/// DOTween.To animates this field through its getter and setter, and each update copies it onto
	/// the timer text, so the field always holds the last tweened colour.
	/// </summary>
	public Color currentColor ;
	Sequence PunchSeq;
	Tween nosTween;
	
	void Awake(){
		Instance = this;
	}
	
	//------------------------------------------------------------------
	// EVENT SUBSCRIPTION
	void OnEnable(){
		// Subscribing in OnEnable and unsubscribing in OnDisable keeps a disabled HUD from
		// reacting to reset, game-end or booster events.
		CT_Event.OnResetGameE += this.ResetUI;
		CT_Event.OnGameEndedE += this.OnGameEnded;
		CT_Event.OnInput_NosBoosterE += this.CooldownBooster;
	}
	
	void OnDisable(){
		CT_Event.OnResetGameE -= this.ResetUI;
		CT_Event.OnGameEndedE -= this.OnGameEnded;
		CT_Event.OnInput_NosBoosterE -= this.CooldownBooster;
	}
	
	public void OnGameMissionStarted(){
		scroller_timer.ShowThis();
		scaler_boost.ShowThis();
		scaler_pause.ShowThis();
		ArrowPoint.SetActive(true);
		// Starting a mission also starts the booster cooldown, so the boost button opens with a
		// full cooldown overlay.
		CooldownBooster();
	}
	
	void ResetUI(){
		txtTimer.text = string.Empty;
		txtTotalFare.text = "0";
		txtDistance.text = string.Empty;
		
		// Restores the colour and scale that an unfinished punch animation may have left on the
		// timer.
		txtTimer.color = Color.white;
		txtTimer.transform.localScale = Vector3.one;
	}
	
	void OnGameEnded(GAME_END_TYPE type){
		scroller_timer.HideThis();
		scaler_boost.HideThis();
		scaler_pause.HideThis();
		psgr_shout.HideThis();
		ArrowPoint.SetActive(false);
		
	}
	
	void Start(){
		
		btnNos.onClick.AddListener(()=>{        
			CT_Event.OnInput_NosBooster();
		});
		
		btnPause.onClick.AddListener(()=>{        
			CT_Event.BackButton();
		});
	}
	
	public void UpdateView(float distance, float remaining_time){
		UpdateDistance(distance);
		
		// The cast truncates toward zero, so 5.9 s shows "5", while 6.2 s shows "6". Any value of
		// 0 or below shows "0".
		int _remaining_time = (int)remaining_time;
		if(_remaining_time<=0){
			_remaining_time = 0;
		}
		txtTimer.text = _remaining_time.ToString("F0");
		// Every shown value from 5 down to 0 triggers a punch; the isPunchingText guard spaces the
		// punches about 0.95 s apart.
		if(_remaining_time<6){
			PunchTextSize();
		}
	}
	
	void PunchTextSize(){
		
		if(isPunchingText) return;
		isPunchingText = true;
		
		if(PunchSeq!=null && PunchSeq.IsActive()){
			PunchSeq.Kill();
		}
		
		PunchSeq = DOTween.Sequence();
		
		PunchSeq.SetEase(Ease.Linear);
		
		
		float toScale = 1.5f;
		// Timeline: the text scales to 1.5 over 0–0.25 s and back to 1 over 0.26–0.51 s. The
		// colour goes red and then white on the same timing. The guard flag is released at 0.95 s.
		PunchSeq.Insert(0,
			txtTimer.transform.DOScale(new Vector3(toScale,toScale,toScale),0.25f).SetEase(Ease.Linear)
		);
		PunchSeq.Insert(0.26f,
			txtTimer.transform.DOScale(Vector3.one,0.25f).SetEase(Ease.Linear)
		);
		
		PunchSeq.InsertCallback(0, ()=>{
			TweenColorTo(Color.red, 0.25f);
		});
		PunchSeq.InsertCallback(0.26f, ()=>{
			TweenColorTo(Color.white, 0.25f);
		});
		PunchSeq.InsertCallback(0.95f, ()=>{
			isPunchingText = false;
		});
		
	}
	
	/// <summary>
	/// SetUpdate(true) runs this colour tween independently of Time.timeScale, so the colour still
	/// changes while the game is time-scaled to zero.
	/// </summary>
	void TweenColorTo(Color target_color, float animTime){
		
		// animate time
		DOTween.To(()=> currentColor, x=> currentColor = x, target_color,animTime)
			.OnUpdate(()=>{
				txtTimer.color = currentColor;
			}).SetUpdate(true);
			
	}

	public void UpdateDistance(float distance){
		txtDistance.text = distance.ToString("F1") + " m";
	}
	
	public void UpdateTotalFare(float total_fare){
		txtTotalFare.text = total_fare.ToString("F0");
	}
	
	public void CooldownBooster(){
		
		// Killing a running tween lets a new boost restart the overlay from full instead of
		// running two fills at once.
		if(nosTween!=null && nosTween.IsActive()){
			nosTween.Kill();
		}
		imgNosCd.gameObject.SetActive(true);
		imgNosCd.fillAmount= 1.0f;
		
		// The fill drains from 1 to 0 over NOS_CD_TIME on scaled time, so a timeScale pause also
		// pauses the cooldown; the overlay hides when the fill completes.
		nosTween = imgNosCd.DOFillAmount( 0f, GameParam.NOS_CD_TIME ).SetUpdate(false).OnComplete(()=>{
			imgNosCd.gameObject.SetActive(false);
		});
	}
}
