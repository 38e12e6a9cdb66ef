using UnityEngine;

/// <summary>
/// World photo point: owns a 2D marker in the entry-points panel and opens the photo trial scene.
/// </summary>
public class PhotoEntryPointBehaviour : MonoBehaviour {
	/// <summary> The identifier </summary>
	public string photoId;
	/// <summary> Information of the challenge </summary>
	[HideInInspector]
	public PhotoInfo photoInfo;
	/// <summary> The position item </summary>
	[HideInInspector]
	public GamePositionItem positonItem;
	/// <summary> The GUI logic </summary>
	private PhotoEntryPointGUILogic guiLogic;
	/// <summary> The children </summary>
	public GameObject[] children;
	/// <summary> The entry point 2 D element game object </summary>
	public GameObject EntryPoint2DElementGameObject;
	/// <summary> The challenge 2 d element instance </summary>
	private GameObject instanceEntryPointGameObject;
	/// <summary> Whether the visuals are hidden </summary>
	private bool visualsAreHidden;

	/// <summary> Awakes this object </summary>
	private void Awake () {
		// Runs in Awake, so Scene2GameLogic.instance and its pnEntryPoints must already exist.
		if(EntryPoint2DElementGameObject != null){
			instanceEntryPointGameObject = NGUITools.AddChild(Scene2GameLogic.instance.pnEntryPoints.gameObject, EntryPoint2DElementGameObject);
			instanceEntryPointGameObject.transform.localScale = new Vector3(1,1,1);
			instanceEntryPointGameObject.GetComponentInChildren<Reposition2DElementOnWorldPosition>().Reposition(transform);
		}
	}
	
	/// <summary> Executes when became visible </summary>
	void OnBecameVisible(){
		// A completed point is hidden again on every visibility change.
		if(photoInfo.completed){
			Hide();
		}else{
			if(!visualsAreHidden && instanceEntryPointGameObject != null){
				instanceEntryPointGameObject. SetActive (true);
			}
		}
	}

	/// <summary> Executes when became invisible </summary>
	void OnBecameInvisible(){
		if(photoInfo.completed){
			Hide();
		}else{
			if(instanceEntryPointGameObject != null)
				instanceEntryPointGameObject.SetActive (false);
		}
	}

	/// <summary> Hides this object </summary>
	public void Hide(){
		EnableEntryPoint (false);
	}

	/// <summary> Shows this object </summary>
	public void Show(){
		EnableEntryPoint (true);
	}

	public void EnableEntryPoint(bool active){
		foreach (GameObject graphic in children) {
			graphic. SetActive (active);
		}
		NGUITools.SetActive (instanceEntryPointGameObject, active);
	}

	public void OnEnable(){
		Scene2GameLogic.OnChallengeModeEnter += Hide;
		Scene2GameLogic.OnFreeModeEnter += Show;
		Photos.OnPhotosReload += OnPhotosReload;
	}

	public void OnDisable(){
		Scene2GameLogic.OnChallengeModeEnter -= Hide;
		Scene2GameLogic.OnFreeModeEnter -= Show;
		Photos.OnPhotosReload -= OnPhotosReload;
	}

	/// <summary> Start this object</summary>
	void Start () {
		positonItem = GetComponent<GamePositionItem> ();
		// photoInfo is set only here and on reload, so it is unavailable before Start.
		photoInfo = Singleton<ManagerPlayerProgress>.instance.photos.GetPhotoById(photoId);
		photoInfo.Load();
		if(instanceEntryPointGameObject){
			instanceEntryPointGameObject.GetComponentInChildren<GUIPhotoEntryPoint2DElement>().SetElementUI(photoInfo);
		}
		if(photoInfo.completed){
			Hide();
		}
	}

	/// <summary> Executes when the player enters </summary>
	public void PlayerEnters(){
		// Completed points ignore the player entering and leaving.
		if(photoInfo.completed)
			return;
		// Looked up on first use and cached.
		if(guiLogic == null)
			guiLogic = FindObjectOfType<PhotoEntryPointGUILogic>();
		guiLogic.InitializePhotoData(this);
		guiLogic.ShowPhotoPanel ();
	}

	/// <summary> Executes when the player exits </summary>
	public void PlayerExits(){
		if(photoInfo.completed)
			return;
		if(guiLogic == null)
			guiLogic = FindObjectOfType<PhotoEntryPointGUILogic>();
		guiLogic.HidePhotoPanel ();
	}

	/// <summary> Starts the photo mode. </summary>
	public void StartPhotoMode(){
		Singleton<ManagerScenes>.instance.LoadAditiveScene(new AditiveScene(photoInfo.scenePhotoTrial,AdvScene.PHOTO_TRIAL), true);
		// Recorded so PhotoPointTakePicture can read this point's photo info.
		Scene2GameLogic.instance.SetLastEntryPhotoPointUsed (this);
		Singleton<ManagerCarLoader>.instance.lastPointInteractionable = new PointInteractionable(this.gameObject.transform);
	}

	public void OnTakePhoto(){
		// Daily missions only mark the visit. Other photos grant the reward only until completed.
		if (photoInfo.isDailyMission) {
			photoInfo.Visited();
		} else if (!photoInfo.completed) {
			Singleton<ManagerPlayerProgress>.instance.reward.GiveReward ();
			photoInfo.Visited ();
		}
		photoInfo.PhotoTaken ();
		// Recolors only the first MeshRenderer found under this object.
		GetComponentInChildren<MeshRenderer> ().material.color = Singleton<GUIUtils>.instance.PhotoCollected;
	}

	/// <summary> Ends the photo mode. </summary>
	public void EndPhotoMode(){
		Singleton<ManagerScenes>.instance.UnloadLastSceneAditive ();
		if(instanceEntryPointGameObject){
			instanceEntryPointGameObject.GetComponentInChildren<GUIPhotoEntryPoint2DElement>().SetElementUI(photoInfo);
		}
	}

	private void OnPhotosReload(){
		photoInfo = Singleton<ManagerPlayerProgress>.instance.photos.GetPhotoById(photoId);
		photoInfo.Load();
		// Outside challenge mode the point is shown again after a reload.
		if(!Scene2GameLogic.instance.onChallenge){
			Show();
		}
		if(instanceEntryPointGameObject){
			// Includes inactive children, since the marker may be hidden at this moment.
			instanceEntryPointGameObject.GetComponentInChildren<GUIPhotoEntryPoint2DElement>(true).SetElementUI(photoInfo);
		}
	}
}
