/*
 * Drives one prize card. An entry coroutine slides the card in, flips it face down, moves it to a
 * centre point and back, then enables its collider for picking. An open coroutine flips it face
 * up. Update moves the card with MoveTowards toward posToMove or posCenter, according to two flags
 * the coroutine sets. A static event carries the card's position and is raised by Cover, or by
 * ReRoll after a rewarded video.
 */
using System;
using UnityEngine;
using System.Collections;

//EVent for a click at UI
public delegate void ThimblerigItemPickedCallBack (int position);

[Serializable]
public class GUIWdThimblerigItem : MonoBehaviour {
	
	/// <summary>
	/// GUIPnThimblerigController indexes prizesWidgets by this value, so it must equal the card's
	/// index in that array.
	/// </summary>
	public int position;
	public float speed;
	
	private bool moveIn = false;
	private bool moveCenter = false;
	
	[Header("Widgets")]
	public UIWidget wdTurnUp;
    public UIWidget wdBlueprintPrize;
    public UIWidget wdGoldPrize;
    public UIWidget wdTicketsPrize;

    [Header("Blueprints")]
    public UISprite spCarIcon;
    [Header("Tickets")]
    public UILabel lbTicketsAmount;
    [Header("Gold")]
    public UILabel lbGoldAmount;
    public UISprite spGold;
    public UISprite spGoldFrame;
    [Header("Aux")]
    public UISprite spFrameWin;

    [Header("Labels")]
    public UILabel lbName;
    public UILabel lblAmount;
	public UILabel lblPrizeUp;
	
	[Header("PositionToMove")]
	public GameObject posInitial;
	public GameObject posToMove;
	public GameObject posCenter;

	[Header("Tweens")]
	public TweenRotation tweenRotationFaceDown;
	public TweenRotation tweenRotationFaceUp;
	public TweenScale tweenScaleFrameWin;
	
	public Collider2D colliderFaceDown;
	
	public static event ThimblerigItemPickedCallBack OnThimblerigItemPicked;
	
	void OnEnable()
	{
		moveIn = false;
		moveCenter = false;
		Vector3 currentPos = transform.position;
		// Only y snaps to posToMove; x and z keep their current values.
		currentPos.y = posToMove.transform.position.y;
		transform.position = currentPos;
	}
	
	public void InitMovementCoroutine(){
		StartCoroutine (initMovementCoroutine());
	}
	
	public void OpenThimblerigBox(){
		StartCoroutine (openThimblerigBoxCoroutine());
	}
	
	void Update () {
		// moveIn takes precedence over moveCenter. The step is speed units per second, scaled by
		// Time.deltaTime.
		if (moveIn) {
			transform.position = Vector3.MoveTowards (transform.position, posToMove.transform.position, Time.deltaTime*speed);
		} else if (moveCenter) {
			transform.position = Vector3.MoveTowards (transform.position, posCenter.transform.position, Time.deltaTime*speed);
		}
	}
	
	/// <summary>
	/// Timeline: at 0 s the card snaps to posInitial; at 0.2 s it slides in; at 0.6 s the enter
	/// sound plays; at 2.6 s it flips face down; at 3.1 s it heads to centre; at 3.5 s the mix
	/// sound plays; at 3.7 s it returns; at 3.9 s it becomes pickable.
	/// </summary>
	private IEnumerator initMovementCoroutine(){
		this.transform.position = posInitial.transform.position;
		// The collider stays off so the card cannot be picked while it moves.
		colliderFaceDown.enabled = false;
		moveIn = false;
		moveCenter = false;
		yield return new WaitForSeconds (0.2f);
		moveIn = true;
		yield return new WaitForSeconds (0.4f);
		Singleton<GUIAudioController>.instance.PlayAudioClip(GUIAudioClip.cardEnter);
		yield return new WaitForSeconds (2f);
		StartCoroutine(RotateCard(true));
		Singleton<GUIAudioController>.instance.PlayAudioClip(GUIAudioClip.cardCover);
		yield return new WaitForSeconds (0.5f);
		moveIn = false;
		moveCenter = true;
		yield return new WaitForSeconds (0.4f);
		Singleton<GUIAudioController>.instance.PlayAudioClip(GUIAudioClip.cardMix);
		yield return new WaitForSeconds (0.2f);
		moveIn = true;
		moveCenter = false;
		yield return new WaitForSeconds (0.2f);
		colliderFaceDown.enabled = true;
	}
	
	
	private IEnumerator openThimblerigBoxCoroutine(){
		// Disabling the collider keeps an opened card from being picked again. wdTurnUp is hidden
		// 0.2 s later.
		colliderFaceDown.enabled = false;
		StartCoroutine(RotateCard(false));
		Singleton<GUIAudioController>.instance.PlayAudioClip(GUIAudioClip.cardPick);
		yield return new WaitForSeconds (0.2f);
        wdTurnUp.gameObject.SetActive(false);
    }
	
	public void Cover()
	{
		if (OnThimblerigItemPicked != null) {
			// The controller ignores this unless its canPlay is true.
			OnThimblerigItemPicked(position);
		}
	}

	public void ReRoll()
	{
		Singleton<ManagerAds>.instance.LoadVideoReward(DoReroll);
	}

	private void DoReroll()
	{
		if (OnThimblerigItemPicked != null) {
			// canPlay is set before the event so the controller accepts the extra pick. Nothing
			// happens, analytics included, if no handler is subscribed.
			GUIPnThimblerigController.instance.canPlay = true;
			OnThimblerigItemPicked(position);
			Singleton<ManagerAnalitycs>.instance.IncentivedVideoPlayed(Analitycs_INCENTIVE_VIDEO_TYPE.REROLL, 0f);
		}
	}
	
	/// <summary>
	/// Face down: play the face-up rotation forward, wait its duration, then play the face-down
	/// rotation forward. Face up: scale the win frame, then reverse the face-down rotation and then
	/// the face-up one, each after the previous tween's duration.
	/// </summary>
	private IEnumerator RotateCard(bool faceDown){
		if (faceDown) {
			tweenRotationFaceUp.PlayForward ();
			yield return new WaitForSeconds (tweenRotationFaceUp.duration);
			tweenRotationFaceDown.PlayForward ();
		} else {
			tweenScaleFrameWin.PlayForward();
			yield return new WaitForSeconds (tweenScaleFrameWin.duration);
			tweenRotationFaceDown.PlayReverse();
			yield return new WaitForSeconds (tweenRotationFaceDown.duration);
			tweenRotationFaceUp.PlayReverse();
		}
	}
}
