/*
 * Holds the game's global state and flows: level progress, gold, hint unlocks and purchase flags
 * all live in PlayerPrefs, while static fields hold the scene's open panels. A lazily created
 * instance survives scene loads and runs coroutines and timers for ad setup, the offline check and
 * interstitials. Level loads go through loadLevel to a loading scene, and loadOver then restarts
 * the ad cycle. reqHelp opens help when a tip flag is set, spends gold to set one, or falls back
 * to a store or purchase. Purchases show a timed waiting overlay that closeWaiting or Failed later
 * removes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Threading;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {
    /// <summary>
    /// Static panel references below double as "is open" flags: each loader creates a panel only
    /// when its field is null.
    /// </summary>
    public static bool playVideo;
    private static GameManager instance;

    public static GameObject helpPanelOBJ;
    public static GameObject waitingPanel;
    public static GameObject talkPanelOBJ;
	public static GameObject tipPanelOBJ;
	public static GameObject NoNetPanelOBJ;
    public static GameObject messageShowObj;

    public delegate void talkOverCallback();

    public static bool storeInitOk = false;

    public static bool isDbug;
	//游戏id
	public static string GameID = "613";
	//更多游戏游戏地址
	public static string MoreGameURL = "http://203.0.113.10/android_google_1/";
	//当前关卡
	public static int cur_level = 1;
	public static int Max_level = 8;
	//关卡过度时间
	public static float sceneAnimTime = 0.6f;

	public const string payTipName_head = "cube1_sample_tips";
	public const string UnlockName_head = "";


    /// <summary>
    /// Ids returned by timerManager; the callbacks compare against them so a stale or foreign timer
    /// firing is ignored.
    /// </summary>
    private int TimerID;
    private int NetTimeId;

	/// <summary>
	/// Creates a GameObject named GameManager with this component on first use; Start then marks it
	/// DontDestroyOnLoad so later calls reuse it across scenes.
	/// </summary>
	public static GameManager GetInstance()
	{
		if(instance ==null)
		{
			GameObject obj = new GameObject();
			obj.name = "GameManager";
			instance = obj.AddComponent (typeof(GameManager)) as GameManager;
		}
		return instance;
	}
    /// <summary>
    /// Timer callback: loads the offline panel only when this is the network timer, the device
    /// reports no reachability, and no such panel is already shown.
    /// </summary>
    private void showNoNetPanel(int id,object obj)
    {
        if (id != NetTimeId) {
            return;
        }
        if (!IsConentNet())
        {
            if (NoNetPanelOBJ == null) {
                NoNetPanelOBJ = PanelManager.GetInstance().LoadOther("Prefabs/public/NoNetPanel", GameObject.Find("Canvas_ui/Root").transform);
            }
            
        }
    }
    /// <summary>
    /// When a message box already exists, the call does nothing, so the new title and text are not
    /// shown.
    /// </summary>
    public void showMessage(string tatil,string message) {
        if (messageShowObj == null) {
            messageShowObj = PanelManager.GetInstance().LoadOther("Prefabs/public/messageBox", GameObject.Find("Canvas_ui/Root").transform);
            messageShowObj.GetComponent<messageShow>().showMessage(tatil, message);
        }
    }

    /// <summary>
    /// Relies only on Application.internetReachability, which reports the device's network state
    /// rather than a confirmed connection.
    /// </summary>
    private bool IsConentNet() {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return false;
        }
        else
        {
            return true;
        }
    }
    // Use this for initialization
    void Start () {
		DontDestroyOnLoad (gameObject);

        StartCoroutine (initAD ());
        NetTimeId = timerManager.GetInstance().addTimer(2, 1, showNoNetPanel);
        
    }
    /// <summary>
    /// Initializes ads if the platform supports them, then polls every half second until ads are
    /// both initialized and ready.
    /// </summary>
    IEnumerator initAD() {
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
        }
        while (!Advertisement.isInitialized || !Advertisement.IsReady())
        {
            yield return new WaitForSeconds(0.5f);
        }
	}
    // Update is called once per frame
    void Update () {
		
	}

    /// <summary>
    /// True only when both the "lookVedio" and "hasPJ" flags are 1; reqHelp uses it for level 1.
    /// </summary>
    public static bool CanShowFirstTip() {
        int vedio = PlayerPrefs.GetInt("lookVedio", 0);
        int isPj= PlayerPrefs.GetInt("hasPJ", 0);
        if (vedio == 1&& isPj == 1) {
            return true;
        }
        return false;
    }
	public int GetCurLevel(){
		return PlayerPrefs.GetInt ("curLevel", 1);
	}

	public void SetCurLevel(int level){
		PlayerPrefs.SetInt ("curLevel", level);
	}
	public int GetIsPassOver(){
		return PlayerPrefs.GetInt ("IsPassOver", 0);
	}
	public void SetIsPassOver(){
		PlayerPrefs.SetInt ("IsPassOver", 1);
	}

    public static int GetLevel1Step()
    {
        return PlayerPrefs.GetInt("Level1Step", 1);
    }

    public static void SetLevel1Step(int step)
    {
        PlayerPrefs.SetInt("Level1Step", step);
    }

	//解锁关卡内购
	public void BuylevelUnlock(){
	}

    /// <summary>
    /// Loads first, then hides the banner only if an ad_script instance already exists, so no ad
    /// object is created here.
    /// </summary>
    public static void passLevel(int level)
    {
		GetInstance ().loadLevel (level);
        if (ad_script.instance == null) {
            return;
        }
		ad_script.GetInstance ().hiedBanner ();
	}
	public void loadLevel(int level)
	{
		// Any level beyond Max_level, e.g. 9 with Max_level 8, also records that the whole game is
		// finished.
		if (level>Max_level) {
			SetIsPassOver ();
		}
		cur_level = level;
		SetCurLevel(cur_level);
		// The loading scene is expected to follow up with loadOver.
		Application.LoadLevelAsync("loading");
	}


	/// <summary>
	/// Cancels any earlier interstitial timer before adding a new one, so repeated loads keep a
	/// single ad timer alive.
	/// </summary>
	public void loadOver()
	{
        ad_script.GetInstance ().showHiedBanner ();

        ad_script.GetInstance ().RequestInter ();
        if (TimerID !=0) {
            timerManager.GetInstance().cancelTimer(TimerID);
        }
        TimerID =timerManager.GetInstance().addTimer(240, 240, new Timer.TimerCallback(showNextAD));
    }
    private void showNextAD(int id, object obj)
    {
        if (id!=TimerID) {
            return;
        }
        // Interstitials are shown only while a game scene is active; otherwise the tick is
        // skipped.
        if (gameSceneManager.instance == null)
        {
            return;
        }
        ad_script.GetInstance().showInter();
        StartCoroutine(requestNextAD());
    }
    IEnumerator requestNextAD() {
        yield return new WaitForSeconds(10);
        ad_script.GetInstance().RequestInter();
    }
	//关闭成功页面
	public void clear(){
        if (ad_script.instance != null)
        {
            ad_script.GetInstance().hiedBanner();
        }
		// Progress only advances by one: with stored 2 and cur_level 3 it becomes 3, while
		// replaying level 2 or skipping ahead leaves it unchanged.
		int curPassLevel =PlayerPrefs.GetInt ("curPassLevel",0);
		if (curPassLevel+1 == cur_level) {
			PlayerPrefs.SetInt ("curPassLevel",cur_level);
		}
	}
    public void heidAD()
    {
        ad_script.GetInstance().hiedBanner();
    }
	public void showHeidAD(){
        ad_script.GetInstance ().showHiedBanner ();
	}

    public Sprite loadUISprite(string path){
		return Resources.Load (path, typeof(Sprite)) as Sprite;
	}
	/// <summary>
	/// Sprites are looked up in a folder named after the level, e.g. cur_level 3 and "bg" gives
	/// Resources path "3/bg".
	/// </summary>
	public Sprite loadUISpriteByCruLevel(string name){
		return Resources.Load (cur_level + "/" + name, typeof(Sprite)) as Sprite;
	}

    public static bool GetPJState() {
        int PJ = PlayerPrefs.GetInt("hasPJ", 0);
        if (PJ == 1)
        {
            return true;
        }
        else {
            return false;
        }
    }

    public static void BuyAD()
    {
        GetInstance().showWaiting(30);
        PurchaseManager.GetInstance().Buyproduct("cube1_sample_ad");
    }

    public static void SetPJState()
    {
        PlayerPrefs.SetInt("hasPJ",1);
    }

    /// <summary>
    /// Returns 0 (locked) for levels never passed to UnlockLevel.
    /// </summary>
    public static int GetLevelState(int level) {
        return PlayerPrefs.GetInt("levelUnlock"+level,0);
    }

    public static void UnlockLevel(int level) {
        PlayerPrefs.SetInt("levelUnlock"+level, 1);
    }


    public bool GetAllTips(int  level) {
        int AllTips = PlayerPrefs.GetInt("allTips"+level,0);
        if (AllTips==1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    
    /// <summary>
    /// Sets the "ads" flag, then deleADS closes the waiting overlay again and tells ad_script to
    /// apply the ad removal.
    /// </summary>
    public void RestoreAds() {
        PanelManager.GetInstance().closeWaiting();
        PlayerPrefs.SetInt("ads",1);
        deleADS();
    }
    public void deleADS() {
        PanelManager.GetInstance().closeWaiting();
        ad_script.GetInstance().buyDeleAD();
    }
    /// <summary>
    /// Level 1 defaults to its first tip being unlocked; every other level defaults to locked until
    /// "Tips1_&lt;level&gt;" is set to 1.
    /// </summary>
    public bool GetFristTips(int  level) {
        int AllTips;
        if (level==1)
        {
            AllTips = PlayerPrefs.GetInt("Tips1_" + level, 1);
        }
        else
        {
            AllTips = PlayerPrefs.GetInt("Tips1_" + level, 0);
        }
        if (AllTips==1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    public bool GetAllTip_allGame() {
        int AllTips = PlayerPrefs.GetInt("allTip", 0);
        if (AllTips == 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Key combines page and level, e.g. page 2, level 4 reads "Tips2_4".
    /// </summary>
    public bool GetLevelTips(int level,int page)
    {
        int AllTips = PlayerPrefs.GetInt("Tips"+page+"_" + level, 0);
        if (AllTips == 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void reqHelp() {
        // On level 1, every path returns except when CanShowFirstTip holds and a help panel is
        // already open; only then does it fall through.
        if (cur_level ==1 ) {
            if (homePanel.isOpen == false && helpPanelOBJ == null) {
                helpPanelOBJ = PanelManager.GetInstance().LoadOther("help/helpPanel", GameObject.Find("Canvas_ui/Root").transform);
                return;
            }else if( CanShowFirstTip()) {
                if (helpPanelOBJ == null) {
                    helpPanelOBJ = PanelManager.GetInstance().LoadOther("help/helpPanel", GameObject.Find("Canvas_ui/Root").transform);
                    return;
                }
            }else {
                helpPanelOBJ = PanelManager.GetInstance().LoadOther("Prefabs/public/LookVedioPanel", GameObject.Find("Canvas_ui/Root").transform);
                return;
            }
        }
        // Level 1 steps 2 and 3 use their own tip keys (9 and 10) so each step is unlocked
        // separately.
        int level = cur_level;
        if (cur_level==1&&GetLevel1Step()==2)
        {
            level = 9;
        }
        else if (cur_level==1&& GetLevel1Step()==3)
        {
            level = 10;
        }
        if (GetAllTips(level) || GetFristTips(level)||GetAllTip_allGame()) {
            if (helpPanelOBJ == null) {
                helpPanelOBJ = PanelManager.GetInstance().LoadOther("help/helpPanel", GameObject.Find("Canvas_ui/Root").transform);
            }
            return ;
        }
        // A tip costs 5 gold: with 7 gold, 2 is stored, "Tips1_<level>" is set, and the repeat
        // call to reqHelp now finds GetFristTips true and opens help.
        if (getGoldCount()>= 5)
        {
            int resultGold = getGoldCount() - 5;
            PlayerPrefs.SetInt("goldCount", resultGold);
            addGold(resultGold);
            PlayerPrefs.SetInt("Tips1_" + level, 1);
            reqHelp();
        }
        else {
            showStore();
            return;
        }
    }

    /// <summary>
    /// Like reqHelp but keyed on cur_level directly and, without enough gold, starts a tip purchase
    /// instead of opening the store.
    /// </summary>
    public void reqHelp11() {
        if (GetAllTips(cur_level)|| GetFristTips(cur_level))
        {
            if (helpPanelOBJ == null)
            {
                helpPanelOBJ = PanelManager.GetInstance().LoadOther("help/helpPanel", GameObject.Find("Canvas_ui/Root").transform);
            }
            return;
        }
        if (getGoldCount() >= 5)
        {
            int resultGold = getGoldCount() - 5;
            PlayerPrefs.SetInt("goldCount", resultGold);
            addGold(resultGold);
            PlayerPrefs.SetInt("Tips1_" + cur_level, 1);
            reqHelp();
        }
        else
        {
            buyHelp();
            return;
        }
    }
    public void showStore() {
        PanelManager.GetInstance().LoadOther("Prefabs/public/storePanel", GameObject.Find("Canvas_ui/Root").transform);
    }
    public void BuyProduct(string productName)
    {
        GetInstance().showWaiting(30);
        PurchaseManager.GetInstance().Buyproduct(productName);
    }

    /// <summary>
    /// The product id is payTipName_head followed by cur_level, e.g. cur_level 3 requests
    /// "cube1_sample_tips3".
    /// </summary>
    public void buyHelp() {
        int level = cur_level;
        if (cur_level == 1 && GetLevel1Step() == 2)
        {
            level = 8;
        }
        else if (cur_level == 1 && GetLevel1Step() == 3)
        {
            level = 9;
        }
        else if (cur_level==5)
        {
            level = 4;
        }
        else if (cur_level == 6)
        {
            level = 5;
        }
        else if (cur_level == 7)
        {
            level = 6;
        }
        else if (cur_level == 8)
        {
            level = 7;
        }
        GetInstance().showWaiting(30);
        PurchaseManager.GetInstance().Buyproduct( payTipName_head+ cur_level);
    }

    public void buyAllHelp() {
        GetInstance().showWaiting(30);
        PurchaseManager.GetInstance().Buyproduct("cube1_sample_alltips");
    }
    public void Failed() {
        GetInstance().closeWaiting();
        closeWaiting_();
    }
    /// <summary>
    /// Closes the waiting overlay and reruns reqHelp, which opens help once a tip flag for the
    /// level has been set.
    /// </summary>
    public void Buyhelp() {
        GetInstance().closeWaiting();
        reqHelp();
    }

    /// <summary>
    /// New players start with 3 gold when no count is stored.
    /// </summary>
    public int getGoldCount() {
        return PlayerPrefs.GetInt("goldCount",3);
    }
    /// <summary>
    /// Adds addCount, which may be negative, to the stored total, then refreshes the in-game label
    /// and, if open, the home panel.
    /// </summary>
    public void setGoldCount(int addCount)
    {
        int goldCount = PlayerPrefs.GetInt("goldCount", 3);
        goldCount = addCount + goldCount;
        PlayerPrefs.SetInt("goldCount", goldCount);
        addGold(getGoldCount());
        if (homePanel.instance != null)
        {
            homePanel.instance.upDataGold();
        }

    }
    //更新游戏中的金额
    public void addGold(int gold) {
        if (cur_level != 0) {
            if (gameSceneManager.instance !=null) {
                GameObject.Find("Canvas_ui/Root/uiPanel/mask/root/Button_Gold/Text").GetComponent<Text>().text = "X"+GetInstance().getGoldCount();
            }
        }
        // Also closes the waiting overlay, so gold updates after a purchase end the spinner.
        PanelManager.GetInstance().closeWaiting();
    }

	public void closeWaiting(){
		PanelManager.GetInstance().closeWaiting();
        closeWaiting_();
	}

	/// <summary>
	/// Skipped in the macOS editor. Any existing overlay is destroyed first, so only one exists; it
	/// goes under Canvas_scene outside a game scene and under Canvas_ui/Root inside one.
	/// </summary>
	public void showWaiting(int second){
		if (Application.platform == RuntimePlatform.OSXEditor) {
			return;
		}
		closeWaiting_();
		GameObject waitingT =Resources.Load("Prefabs/public/waiting") as GameObject;
		waitingT = Instantiate(waitingT);
        if (gameSceneManager.instance == null)
        {
            waitingT.transform.SetParent(GameObject.Find("Canvas_scene").transform, false);
        }
        else {
            waitingT.transform.SetParent(GameObject.Find("Canvas_ui/Root").transform, false);
        }
        waitingT.gameObject.SetActive( true);
		waitingPanel = waitingT;
		// A value of 0 leaves the overlay up until closeWaiting or Failed removes it.
		if (second!=0) {
			StartCoroutine (closeCoro (second));
		}
	}
	public void closeWaiting_(){
		if (waitingPanel!=null) {
			Destroy(waitingPanel);
			waitingPanel = null;
		}
	
	}

    /// <summary>
    /// Each avatar type keeps its own step counter, starting at 1.
    /// </summary>
    public static int GetStep(int avatarType)
    {
        return PlayerPrefs.GetInt("step"+ avatarType, 1);
    }

    /// <param name="avatarType">角色类型</param>
    public static void SetStep(int count,int avatarType)
    {
        PlayerPrefs.SetInt("step"+ avatarType, count);
    }

    /// <summary>
    /// Reuses the existing tip panel, so repeated calls just change the shown tip.
    /// </summary>
    public void showTip(int id) {
        if (tipPanelOBJ ==null) {
            tipPanelOBJ = PanelManager.GetInstance().LoadOther("Prefabs/public/tipPanel", GameObject.Find("Canvas_ui/Root").transform);
        }
        tipPanelOBJ.GetComponent<showTipPanel>().showTalk(id);
    }

    public static void SetPassLevel(int level) {
        PlayerPrefs.SetInt("isPassLevel"+level,1);
    }
    public static bool GetPassLevel(int level) {
        int PassOver = PlayerPrefs.GetInt("isPassLevel" + level, 0);
        if (PassOver == 1)
        {
            return true;
        }
        else {
            return false;
        }
    }
    /// <summary>
    /// On the Windows player no panel is shown and the callback runs at once; otherwise any open
    /// talk panel is closed first so only one exists.
    /// </summary>
    public void showTalk(int id,readMessagePanel.talkOverCallback CB=null) {
        if (Application.platform == RuntimePlatform.WindowsPlayer) {
            if (CB!=null) {
                CB();
            }
            return;
        }
        if (talkPanelOBJ != null){
            talkPanelOBJ.GetComponent<readMessagePanel>().close();
            talkPanelOBJ = null;
        }
        talkPanelOBJ = PanelManager.GetInstance().LoadOther("Prefabs/public/talkPanel", GameObject.Find("Canvas_scene/PanelRoot").transform);
        talkPanelOBJ.GetComponent<readMessagePanel>().showTalk(id,CB);
    }

    IEnumerator closeCoro(int second){
		// Only the overlay this timer was started for is closed, not a later one.
		GameObject panel = waitingPanel;
		yield return new WaitForSeconds (second);
		if (waitingPanel == panel) {
			closeWaiting_ ();
		}
	}

	/// <summary>
	/// Opens an external store page via Application.OpenURL; nothing is recorded here.
	/// </summary>
	public void goToPJ(){
		Application.OpenURL ("market://details?id=com.Company.sly1");
	}
	public void moGame(){
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=sample-studio");
	}
}
