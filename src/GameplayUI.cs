/*
 * Runs the in-race HUD and its popups. Start looks up scene objects, reads the selected truck's
 * resistance and weapon codes from the game dictionary, shows only the matching weapon buttons,
 * and loads ammo counts from PlayerPrefs. Touch-down events fire weapons through SendMessage.
 * Touch-up events drive pause, the ammo shop, purchase confirmation and game-over navigation, each
 * gated by carscript's static isGameOver and blnPause flags. Ammo counts live in rightsideAmmos
 * and leftsideAmmos and are mirrored to text and PlayerPrefs. CheckReload slides reload buttons in
 * when stock runs low, and LifebarMinus starts the game-over sequence once carscript.cntPlayerLife
 * reaches zero.
 */
using UnityEngine;
using System.Collections;

public class GameplayUI : MonoBehaviour {
    
    /// <summary>
    /// Start attaches both touch handlers to each collider in this array, so a button whose
    /// collider is not listed never reaches processButtonsDown or processButtonsUp.
    /// </summary>
    public ObserverCollider[] allColliders;
    
    /// <summary>
    /// Set to 2 in Start when the truck's weapon2 entry is anything other than the string "null".
    /// </summary>
    private int NoOfWeapons=1;
    /// <summary>
    /// Two-letter weapon codes taken from characters at indices 2 and 3 of the dictionary value.
    /// strWeapon2 can instead hold the literal string "null". Every ammo, reload and persistence
    /// branch below compares against these codes.
    /// </summary>
    private string strWeapon1;
    private string strWeapon2;
    /// <summary>
    /// Point at whichever button transform Start activated for each weapon slot.
    /// </summary>
    private Transform trWeapon1;
    private Transform trWeapon2;
    private Transform trPlayerTruck;
    
    public Material	matGlowOn;
    public Material	matGlowOff;
    
    /// <summary>
    /// Start puts one of these on child 0 of the bullet button so the button's look matches the MG,
    /// TG or SG code.
    /// </summary>
    public Material matTGBullet;
    public Material matSGBullet;
    public Material matMGBullet;

    /// <summary>
    /// Start deactivates all of these and then reactivates only the ones that match the truck's
    /// weapon codes. In processButtonsUp, btnAddLeftAmmo uses their active state to pick which shop
    /// popup to open.
    /// </summary>
    public Transform trBulletLeft;
    public Transform trBulletRight;
    public Transform trGrnadeLeft;
    public Transform trRocketLeft;
    public Transform trMissileLeft;
    
    public Transform trPause;
    public Transform trCamerabtn;
    
    private Transform trLifeBar;
    private string cntLife;
    private int lifebarVal;
    /// <summary>
    /// Width of the life bar per life point, computed in Start as the bar's initial localScale.x
    /// divided by the truck's resistance. For example, scale 10 with resistance 20 gives 0.5 per
    /// point.
    /// </summary>
    private float lifebarDivider = 0f;
    
    private TextMesh tmCash;
    private TextMesh tmDistance;
    private TextMesh tmLeftAmmos1;
    private TextMesh tmLeftAmmos2;
    
    private Transform trCamMain;
    private Camera camGUI;
    
    private GameObject goGameOverObjects;
    private GameObject goGUI;

    /// <summary>
    /// Shake state read by Update. While blnShake is true, the shake lasts until deltaTime
    /// accumulated in fShakeStartTimer reaches fShakeEndTimer, which is 1 second as initialised.
    /// </summary>
    private float fShakeStartTimer = 0;
    private float fShakeEndTimer = 1;
    private bool blnShake =false;

    private GameObject goGameOver;
    private TextMesh tmGameOverDistance,tmGameOverCash;

    /// <summary>
    /// Records which side fired last, so UpdateBulletCounter refreshes the correct weapon's count.
    /// </summary>
    private bool btnLeftClicked = false;
    /// <summary>
    /// The two-decimal distance from the HUD parsed back into a float. LifebarMinus reports it as a
    /// score after multiplying by 100 and rounding.
    /// </summary>
    private float dispMiles =0f; 

    public GameObject goPopupbullets, goPopupgrenades, goPopuprockets, goPopupmissiles;
    public GameObject goPopupPause, goPopupInApp, goSocialPopup;
    private GameObject goPopupbg;

    private TextMesh tmInAppTitle, tmInAppMsg, tmSocialMessage, tmSocialTitle;
    private GameObject goReloadRight, goReloadLeft;
    /// <summary>
    /// Primary (right) and secondary (left) ammo stock. They are shown in tmLeftAmmos1 and
    /// tmLeftAmmos2 and compared against the reload thresholds below.
    /// </summary>
    public int rightsideAmmos =0, leftsideAmmos =0;
    private AudioSource asbuttonclick;
    /// <summary>
    /// CheckReload shows a reload button when its count is strictly below these thresholds.
    /// BulletCounterRight and BulletCounterLeft hide it only when the count is strictly above. At
    /// exactly 20 primary or 5 secondary rounds, neither happens and the button stays where it is.
    /// </summary>
    private int showReloadPrimaryAfter =20;
    private int showReloadSecondaryAfter =5;
    /// <summary>
    /// Local x of the on-screen right reload button; the left button uses the negated value. Both
    /// are slid to ±50 to take them off screen.
    /// </summary>
    private float reloadPosition=18f;

    private GameObject objCreateTrack;
    private GameObject goLoading;
    /// <summary>
    /// Set by MainMenu and Restart just before a scene load. From then on, processButtonsDown and
    /// processButtonsUp return at once, so no input acts during loading.
    /// </summary>
    private bool isShowLoading = false;

    public Material matBtnWhite, matBtnBlack;

    private GameObject achievementBox;
    private float gameOverCamZPos=0;
    
    /// <summary>
    /// Loads the saved count for "bullets" into rightsideAmmos, or for grenades, rockets or
    /// missiles into leftsideAmmos. Any other name does nothing. The keys are not per truck, so
    /// every truck shares one stock per ammo kind.
    /// </summary>
    void SetAmmo( string ammoName ){
        if(ammoName=="bullets"){
            if(PlayerPrefs.HasKey(ammoName)){
                rightsideAmmos =PlayerPrefs.GetInt(ammoName);   
            }else{
                // On the first run with no saved key, the stock is seeded from the truck's ammos1
                // entry and saved at once, so later runs read the saved value instead. int.Parse
                // throws if the entry is not numeric.
                rightsideAmmos = int.Parse(CommonFunctions.getGameDictionaryData("playertruck_"+(int)TruckSelection.selectedTruck+"ammos1"));
                PlayerPrefs.SetInt(ammoName,rightsideAmmos);
            }
        }else if(ammoName=="grenades" || ammoName=="rockets" || ammoName=="missiles"){
            if(PlayerPrefs.HasKey(ammoName)){
                leftsideAmmos =PlayerPrefs.GetInt(ammoName);   
            }else{
                // Same first-run seeding as above, for the secondary weapon from its ammos2 entry.
                leftsideAmmos = int.Parse(CommonFunctions.getGameDictionaryData("playertruck_"+(int)TruckSelection.selectedTruck+"ammos2"));
                PlayerPrefs.SetInt(ammoName,leftsideAmmos);
            } 
        }
    }
  
    //-----------------------------------------------------------------    Start
    //-----------------------------------------------------------------
    void Start () {
        // Lookups here rely on the exact scene hierarchy names; a missing object makes the
        // following .transform or GetComponent call throw.
        goLoading = GameObject.Find("loading");
        
        achievementBox = GameObject.Find("achievement_box");
    
        objCreateTrack = GameObject.Find("scriptObject");

        trCamMain = GameObject.Find("Main Camera").transform;
        camGUI = GameObject.Find("GUI/camGUI").GetComponent<Camera>();

        trPlayerTruck = GameObject.Find("playertruck").transform;
        
        // goPopupPause is public, but it is overwritten by this scene lookup, so the inspector
        // value is never used.
        goPopupPause =GameObject.Find("Popup/popup_pause");
        
        goPopupbg = GameObject.Find("Popup/_transperantBg");
        
        goReloadLeft = GameObject.Find("GUI/btnAddLeftAmmo");
        goReloadRight = GameObject.Find("GUI/btnAddRightAmmo");
        
        // goPopupInApp and goSocialPopup are not looked up, so they must be assigned in the
        // inspector before Start runs, because their children are read here.
        tmInAppMsg = goPopupInApp.transform.FindChild("msg").GetComponent<TextMesh>();
        tmInAppTitle = goPopupInApp.transform.FindChild("title").GetComponent<TextMesh>();

        tmSocialMessage = goSocialPopup.transform.FindChild("msg").GetComponent<TextMesh>();
        tmSocialTitle = goSocialPopup.transform.FindChild("title").GetComponent<TextMesh>();
        
        goGUI = GameObject.Find("GUI");
        goGameOverObjects = GameObject.Find("GUI/GameOver");
        
        tmGameOverDistance = GameObject.Find("GUI/GameOver/distance/textDistance").GetComponent<TextMesh>();
        tmGameOverCash = GameObject.Find("GUI/GameOver/cash/textCash").GetComponent<TextMesh>();
        
        // The game-over panel stays hidden until WaitForGameOver reactivates it.
        goGameOverObjects.SetActiveRecursively(false);

        //	Add Events
        foreach (ObserverCollider oc in allColliders)
        {
            // Both handlers are subscribed once per collider; Start runs once, so each touch
            // reaches each handler a single time.
            oc.TouchDown += new ObserverColliderTouchEventHandler(this.processButtonsDown) ;
            oc.TouchUp   += new ObserverColliderTouchEventHandler(this.processButtonsUp) ;
        }
       
        //  LIFEBAR
        trLifeBar = GameObject.Find("GUI/top_center_lifebar/bar_green").transform;
        // The resistance entry becomes both the bar's scale unit and carscript's starting life, so
        // both begin equal. Convert.ToInt32 throws on non-numeric text. A resistance of 0 makes
        // the float division yield infinity or NaN rather than throwing.
        cntLife = CommonFunctions.getGameDictionaryData("playertruck_"+(int)TruckSelection.selectedTruck+"resistance");
        lifebarVal = System.Convert.ToInt32(cntLife);
        lifebarDivider = trLifeBar.localScale.x/lifebarVal;
        carscript.cntPlayerLife=lifebarVal;
        
        
        //  AMMOS
        tmLeftAmmos1 = GameObject.Find("GUI/textAmmos_right").GetComponent<TextMesh>();
        // tmLeftAmmos1 is bound to the right-hand text and shows the primary count; tmLeftAmmos2
        // is bound to the left-hand text and shows the secondary count.
        tmLeftAmmos2 = GameObject.Find("GUI/textAmmos_left").GetComponent<TextMesh>();
        
        //  DISTANCE AND CASH
        tmDistance = GameObject.Find("GUI/top_right_dist/textDistance_val").GetComponent<TextMesh>();
        tmCash = GameObject.Find("GUI/top_left_cash/textCash_val").GetComponent<TextMesh>();
        
        
        //	BULLETS --------------------------------------------------------------------------
        //----------------------------------------------------------------------------------
        strWeapon1 = CommonFunctions.getGameDictionaryData("playertruck_"+(int)TruckSelection.selectedTruck+"weapon1").Substring(2,2);

        // "null" here is a literal string from the dictionary. It is stored unchanged, unlike
        // other values, so later comparisons with "null" still match.
        if(CommonFunctions.getGameDictionaryData("playertruck_"+(int)TruckSelection.selectedTruck+"weapon2")=="null"){
            strWeapon2 = CommonFunctions.getGameDictionaryData("playertruck_"+(int)TruckSelection.selectedTruck+"weapon2");
        }else{
            strWeapon2 = CommonFunctions.getGameDictionaryData("playertruck_"+(int)TruckSelection.selectedTruck+"weapon2").Substring(2,2);
        }
        // All weapon buttons are hidden first; the code checks below turn back on only the ones
        // this truck uses.
        trPause.gameObject.SetActiveRecursively(true);     
        
        trBulletRight.gameObject.SetActiveRecursively(false);
        
        trGrnadeLeft.gameObject.SetActiveRecursively(false);
        trRocketLeft.gameObject.SetActiveRecursively(false);
        trMissileLeft.gameObject.SetActiveRecursively(false);
        trBulletLeft.gameObject.SetActiveRecursively(false);
        
        // The primary weapon always uses the right bullet button, tinted by code. If strWeapon1
        // matches none of MG, TG or SG, the button stays hidden and rightsideAmmos keeps its field
        // value.
        if(strWeapon1=="MG"){
            trBulletRight.gameObject.SetActiveRecursively(true);
            trBulletRight.GetChild(0).GetComponent<Renderer>().material = matMGBullet;
            trWeapon1 = trBulletRight;
            SetAmmo("bullets"); 
        }
        if(strWeapon1=="TG"){
            trBulletRight.gameObject.SetActiveRecursively(true);
            trBulletRight.GetChild(0).GetComponent<Renderer>().material = matTGBullet;
            trWeapon1 = trBulletRight;
            SetAmmo("bullets");
        }
        if(strWeapon1=="SG"){
            trBulletRight.gameObject.SetActiveRecursively(true);
            trBulletRight.GetChild(0).GetComponent<Renderer>().material = matSGBullet;
            trWeapon1 = trBulletRight;
            SetAmmo("bullets");
        }
        
        // With no second weapon, the left ammo text is hidden, and btnPause later skips sliding in
        // the left reload button.
        if(strWeapon2=="null"){
            tmLeftAmmos2.gameObject.active=false;
        }else{
            // For MG, SG or TG as the second weapon, SetAmmo is not called, so leftsideAmmos keeps
            // its current value and nothing is loaded from PlayerPrefs for it.
            NoOfWeapons=2;
            if(strWeapon2=="MG"){
                trBulletLeft.gameObject.SetActiveRecursively(true);
                trBulletLeft.GetChild(0).GetComponent<Renderer>().material = matMGBullet;
                trWeapon2 = trBulletLeft;
            }
            
            if(strWeapon2=="SG"){
                trBulletLeft.gameObject.SetActiveRecursively(true);
                trBulletLeft.GetChild(0).GetComponent<Renderer>().material = matSGBullet;
                trWeapon2 = trBulletLeft;
            }
            
            if(strWeapon2=="TG"){
                trBulletLeft.gameObject.SetActiveRecursively(true);
                trBulletLeft.GetChild(0).GetComponent<Renderer>().material = matTGBullet;
                trWeapon2 = trBulletLeft;
            }
            if(strWeapon2=="GL") {
                trGrnadeLeft.gameObject.SetActiveRecursively(true);     
                trWeapon2 = trGrnadeLeft;   
                SetAmmo("grenades"); 
            }
            if(strWeapon2=="RL") {
                trRocketLeft.gameObject.SetActiveRecursively(true);
                trWeapon2 = trRocketLeft;
                SetAmmo("rockets"); 
            }
            if(strWeapon2=="ML") {
                trMissileLeft.gameObject.SetActiveRecursively(true);
                trWeapon2 = trMissileLeft;
                SetAmmo("missiles"); 
            }
        }

        // Ammo texts show the counts loaded above, or the field values if no SetAmmo branch ran.
        tmLeftAmmos1.text = rightsideAmmos.ToString();
        tmLeftAmmos2.text = leftsideAmmos.ToString();


        asbuttonclick = GameObject.Find("sounds/snd_btnclick").GetComponent<AudioSource>();

        // Runs immediately so that stock left low by a previous run shows the reload buttons as
        // soon as the race starts.
        CheckReload();

        // The aspect ratio is rounded to two decimals before comparing. A 4:3 screen gives 1.33
        // and a 3:2 screen gives 1.5, so both take the first branch; 16:10 gives 1.6. Both
        // branches apply the same positions. Wider screens, such as 16:9 at 1.78, keep the scene
        // positions.
        if(Mathf.Round(camGUI.aspect*100f)/100f<=1.5f){
            trPause.localPosition = new Vector3(-24f, 13f, 0);
            tmCash.transform.parent.localPosition = new Vector3(-28f, 17.7f, 0);
            tmDistance.transform.parent.localPosition = new Vector3(28f, 17.7f, 0);    
        }else if(Mathf.Round(camGUI.aspect*100f)/100f<=1.6f){
            trPause.localPosition = new Vector3(-24f, 13f, 0);
            tmCash.transform.parent.localPosition = new Vector3(-28f, 17.7f, 0);
            tmDistance.transform.parent.localPosition = new Vector3(28f, 17.7f, 0);
        }
    }
    
    
    //-----------------------------------------------------------------    Update
    //-----------------------------------------------------------------
    void Update () {
        // The distance is shown with two decimals; for example, runDistance 1000 gives 0.5399568
        // and displays "0.54". dispMiles parses that same text, so the reported score matches what
        // the player saw.
        tmDistance.text = (carscript.runDistance*0.0005399568f).ToString("f2");
        dispMiles = float.Parse((carscript.runDistance*0.0005399568f).ToString("f2"));
        tmCash.text = carscript.collectedPoints.ToString();
     
        // The reset check runs before the jitter, so the timer can only advance while blnShake is
        // true.
        if(fShakeStartTimer>=fShakeEndTimer){
            blnShake=false;
            fShakeStartTimer=0;
        }
        // Only y is randomised, between 3.8 and 4.8, on each frame; x and z keep the camera's
        // current values.
        if(blnShake){
            Vector3 temPos = trCamMain.position ;
            temPos.y = Random.Range(3.8f, 4.8f);
            trCamMain.position = temPos ;
            
            fShakeStartTimer+=Time.deltaTime;
        }
    }
    
    
    //-----------------------------------------------------------------    LifebarPlus
    //-----------------------------------------------------------------
    void LifebarPlus(int plus){
        // The bar grows by exactly one divider and cntPlayerLife rises by exactly one, whatever
        // plus is; plus is only logged.
        Debug.Log(plus+" / "+carscript.cntPlayerLife);
        Vector3 temp = trLifeBar.localScale;
        temp.x += lifebarDivider;
        trLifeBar.localScale = temp ;
        
        // Shifting the position by half the width change keeps one edge of a centre-pivoted bar in
        // place while it grows.
        Vector3 temp2 = trLifeBar.position;
        temp2.x += lifebarDivider/2;
        trLifeBar.position = temp2 ;

        carscript.cntPlayerLife++;
        Debug.Log(plus+" / "+carscript.cntPlayerLife);
    }
    
    
    //-----------------------------------------------------------------    LifebarMinus
    //-----------------------------------------------------------------
    void LifebarMinus(int damage){
        Vector3 temp = trLifeBar.localScale;
        // Each call shrinks the bar by one unit per point of damage. This method only
        // reads cntPlayerLife to detect game over; it does not change it.
        temp.x -= lifebarDivider*damage;
        trLifeBar.localScale = temp ;
        
        Vector3 temp2 = trLifeBar.position;
        // For example, divider 0.5 and damage 3 shrink the scale by 1.5 and move the bar left by
        // 0.75, so one edge stays put.
        temp2.x -= lifebarDivider*damage/2;
        trLifeBar.position = temp2 ;       
        
        // Because this method only reads cntPlayerLife, the caller must lower it before calling,
        // or the hit that ends the game goes undetected until the next call.
        if(carscript.cntPlayerLife<=0){
            // Deactivating the whole GUI tree and then reactivating only its root and camera hides
            // every HUD child while keeping the root live for the game-over panel activated later.
            goGUI.SetActiveRecursively(false);
            
            goGUI.active=true;
            camGUI.gameObject.active=true;

            tmGameOverDistance.text = tmDistance.text;
            tmGameOverCash.text = tmCash.text;
            // The camera offset depends on the follow mode; any Smoothfollow.cam value other than
            // 0, 1 or 2 leaves the position unchanged before the 180° turn.
            if(Smoothfollow.cam==0){
                trCamMain.localPosition = new Vector3(trCamMain.localPosition.x, 5f, trCamMain.localPosition.z+10f);        
            }else if(Smoothfollow.cam==1){
                trCamMain.localPosition = new Vector3(0, 6f, trCamMain.localPosition.z+17f);        
            }else if(Smoothfollow.cam==2){
                trCamMain.localPosition = new Vector3(0, 5f, trCamMain.localPosition.z+13f);        
            }

            trCamMain.localRotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
            gameOverCamZPos = trCamMain.localPosition.z - 10;
            iTween.MoveTo(trCamMain.gameObject, iTween.Hash("y", 4.3, "time", 0.1f, "easetype", iTween.EaseType.linear));

            // From here on, processButtonsUp handles only the game-over buttons and the social OK
            // button, and processButtonsDown ignores everything.
            carscript.isGameOver = true;

            // The dim background appears at once, and the result panel appears two seconds later.
            StartCoroutine(WaitForGameOver());

            // The score is dispMiles × 100 rounded; for example, 0.54 becomes 54. It is reported
            // only on Android.
            if(Application.platform==RuntimePlatform.Android){
                Social.ReportScore((long) Mathf.Round(dispMiles*100), CommonFunctions.highScoreId, (bool success) => {
                    Debug.Log(success ? "Reported score successfully" : "Failed to report score");
                });
            }

            CommonFunctions.showTurnAds();
        }
    }
    
    
    private void ReportScore (float score, string leaderboardID) {
    }
    
    /// <summary>
    /// WaitForSeconds counts scaled time, so the panel appears after two seconds at the current
    /// Time.timeScale.
    /// </summary>
    private IEnumerator WaitForGameOver() {
        goPopupbg.GetComponent<Renderer>().enabled = true;

        yield return new WaitForSeconds(2f);
        
        goGameOverObjects.SetActiveRecursively(true); 
    }
    
    //-----------------------------------------------------------------    Start_Machinegun_Left
    //-----------------------------------------------------------------
    void Start_Machinegun_Left(){
        // No firing happens while any of the three carscript running states is active. The weapon
        // object is found by name on every press, and Unity's SendMessage logs an error if nothing
        // on it handles Fire_Secondary.
        if(carscript.jumbostatus == carscript.JumboStatus.running || carscript.stromstatus == carscript.StromStatus.running || carscript.hollowstatus==carscript.HollowStatus.running){
               return;
        }
        GameObject.Find("Weapon_Secondary").SendMessage("Fire_Secondary");
    }

    //-----------------------------------------------------------------    Start_Machinegun_Right
    //-----------------------------------------------------------------
    void Start_Machinegun_Right(){
        // Mirror of Start_Machinegun_Left for the primary weapon and Fire_Primary.
        if(carscript.jumbostatus == carscript.JumboStatus.running || carscript.stromstatus == carscript.StromStatus.running || carscript.hollowstatus==carscript.HollowStatus.running){
               return;
        }
        GameObject.Find("Weapon_Primary").SendMessage("Fire_Primary");
    }
    
    /// <summary>
    /// Reads MachineGun.bulletsLeft from the side that fired last and shows it. It parses the text
    /// back into the count, rechecks reload, and saves the count under the key for that weapon
    /// kind. Bullet-type second weapons are not saved here.
    /// </summary>
    void UpdateBulletCounter(){
        if(btnLeftClicked){
            tmLeftAmmos2.text = trPlayerTruck.FindChild("Weapon_Secondary").GetComponent<MachineGun>().bulletsLeft.ToString();
            leftsideAmmos = int.Parse(tmLeftAmmos2.text);
            CheckReload();
            if(strWeapon2=="GL") {
                PlayerPrefs.SetInt("grenades", leftsideAmmos);
            }else if(strWeapon2=="RL") {
                PlayerPrefs.SetInt("rockets", leftsideAmmos);
            }else if(strWeapon2=="ML") {
                PlayerPrefs.SetInt("missiles", leftsideAmmos);
            }
        }else{
            tmLeftAmmos1.text = trPlayerTruck.FindChild("Weapon_Primary").GetComponent<MachineGun>().bulletsLeft.ToString();
            rightsideAmmos = int.Parse(tmLeftAmmos1.text);
            CheckReload();
            if(strWeapon1=="MG" || strWeapon1=="TG" || strWeapon1=="SG"){
                PlayerPrefs.SetInt("bullets", rightsideAmmos);
            }
        }
    }

    /// <summary>
    /// Refreshes the primary count from the weapon after a purchase. The reload button slides out
    /// only if it sits exactly at reloadPosition, so a button caught mid-tween is left alone. This
    /// method does not call CheckReload.
    /// </summary>
    void BulletCounterRight(){
        tmLeftAmmos1.text = trPlayerTruck.FindChild("Weapon_Primary").GetComponent<MachineGun>().bulletsLeft.ToString();
        rightsideAmmos = int.Parse(tmLeftAmmos1.text);
        if(rightsideAmmos>showReloadPrimaryAfter){
            if(goReloadRight.transform.localPosition.x == reloadPosition){
                iTween.MoveTo(goReloadRight, iTween.Hash("x", 50f, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
            }            
        }
        if(strWeapon1=="MG" || strWeapon1=="TG" || strWeapon1=="SG"){
            PlayerPrefs.SetInt("bullets", rightsideAmmos);
        }
    }
    /// <summary>
    /// Left-side mirror of BulletCounterRight, using the secondary threshold and the grenade,
    /// rocket or missile key.
    /// </summary>
    void BulletCounterLeft(){
        tmLeftAmmos2.text = trPlayerTruck.FindChild("Weapon_Secondary").GetComponent<MachineGun>().bulletsLeft.ToString();
        leftsideAmmos = int.Parse(tmLeftAmmos2.text);
        if(leftsideAmmos>showReloadSecondaryAfter){
            if(goReloadLeft.transform.localPosition.x == -reloadPosition){
                iTween.MoveTo(goReloadLeft, iTween.Hash("x", -50f, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
            }
        }

        if(strWeapon2=="GL") {
            PlayerPrefs.SetInt("grenades", leftsideAmmos);
        }else if(strWeapon2=="RL") {
            PlayerPrefs.SetInt("rockets", leftsideAmmos);
        }else if(strWeapon2=="ML") {
            PlayerPrefs.SetInt("missiles", leftsideAmmos);
        }
    }




    /// <summary>
    /// The 0.2 s wait lets the click sound play. It counts scaled time, which is why the pause-menu
    /// callers set Time.timeScale to 1 first. Resetting carscript's static run state makes the next
    /// scene start from zero, and isShowLoading blocks input until the load.
    /// </summary>
    private IEnumerator MainMenu() {
        asbuttonclick.Play();
        
        yield return new WaitForSeconds(.2f);
        carscript.isGameOver=false;
        carscript.collectedPoints=0;
        carscript.runDistance = 0;
        isShowLoading=true;
        
        CommonFunctions.ShowLoading(goLoading, null);
        Application.LoadLevel("MainMenu");
    }    
    /// <summary>
    /// Same sequence as MainMenu, but it reloads the GamePlay scene instead.
    /// </summary>
    private IEnumerator Restart() {
        asbuttonclick.Play();
        
        yield return new WaitForSeconds(.2f);
        carscript.isGameOver=false;
        carscript.collectedPoints=0;
        carscript.runDistance = 0;
        isShowLoading=true;
        
        CommonFunctions.ShowLoading(goLoading, null);
        Application.LoadLevel("GamePlay");               
    }
    
    //-----------------------------------------------------------------    processButtonsDown   
    //-----------------------------------------------------------------
    public void processButtonsDown( ObserverTouch source)
    {
        // Presses are ignored after game over, while paused and during loading. All four left
        // buttons fire the secondary weapon. btnLeftClicked is set before firing so a later
        // UpdateBulletCounter reads the right side.
        string goName = source.TouchCollider.name;
        if(source.TouchCollider.transform.childCount>0 && source.TouchCollider.transform.GetChild(0).tag=="tagBtnColorChange"){
            
        }
        if (carscript.isGameOver || carscript.blnPause || isShowLoading) {
            return;
        }
        switch (goName)
        {
            case "btnGrenadeLeft":
            case "btnRocketLeft":
            case "btnBulletLeft":
            case "btnMissileLeft":
                btnLeftClicked = true;
                Start_Machinegun_Left();
                break;
            case "btnBulletRight":
                btnLeftClicked = false;
                Start_Machinegun_Right();
                break; 
            case "btnPause":
                              
                break;
        }
    }
    
    /// <summary>
    /// Called by iTween when the pause popup finishes sliding in. Time is frozen only then, because
    /// a time-scaled tween would otherwise stall partway.
    /// </summary>
    void donePause() {
        Time.timeScale=0;
    }
    
    /// <summary>
    /// Runs when a CheckReload slide-in completes and makes child 0 of the reload button fade in a
    /// loop. An existing iTween on that child is restarted rather than stacked with a new one.
    /// ignoretimescale keeps the blink going while time is frozen.
    /// </summary>
    void blinkon(){
        if(strWeapon1=="MG" || strWeapon1=="SG" || strWeapon1=="TG") {
            if(goReloadRight.transform.GetChild(0).GetComponent<iTween>()!=null){
                goReloadRight.transform.GetChild(0).GetComponent<iTween>().isRunning=true;
            }else{
                iTween.FadeTo(goReloadRight.transform.GetChild(0).gameObject, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop, "ignoretimescale", true));
            }
        }
        if(strWeapon2=="GL" || strWeapon2=="RL" || strWeapon2=="ML") {
            if(goReloadLeft.transform.GetChild(0).GetComponent<iTween>()!=null){
                goReloadLeft.transform.GetChild(0).GetComponent<iTween>().isRunning=true;
            }else{
                iTween.FadeTo(goReloadLeft.transform.GetChild(0).gameObject, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop, "ignoretimescale", true));
            }
        }
    }

    /// <summary>
    /// The switches run in a fixed order. Social OK and game-over buttons come before the
    /// isGameOver gate. Pause-menu and buy-ammo buttons come next. Shop item and close buttons
    /// still work while paused. Only the last switch is skipped while blnPause is set.
    /// </summary>
    public void processButtonsUp( ObserverTouch source) {
        if(isShowLoading){return;}
        string goName = source.TouchCollider.name;
        if(source.TouchCollider.transform.childCount>0 && source.TouchCollider.transform.GetChild(0).tag=="tagBtnColorChange"){
            
        }
        // goSocialPopup uses Unity's object-to-bool check, so this branch needs the popup to
        // exist. It returns early, so no other switch sees btnSocialOk.
        if(goSocialPopup && goName == "btnSocialOk"){
            goGameOverObjects.SetActiveRecursively(true); 

            asbuttonclick.Play();
            goPopupbg.GetComponent<Renderer>().enabled = false;
            iTween.MoveTo(goSocialPopup, iTween.Hash("x", -100f, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
            return;
        }
        // These work after game over because they come before the isGameOver check below.
        switch (goName) {
            case "btnMainMenuGameOver":
                StartCoroutine("MainMenu");     
                break;
            case "btnRestartGameOver":
                StartCoroutine("Restart");    
                break;
        }
        if (carscript.isGameOver) {
            return;
        }
        switch (goName)
        {            
            //---------- Pause popup buttons -------------------
            case "btnResume":
                // Resume undoes pause in order: it unfreezes time, clears blnPause and slides the
                // popup back to y 50. It slides the reload buttons out and stops their blink, then
                // CheckReload brings back only those whose stock is still low.
                Time.timeScale = 1;
                asbuttonclick.Play();
                carscript.blnPause=false;
                goPopupbg.GetComponent<Renderer>().enabled = false;
                iTween.MoveTo(goPopupPause, iTween.Hash("y", 50f, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
                
                // Audio is unpaused only when the GameSound setting is 1; otherwise the listener
                // state is left as it is.
                if (PlayerPrefs.GetInt("GameSound")==1) {
                    AudioListener.pause=false;
                }
                iTween.MoveTo(goReloadLeft, iTween.Hash("x", -50, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
                iTween.MoveTo(goReloadRight, iTween.Hash("x", 50, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
                if(goReloadLeft.transform.GetChild(0).GetComponent<iTween>()){
                    goReloadLeft.transform.GetChild(0).GetComponent<iTween>().isRunning=false;
                }
                if(goReloadRight.transform.GetChild(0).GetComponent<iTween>()){
                    goReloadRight.transform.GetChild(0).GetComponent<iTween>().isRunning=false;
                }

                CheckReload();
                
                break;
            case "btnMainMenu":
                Time.timeScale=1;
                if (PlayerPrefs.GetInt("GameSound")==1) {
                    AudioListener.pause=false;
                }
                StartCoroutine("MainMenu");     
                break;
            case "btnRestart":
                Time.timeScale=1;
                if (PlayerPrefs.GetInt("GameSound")==1) {
                    AudioListener.pause=false;
                }                
                StartCoroutine("Restart");    
                break;
                
                
            //---------------- Buy ammo popup --------------
            case "btnAddLeftAmmo":
                // Time is unfrozen so the popup slides can run, while blnPause keeps gameplay
                // halted. The pause popup counts as shown when its local y is 6 or less, the
                // position btnPause slides it to.
                Time.timeScale=1;
                carscript.blnPause = true;
                if (PlayerPrefs.GetInt("GameSound")==1) {
                    AudioListener.pause=true;
                }
                goPopupbg.GetComponent<Renderer>().enabled = true;
                
                if(goPopupPause.transform.localPosition.y<=6){
                    iTween.MoveTo(goPopupPause, iTween.Hash("y", 50f, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));            
                }
                // Only the shop popup for the active left weapon opens; with bullet-type or no
                // second weapon, none of these three conditions holds.
                if(trGrnadeLeft.gameObject.active){
                    iTween.MoveTo(goPopupgrenades, iTween.Hash("x", 0, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));    
                }
                if(trMissileLeft.gameObject.active){
                    iTween.MoveTo(goPopupmissiles, iTween.Hash("x", 0f, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));    
                }
                if(trRocketLeft.gameObject.active){
                    iTween.MoveTo(goPopuprockets, iTween.Hash("x", 0f, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));    
                }

                iTween.MoveTo(goReloadLeft, iTween.Hash("x", -50, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
                iTween.MoveTo(goReloadRight, iTween.Hash("x", 50, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
                if(goReloadLeft.transform.GetChild(0).GetComponent<iTween>()){
                    goReloadLeft.transform.GetChild(0).GetComponent<iTween>().isRunning=false;
                }
                if(goReloadRight.transform.GetChild(0).GetComponent<iTween>()){
                    goReloadRight.transform.GetChild(0).GetComponent<iTween>().isRunning=false;
                }
                
                break;
            // Same as btnAddLeftAmmo, but it always opens the bullets popup for the primary
            // weapon.
            case "btnAddRightAmmo":
                Time.timeScale=1;
                if(goPopupPause.transform.localPosition.y<=6){
                    iTween.MoveTo(goPopupPause, iTween.Hash("y", 50f, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));            
                }
                carscript.blnPause = true;
                if (PlayerPrefs.GetInt("GameSound")==1) {
                    AudioListener.pause=true;
                }
                goPopupbg.GetComponent<Renderer>().enabled = true;
                iTween.MoveTo(goPopupbullets, iTween.Hash("x", 0f, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));

                iTween.MoveTo(goReloadLeft, iTween.Hash("x", -50, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
                iTween.MoveTo(goReloadRight, iTween.Hash("x", 50, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
                if(goReloadLeft.transform.GetChild(0).GetComponent<iTween>()){
                    goReloadLeft.transform.GetChild(0).GetComponent<iTween>().isRunning=false;
                }
                if(goReloadRight.transform.GetChild(0).GetComponent<iTween>()){
                    goReloadRight.transform.GetChild(0).GetComponent<iTween>().isRunning=false;
                }
                break;
        }
        // Colliders tagged tagButtonClickable play the click here, after the pause and shop
        // handling above has run.
        if(source.TouchCollider.tag=="tagButtonClickable"){
            asbuttonclick.Play();
        }
        switch (goName){
            case "btnClose_rockets":
                closePopup(goPopuprockets);
                break;
            case "btnClose_missiles":
                closePopup(goPopupmissiles);
                break;
            case "btnClose_grenades":
                closePopup(goPopupgrenades);
                break;
            case "btnClose_bullets":
                closePopup(goPopupbullets);
                break;
                
            // OpenPopupAmmo's arguments are the amount, the ammo key, the popup and the cost. The
            // number in the button name is the cost; for example, btn100_bullets offers 40 bullets
            // for 100 cash.
            case "btn100_bullets":
                OpenPopupAmmo(40, "bullets", goPopupbullets, 100);
                break;
            case "btn200_bullets":
                OpenPopupAmmo(100, "bullets", goPopupbullets, 200);
                break;
            case "btn400_bullets":
                OpenPopupAmmo(220, "bullets", goPopupbullets, 400);
                break;
            case "btn500_bullets":
                OpenPopupAmmo(300, "bullets", goPopupbullets, 500);
                break;
           
            case "btn100_grenades":
                OpenPopupAmmo(15, "grenades", goPopupgrenades, 100);
                break;
            case "btn200_grenades":
                Debug.Log("200 grenades - Right");
                OpenPopupAmmo(40, "grenades", goPopupgrenades, 200);
                break;
            case "btn400_grenades":
                Debug.Log("400 grenades - Right");
                OpenPopupAmmo(100, "grenades", goPopupgrenades, 400);
                break;
            case "btn500_grenades":
                OpenPopupAmmo(130, "grenades", goPopupgrenades, 500);
                break;
                
            case "btn100_rockets":
                OpenPopupAmmo(10, "rockets", goPopuprockets, 100);
                break;
            case "btn200_rockets":
                OpenPopupAmmo(25, "rockets", goPopuprockets, 200);
                break;
            case "btn400_rockets":
                OpenPopupAmmo(60, "rockets", goPopuprockets, 400);
                break;
            case "btn500_rockets":
                OpenPopupAmmo(80, "rockets", goPopuprockets, 500);
                break;

            case "btn100_missiles":
                OpenPopupAmmo(5, "missiles", goPopupmissiles, 100);
                break;
            case "btn200_missiles":
                OpenPopupAmmo(15, "missiles", goPopupmissiles, 200);
                break;
            case "btn400_missiles":
                OpenPopupAmmo(40, "missiles", goPopupmissiles, 400);
                break;
            case "btn500_missiles":
                OpenPopupAmmo(60, "missiles", goPopupmissiles, 500);
                break;

          
            // The purchase is applied before closing, since closePopup ends with CheckReload and
            // can then see the new stock.
            case "btnOk":
                doneOk();
                closePopup(goPopupInApp);
                break;
            case "btnCancel":
                closePopup(goPopupInApp);
                break;
        }
        
        // The last switch runs only when not paused, so pressing pause again while paused does
        // nothing. Fire buttons are listed only so their release falls through quietly.
        if(carscript.blnPause) {
            return;
        }
        switch (goName)
        {   
            case "btnGrenadeLeft":
            case "btnRocketLeft":
            case "btnBulletLeft":
            case "btnMissileLeft":
            case "btnBulletRight":              
                break;
            case "btnPause":
                asbuttonclick.Play();
                carscript.blnPause = true;
                goPopupbg.GetComponent<Renderer>().enabled = true;
                if (PlayerPrefs.GetInt("GameSound")==1) {
                    AudioListener.pause=true;
                }
                // The reload buttons slide in during pause so ammo can be bought from the pause
                // screen. The left one appears only when a second weapon exists.
                iTween.MoveTo(goReloadRight, iTween.Hash("x", reloadPosition, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
                
                if(strWeapon2!="null"){
                    iTween.MoveTo(goReloadLeft, iTween.Hash("x", -reloadPosition, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));    
                }

                // The popup moves to y 6, the on-screen position that btnAddLeftAmmo and
                // btnAddRightAmmo check. donePause freezes time only after this slide finishes.
                iTween.MoveTo(goPopupPause, iTween.Hash("y", 6f, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "donePause", "oncompletetarget", this.gameObject));

                break;
        }
    }
    
    /// <summary>
    /// Only ever slides reload buttons in, with blinkon on completion; hiding is left to the
    /// BulletCounter methods and the resume or shop paths. For example, 19 primary rounds is below
    /// 20 and slides the button in. The left check applies only to GL, RL or ML with fewer than 5
    /// rounds.
    /// </summary>
    void CheckReload(){
        if(strWeapon1=="MG" || strWeapon1=="SG" || strWeapon1=="TG") {
            if(rightsideAmmos<showReloadPrimaryAfter){
                iTween.MoveTo(goReloadRight, iTween.Hash("x", reloadPosition, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "blinkon", "oncompletetarget", this.gameObject));
            }
        }

        if(strWeapon2=="GL") {

            if(leftsideAmmos<showReloadSecondaryAfter){
                iTween.MoveTo(goReloadLeft, iTween.Hash("x", -reloadPosition, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "blinkon", "oncompletetarget", this.gameObject));
            }
        }else if(strWeapon2=="RL") {
           

            if(leftsideAmmos<showReloadSecondaryAfter){
                iTween.MoveTo(goReloadLeft, iTween.Hash("x", -reloadPosition, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "blinkon", "oncompletetarget", this.gameObject));
            }
        }else if(strWeapon2=="ML") {
            if(leftsideAmmos<showReloadSecondaryAfter){
                iTween.MoveTo(goReloadLeft, iTween.Hash("x", -reloadPosition, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "blinkon", "oncompletetarget", this.gameObject));
            }
        }
    }

    /// <summary>
    /// The purchase fields below are filled by OpenPopupAmmo and used by doneOk, so a confirm must
    /// follow an open for the same item.
    /// </summary>
    private bool isSessionValid;
    private bool isLoggedIn;
    bool isFacebookClicked = false;
    private bool isEnoughCash = false;
    private string purchasedAmmoname;
    private int purchasedAmmoNumbers;
    private int purchasedCashValue;
    private int totalcash;



    void doneCancel(){

    }
    /// <summary>
    /// Acts only if OpenPopupAmmo judged the purchase affordable. It adds the cost to totalexpense,
    /// subtracts it from the totalcash read when the popup opened, and saves that. It then sends
    /// AddBullets to the weapon. The BulletCounter call re-reads bulletsLeft, so the count shown
    /// and saved comes from the weapon, not from the += above.
    /// </summary>
    void doneOk() {
        if(isEnoughCash){
            PlayerPrefs.SetInt("totalexpense", PlayerPrefs.GetInt("totalexpense")+purchasedCashValue);
            switch(purchasedAmmoname) {
                case "bullets":
                    rightsideAmmos += purchasedAmmoNumbers;
                    totalcash -= purchasedCashValue;
                    PlayerPrefs.SetInt("totalcash", totalcash);
                    trPlayerTruck.FindChild("Weapon_Primary").GetComponent<MachineGun>().SendMessage("AddBullets", purchasedAmmoNumbers);
                    BulletCounterRight();
                    break;
                case "grenades":
                    leftsideAmmos+=purchasedAmmoNumbers;
                    totalcash -= purchasedCashValue;
                    PlayerPrefs.SetInt("totalcash", totalcash);
                    trPlayerTruck.FindChild("Weapon_Secondary").GetComponent<MachineGun>().SendMessage("AddBullets", purchasedAmmoNumbers);
                    BulletCounterLeft();
                    break;
                case "missiles":
                    leftsideAmmos+=purchasedAmmoNumbers;
                    totalcash -= purchasedCashValue;
                    PlayerPrefs.SetInt("totalcash", totalcash);
                    trPlayerTruck.FindChild("Weapon_Secondary").GetComponent<MachineGun>().SendMessage("AddBullets", purchasedAmmoNumbers);
                    BulletCounterLeft();
                    break;
                case "rockets":
                    leftsideAmmos+=purchasedAmmoNumbers;
                    totalcash -= purchasedCashValue;
                    PlayerPrefs.SetInt("totalcash", totalcash);
                    trPlayerTruck.FindChild("Weapon_Secondary").GetComponent<MachineGun>().SendMessage("AddBullets", purchasedAmmoNumbers);
                    BulletCounterLeft();
                    break;
                
            }
        }
    }             
    
    /// <summary>
    /// The shop popup slides away to x 100 and the confirm popup slides in to x 0. The purchase
    /// counts as affordable if saved totalcash or this run's collectedPoints covers the cost. For
    /// example, totalcash 80 with collectedPoints 120 and cost 100 passes through the second test.
    /// </summary>
    void OpenPopupAmmo(int ammoNumbers, string ammoName, GameObject goPopup, int deductCash) {
        iTween.MoveTo(goPopup, iTween.Hash("x", 100f, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(goPopupInApp, iTween.Hash("x", 0f, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
        totalcash = PlayerPrefs.GetInt("totalcash");
        purchasedAmmoname = ammoName;
        purchasedAmmoNumbers = ammoNumbers;
        purchasedCashValue = deductCash;
        tmInAppTitle.text = "Purchase Ammo";
        
        Debug.Log(totalcash+"/"+ deductCash+" / "+ carscript.collectedPoints);
        if(totalcash >= deductCash || deductCash <=carscript.collectedPoints){
            isEnoughCash=true;
            tmInAppMsg.text = "You are going to purchase\n\n "+ammoName.ToUpper()+" - "+ammoNumbers + "\n\n with "+deductCash+" cash";
        }else{
            isEnoughCash=false;
            tmInAppMsg.text = "Ooops!!!\n\nYou don't have\n\nenough cash";
        }
    }

    /// <summary>
    /// Ends the shop pause: clears blnPause, unpauses audio if sound is on, hides the dim
    /// background, slides the popup to x 100, and rechecks reload buttons. Time.timeScale is not
    /// touched, since the buy-ammo buttons already set it to 1.
    /// </summary>
    void closePopup(GameObject goPopup) {
        carscript.blnPause = false;
        if (PlayerPrefs.GetInt("GameSound")==1) {
            AudioListener.pause=false;
        }
        goPopupbg.GetComponent<Renderer>().enabled = false;
        iTween.MoveTo(goPopup, iTween.Hash("x", 100f, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
        CheckReload();
    }
}
