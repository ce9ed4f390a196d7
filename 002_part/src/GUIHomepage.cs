//====================================================
//描    述: 主菜单界面
//====================================================
using UnityEngine;
using System.Collections;
using System.Threading;
using System.Net;
using System.IO;
using System;

/// <summary>
/// 主菜单界面
/// </summary>
[RequireComponent (typeof (AudioSource))]
public class GUIHomepage : MonoBehaviour {

    /// <summary>
    /// 主界面背景图片
    /// </summary>
    public Texture2D mainBgPic;
    /// <summary>
    /// 开始游戏按钮
    /// </summary>
    public Texture2D playBtn;
    /// <summary>
    /// 更多游戏按钮
    /// </summary>
    public Texture2D moreGameBtn;
    /// <summary>
    /// 高分榜按钮
    /// </summary>
    public Texture2D highScoreBtn;
    /// <summary>
    /// 帮助按钮
    /// </summary>
    public Texture2D helpBtn;
    /// <summary>
    /// 设置按钮
    /// </summary>
    public Texture2D settingBtn;
    /// <summary>
    /// 评分按钮
    /// </summary>
    public Texture2D rateusBtn;
    /// <summary>
    /// 帮助图片
    /// </summary>
    public Texture2D helpBg;
    /// <summary>
    /// 主题界面
    /// </summary>
    public GUISkin menuGUISkin;
    /// <summary>
    /// 背景音乐
    /// </summary>
    public AudioClip[] audioClips;
    /// <summary>
    /// 按钮矩形
    /// </summary>
    Rect playRect, moreGameRect, highScoreRect, helpRect, settingRect, logoRect, rateusRect, soundRect, vibrationRect;

    /// <summary>
    /// logo数组
    /// </summary>
    public Texture2D[] textures;
    /// <summary>
    /// 帧数
    /// </summary>
    int frameCounter = 0;
    /// <summary>
    /// 是否帮助
    /// </summary>
    bool isHelp = false;
    /// <summary>
    /// 是否设置
    /// </summary>
    bool isSetting = false;
    /// <summary>
    /// Reads and writes the saved settings; each toggle in the settings panel writes its new value
    /// through it straight away.
    /// </summary>
    DataHandler dataHandler;
    /// <summary>
    /// Snapshot of the saved data taken in Awake. The Play button reloads it to decide whether the
    /// high score starts at zero.
    /// </summary>
    DataList dataList;

    /// <summary>
    /// 推荐游戏背景图片
    /// </summary>
    public Texture2D quitBg;
    /// <summary>
    /// 退出界面按钮
    /// </summary>
    public Texture2D tryBtn, exitBtn, cannelBtn;

    /// <summary>
    /// 推荐图片1
    /// </summary>
    public Texture2D defaultRecommandIcon1;
    /// <summary>
    /// 推荐图片2
    /// </summary>
    public Texture2D defaultRecommandIcon2;
    /// <summary>
    /// Quit-screen button and thumbnail rectangles. Start computes them once from the screen size.
    /// </summary>
    Rect tryRect, exitRect, cannelRect, imageThumbRect;
    /// <summary>
    /// 是否退出
    /// </summary>
    bool isQuit;
    /// <summary>
    /// Icons for the current recommended game, read from disk by GetRecommandField. While they are
    /// null, the default icons and the fixed store link are used instead.
    /// </summary>
    Texture2D recommandIcon1, recommandIcon2;
    /// <summary>
    /// 图标样式
    /// </summary>
    public GUIStyle recommandIconStyle, helpStyle;

    /// <summary>
    /// Textures of the rating prompt that OnGUI shows while Common.isRate is set.
    /// </summary>
    public Texture2D rateBgBlock, rateBg, okBtn, cancelBtn;
    Rect okRect, cancelRect;


    /// <summary>
    /// Worker that runs GetRecommand. Awake creates it only when the field is still null, so each
    /// instance starts it at most once.
    /// </summary>
    Thread thread;
    /// <summary>
    /// Copied from Application.persistentDataPath in Awake, so the worker thread and the path
    /// checks work from a plain string.
    /// </summary>
    string dataPath;
    /// <summary>
    /// Static, so the values outlive a reload of this scene and are shared with the worker thread.
    /// The worker sets both flags when it ends. Awake turns a finished download into isRecommand
    /// again, so icons are reloaded each time the menu returns.
    /// </summary>
    static bool isFinishDownloadRecommand = false, isRecommand = false;
    /// <summary>
    /// Set by the worker when the fetch produced no list or threw. Update clears it and resets the
    /// stored run time.
    /// </summary>
    static bool isDownloadFailed = false;
    /// <summary>
    /// 设置背景图片
    /// </summary>
    public Texture2D settingbg,settingBaseBg;
    /// <summary>
    /// Images for the settings panel. Several of them are also swapped into skin custom styles at
    /// draw time.
    /// </summary>
    public Texture2D soundBtn, soundOnBtn, vibrationBtn, vibrationOnBtn, settingSpeedText, mphOnBtn, mphBtn, kmhOnBth, kmhBtn, settingBackBtn, autoLockScreenText, autoLockOnBtn, autoLockBtn;
    Rect settingBaseBgRect, settingBgRect, settingSpeedTextRect, mphBtnRect, kmhBtnRect, autoLockScreenRect, autoLockBtnRect, settingBackRect;
    /// <summary>
    /// Screen size divided by a 640×960 reference. A 1280×1920 screen gives 2 and 2, so a 100×50
    /// texture is drawn at 200×100.
    /// </summary>
    float ratioX, ratioY;

    /// <summary>
    /// Last run time as saved text. IntervalTime parses it into whole days.
    /// </summary>
    string lastTime;


    /// <summary>
    /// Recommended game chosen by GetRecommandField. Its url is opened only when recommandIcon2 is
    /// loaded, and that only happens after this was found non-null.
    /// </summary>
    static FieldModel fieldModel = null;
	/// <summary>
	/// Turns the saved data into Common flags, applies sound and screen-lock settings, and decides
	/// whether to start the background fetch of recommended games. It does this before Start lays
	/// out the screen.
	/// </summary>
	void Awake (){
        dataPath = Application.persistentDataPath;

        dataHandler = new DataHandler();
        dataList = dataHandler.LoadData();

        // High score comes from the first stored user entry, if there is one.
        Common.runTime = dataList.runTime;
        if(dataList.userDataList.Count > 0){
            UserData userData = dataList.userDataList[0];
            Common.highScore = userData.score;
        }

        //是否显示评论
        if(Common.runTime != 0)
        {
	        // Raises the rating prompt on the run counts isRateDisplay accepts, unless a rating
	        // was already saved. It then bumps and saves the counter so the same count doesn't
	        // raise it twice.
	        if(isRateDisplay(Common.runTime) && dataList.isRate == 0)
            {
		        Common.isRate=true;
		        Common.runTime+=1;
		        dataHandler.saveRuntime(Common.runTime);
	        }
        }

        
        //第一次运行
        if(dataList.currentUser != null && dataList.currentUser.Length > 0){
            Common.currentUser = dataList.currentUser;
        }else{
		    Common.runTime+=1;
		    dataHandler.saveRuntime(Common.runTime);
        }

        //是否有声音
        if(dataList.isMusic == 1){
            Common.isMusic = true;
        }else{
            Common.isMusic = false;
        }

        //是否震动
        if(dataList.isVibrat == 0){
            Common.isVibrat = false;
        }else{
            Common.isVibrat = true;
        }

        // Music is off by saved setting, so the AudioSource is paused straight away.
        if(Common.isMusic == false){
            audio.Pause();
        }

        //速度单位
        if(dataList.isMph == 0){
            Common.isMph = true;
        }else{
            Common.isMph = false;
        }
        //允许屏幕自动锁
        if(dataList.isAutoLock == 0){
            Common.lockScreen();
            Common.isAutoLock = true;
        }else{
            Common.unlockScreen ();
            Common.isAutoLock = false;
        }
		
        // Null, empty or "0" count as no stored time and go to the else branch, which always
        // fetches. Update writes "0" after a failed download for this reason.
        if(dataList.lastRunTime != null && !dataList.lastRunTime.Equals(string.Empty) && !dataList.lastRunTime.Equals("0"))
        {
	        lastTime=dataList.lastRunTime;
	        // Fetches again only when more than two whole days have passed. 3.5 days gives 3 and
	        // fetches; 2.9 days gives 2 and only reloads the cached icons. An unparsable time
	        // gives 3 and fetches.
	        if(this.IntervalTime(lastTime)>2)
            {
		        // current date > last time
		        if(RecommandModel.fieldList.Count==0){
                    // A newly created thread is not alive, so the IsAlive check always lets Start
                    // run here.
                    if (thread == null)
                    {
			            thread = new Thread(new ThreadStart(GetRecommand));
			            if(!thread.IsAlive){
				            thread.Start();
			            }
                    }
			        // The time is saved as soon as the fetch starts. A failure later replaces it
			        // with "0".
			        dataHandler.saveLastRunTime(DateTime.Now.ToString());
		        }
		        
	        }else
            {
		        isRecommand = true;
	        }
        }else
        {
            if (thread == null)
            {
	            thread = new Thread(new ThreadStart(GetRecommand));
	            if(!thread.IsAlive){
		            thread.Start();
	            }
		        dataHandler.saveLastRunTime(DateTime.Now.ToString());
            }
	    }
	
        // A fetch that finished during an earlier visit to this scene still has its icons loaded
        // again.
        if(isFinishDownloadRecommand){
            isRecommand = true;
        }
        
        GoogleAdmobView.showAdmob();
    }

    void Start (){

        // Layout positions are fractions of the screen size. Sizes are texture sizes times these
        // ratios.
        ratioX = (float)Screen.width/640;
        ratioY = (float)Screen.height/960;

        playRect = new Rect (Screen.width / 2.5f, Screen.height / 1.5f, playBtn.width * ratioX, playBtn.height * ratioY);
        moreGameRect = new Rect (Screen.width / 8, Screen.height / 1.28f, moreGameBtn.width * ratioX, moreGameBtn.height * ratioY);
        highScoreRect = new Rect (Screen.width / 3.25f, Screen.height / 1.28f, highScoreBtn.width * ratioX, highScoreBtn.height * ratioY);
        helpRect = new Rect (Screen.width / 2.05f, Screen.height / 1.28f, helpBtn.width * ratioX, helpBtn.height * ratioY);
        settingRect = new Rect (Screen.width / 1.5f, Screen.height / 1.28f, settingBtn.width * ratioX, settingBtn.height * ratioY);
        // The logo's top edge uses the first logo frame's unscaled height divided by 8.
        logoRect = new Rect(Screen.width/2.75f, textures[0].height/8, textures[0].width*ratioX, textures[0].height*ratioY);
        rateusRect = new Rect(Screen.width/1.25f, Screen.height/6.5f, rateusBtn.width*ratioX, rateusBtn.height*ratioY);
        //退出游戏
        int tryWidth,tryHeight,exitWidth,exitHeight,cannelWidth,cannelHeight,imageThumbWidth,imageThumbHeight;
        tryWidth = (int)(ratioX*tryBtn.width);
        tryHeight = (int)(ratioY*tryBtn.height);
        exitWidth = (int)(ratioX*exitBtn.width);
        exitHeight = (int)(ratioY*exitBtn.height);
        cannelWidth = (int)(ratioX*cannelBtn.width);
        cannelHeight = (int)(ratioY*cannelBtn.height);
        // The thumbnail has a fixed 460×266 reference size, scaled like the textures.
        imageThumbWidth = (int)(ratioX*460);
        imageThumbHeight = (int)(ratioY*266);
        // Screen.height*3/5 and tryHeight*3/4 are integer divisions. With height 960 and tryHeight
        // 80 the row's top is 576 + 60 − 5 = 631. All three quit buttons share this row.
        tryRect = new Rect (Screen.width/8, Screen.height*3/5+tryHeight*3/4-5, tryWidth, tryHeight);
        exitRect = new Rect (Screen.width/2-exitWidth/2, Screen.height*3/5+tryHeight*3/4-5, exitWidth, exitHeight);
        cannelRect = new Rect (Screen.width*7/8-cannelWidth, Screen.height*3/5+tryHeight*3/4-5, cannelWidth, cannelHeight);
        imageThumbRect = new Rect (Screen.width/8+6, Screen.height/2-imageThumbHeight/2, imageThumbWidth, imageThumbHeight);

        //是否评论
        int okWidth,okHeight,cancelWidth,cancelHeight;
        okWidth = (int)(ratioX*okBtn.width);
        okHeight = (int)(ratioY*okBtn.height);
        cancelWidth = (int)(ratioX*cancelBtn.width);
        cancelHeight = (int)(ratioY*cancelBtn.height);
        // okWidth and cancelWidth are already scaled, so they go into the rects as they are.
        cancelRect = new Rect(Screen.width / 7,Screen.height / 1.4f,cancelWidth, cancelHeight);
        okRect = new Rect(Screen.width / 1.5f, Screen.height / 1.4f, okWidth, okHeight);

        //设置
        settingBaseBgRect = new Rect(0f, 0f, settingBaseBg.width * ratioX, settingBaseBg.height * ratioY);
        settingBgRect = new Rect (Screen.width/15, Screen.height/4, settingbg.width*ratioX, settingbg.height*ratioY);
        settingSpeedTextRect = new Rect(Screen.width/9, Screen.height/3, settingSpeedText.width*ratioX, settingSpeedText.height*ratioY);
        mphBtnRect = new Rect (Screen.width/1.7f, Screen.height/3, mphBtn.width * ratioX, mphBtn.height * ratioY);
        kmhBtnRect = new Rect (Screen.width/1.3f, Screen.height/3, kmhBtn.width * ratioX, kmhBtn.height * ratioY);
        autoLockScreenRect = new Rect (Screen.width/9 , Screen.height/2.2f, autoLockScreenText.width*ratioX, autoLockScreenText.height*ratioY);
        autoLockBtnRect = new Rect (Screen.width/1.3f, Screen.height/(2.2f)-5, autoLockBtn.width * ratioX, autoLockBtn.height * ratioY);
        soundRect = new Rect (Screen.width/6, Screen.height/1.8f, soundBtn.width * ratioX, soundBtn.height * ratioY);
        vibrationRect = new Rect (Screen.width/1.5f, Screen.height/1.8f, vibrationBtn.width * ratioX, vibrationBtn.height * ratioY);
        settingBackRect = new Rect (Screen.width/1.13f, Screen.height/4.4f, settingBackBtn.width*ratioX, settingBackBtn.height*ratioY);

        // Plays a random clip every 5 seconds, starting after 5 seconds, while music is on.
        InvokeRepeating("AudioControl",5,5);
    }

    void Update(){

        // A new PlayLoop starts every frame. Each one advances the logo frame after its delay.
        StartCoroutine ("PlayLoop", 0.1f);
        // && binds tighter than ||, so Escape counts only on Android, while F12 works on any
        // platform.
        if (Application.platform == RuntimePlatform.Android
                && Input.GetKeyDown (KeyCode.Escape)==true
                || Input.GetKeyDown(KeyCode.F12)==true){
	        // Back closes help first, then settings. Otherwise it toggles the quit screen.
	        if(isHelp)
            {
		        isHelp = false;
	        }else if(isSetting)
            {//如果处在游戏设置界面
		        isSetting= !isSetting;
	        }else if(!isQuit)
            {//推荐
		        isQuit = true;
	        }else
            {
		        isQuit= false;
	        }
        }
        // isRecommand is set by Awake or by the worker thread. It is read here on the main thread,
        // and the icons are loaded once per setting.
        if (isRecommand)
        {
	        StartCoroutine(GetRecommandField());//加入推荐游戏
	        isRecommand = false;
	        // A failed download keeps no time, so the next start fetches again.
	        if (isDownloadFailed)
	        {
		        isDownloadFailed = false;
		        dataHandler.saveLastRunTime("0");
	        }
        }
    }

    void OnGUI (){
        // Panels are checked in a fixed order: quit, rating prompt, settings, help, then the main
        // menu. Only the first active one is drawn and handles clicks.
        GUI.skin = menuGUISkin;

        GUI.DrawTexture (new Rect(0, 0, Screen.width, Screen.height),mainBgPic);
        GUI.DrawTexture (logoRect, textures[frameCounter]);

        if (isQuit)
        {
	        // Under the quit overlay the menu buttons are drawn as plain textures, so they don't
	        // react to clicks.
	        GUI.DrawTexture (playRect, playBtn);
	        GUI.DrawTexture (moreGameRect, moreGameBtn);
	        GUI.DrawTexture (highScoreRect, highScoreBtn);
	        GUI.DrawTexture (helpRect, helpBtn);
	        GUI.DrawTexture (settingRect, settingBtn);
	        GUI.DrawTexture (rateusRect, rateusBtn);

            if (recommandIcon1 != null)
            {
                // The small recommend icon is drawn as a button here, but its click is ignored
                // while the quit screen is up.
                GUI.Button(new Rect(0, 0, recommandIcon1.width, recommandIcon1.height), recommandIcon1, recommandIconStyle);
            }else{
                GUI.Button(new Rect(0, 0, defaultRecommandIcon1.width, defaultRecommandIcon1.height), defaultRecommandIcon1, recommandIconStyle);
            }

            GUI.DrawTexture (new Rect(0,0,Screen.width, Screen.height), quitBg);

            // Button styles are looked up by name in menuGUISkin, so these strings must match
            // style names in that skin.
            if(GUI.Button(tryRect, string.Empty, "tryBtn")){
                if(recommandIcon2 != null)
                {
                    Application.OpenURL(fieldModel.url);
                }else{
                    Application.OpenURL("http://itunes.apple.com/app/example-freecell/idYOUR_APP_ID?mt=8");
                }
            }

            if(GUI.Button(exitRect, string.Empty, "exitBtn")){
                Application.Quit();
            }

            if(GUI.Button(cannelRect, string.Empty, "cannelBtn")){
                isQuit = false;
            }

            if (recommandIcon2 != null)
            {
                if(GUI.Button(imageThumbRect, recommandIcon2, recommandIconStyle)){
                    Application.OpenURL(fieldModel.url);
                }
            }else{
                if(GUI.Button(imageThumbRect, defaultRecommandIcon2, recommandIconStyle)){
                    Application.OpenURL("http://itunes.apple.com/app/example-freecell/idYOUR_APP_ID?mt=8");
                }
            }
        }else if (Common.isRate)
        {
	        GUI.DrawTexture (new Rect(0, 0, Screen.width, Screen.height),rateBgBlock);
	        GUI.DrawTexture (new Rect(0, 0, Screen.width, Screen.height),rateBg);
	        GUI.DrawTexture (okRect, okBtn);
	        GUI.DrawTexture (cancelRect, cancelBtn);

            // Saving status 1 makes Awake's isRate check fail on later runs, so the prompt is not
            // raised again automatically.
            if(GUI.Button(okRect, string.Empty, "okBtn"))
            {
                
                Application.OpenURL("itms-apps://ax.itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=YOUR_APP_ID");
                dataHandler.saveRateStatus(1);
            }

            // Cancel only hides the prompt for this session; nothing is saved.
            if(GUI.Button(cancelRect, string.Empty, "cancelBtn"))
            {
		        Common.isRate = false;
	        }
        }else  if (isSetting)
        {
	        GUI.DrawTexture (playRect, playBtn);
	        GUI.DrawTexture (moreGameRect, moreGameBtn);
	        GUI.DrawTexture (highScoreRect, highScoreBtn);
	        GUI.DrawTexture (helpRect, helpBtn);
	        GUI.DrawTexture (settingRect, settingBtn);
	        GUI.DrawTexture (rateusRect, rateusBtn);
	
	        GUI.DrawTexture (settingBaseBgRect, settingBaseBg);
	        GUI.DrawTexture (settingBgRect, settingbg);
            GUI.DrawTexture (settingSpeedTextRect, settingSpeedText);
	        GUI.DrawTexture (autoLockScreenRect, autoLockScreenText);

            // Each settings button saves its new value at once. The skin images at the end of this
            // branch then show the current state.
            if(GUI.Button(settingBackRect, string.Empty, "settingBackBtn")){
		        isSetting = !isSetting;
	        }
            // Writes 0 only when the unit actually changes from km/h to mph.
            if(GUI.Button(mphBtnRect, string.Empty, "mphBtn")){
                if(Common.isMph == false)
                {
                    dataHandler.saveIsMph(0);
                }
                
		        Common.isMph=true;
	        }
            if(GUI.Button(kmhBtnRect, string.Empty, "kphBtn")){
                if(Common.isMph == true)
                {
			        dataHandler.saveIsMph(1);
		        }
		        Common.isMph=false;
	        }
            // Saves the inverse of the current flag, on → 1 and off → 0, matching Awake where 0
            // means auto-lock on.
            if(GUI.Button(autoLockBtnRect, string.Empty, "AutoLockScreenBtn")){
                if(Common.isAutoLock == true)
                {
                    dataHandler.saveLockScreen(1);
                }else
                {
			        dataHandler.saveLockScreen(0);
                }
                Common.isAutoLock = !Common.isAutoLock; 
	        }
	        // Pauses or resumes the AudioSource and saves 0 or 1. Awake reads 1 as music on.
	        if(GUI.Button(soundRect, string.Empty, "soundBtn")){
                
		        if(Common.isMusic){
                    audio.Pause();
			        dataHandler.saveMusicStatus(0);
		        }else{
                    audio.Play();
			        dataHandler.saveMusicStatus(1);
		        }
		        Common.isMusic = !Common.isMusic;
	        }
	        // Saves 0 when turning vibration off and 1 when turning it on, matching Awake where 0
	        // means off.
	        if(GUI.Button(vibrationRect, string.Empty, "vibrateBtn"))
            {
	            if(Common.isVibrat){
			        dataHandler.saveVibratStatus(0);
		        }else{
			        dataHandler.saveVibratStatus(1);
		        }
		        Common.isVibrat = !Common.isVibrat;
	        }

	        // The toggle images are set on skin custom styles by index, so those styles must stay
	        // at these positions in menuGUISkin. The change is made on the skin itself and shows
	        // from the next GUI pass.
	        if(Common.isMusic){
                GUI.skin.customStyles[6].normal.background = soundBtn;
            }else{
                GUI.skin.customStyles [6].normal.background = soundOnBtn;
            }
	        if(Common.isVibrat){
                GUI.skin.customStyles[7].normal.background = vibrationBtn;
	        }else{
                GUI.skin.customStyles [7].normal.background = vibrationOnBtn;
	        }
	        if(Common.isMph){
                GUI.skin.customStyles [14].normal.background = mphOnBtn;
                GUI.skin.customStyles [15].normal.background = kmhBtn;
	        }else{
                GUI.skin.customStyles [14].normal.background = mphBtn;
                GUI.skin.customStyles [15].normal.background = kmhOnBth;
	        }
	        if(Common.isAutoLock){
                GUI.skin.customStyles [16].normal.background = autoLockOnBtn;
	        }else{
                GUI.skin.customStyles [16].normal.background = autoLockBtn;
	        }
	        
        }else if(isHelp)
        {
	        // A full-screen button, so a tap anywhere closes help.
	        if(GUI.Button (new Rect (0f,0f,Screen.width, Screen.height), string.Empty, helpStyle)){
                isHelp = false;
	        }
        }else
        {
	        if(GUI.Button (playRect, string.Empty, "playBtn")){
		        LoadScript.levelName="3DMoto";
                // An existing "Road(Clone)" object decides which scene index is loaded.
                GameObject self = GameObject.Find("Road(Clone)");
		        if(self==null){
			        Application.LoadLevel (2);//load loading scene
		        }else
                {//已经加载游戏背景了
			        Application.LoadLevel (1);
		        }

		        //初始化一次分数
		        dataList = dataHandler.LoadData();
		        // High score is reset to 0 when the saved data has no user entries. Otherwise it
		        // keeps the value set in Awake.
		        if(dataList!=null && dataList.userDataList.Count>0){
		        }else
                {
			        Common.highScore=0;
		        }
	        }
	        if(GUI.Button (moreGameRect, string.Empty, "moreGameBtn")){
		        Application.OpenURL ("http://www.studio.example/moregames/index_iphone.html");
	        }
	        if(GUI.Button (highScoreRect, string.Empty, "highScoreBtn")){

                HighScoreView.showHighScore();
	        }
	        if(GUI.Button (helpRect, string.Empty, "helpBtn")){
		        isHelp = true;
	        }
	        if(GUI.Button (settingRect, string.Empty, "settingBtn")){
		        isSetting = !isSetting;
	        }
	        if(GUI.Button (rateusRect, string.Empty, "rateusBtn")){
		        Application.OpenURL("itms-apps://ax.itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=YOUR_APP_ID");
	        }

            // When the downloaded icon is loaded, a click opens the recommended game's url.
            // Otherwise the default icon opens the fixed store link.
            if(recommandIcon1 != null){
                if(GUI.Button(new Rect(0, 0, recommandIcon1.width, recommandIcon1.height), recommandIcon1, recommandIconStyle)){
			        Application.OpenURL(fieldModel.url);
		        }
            }else{
		        if(GUI.Button(new Rect(0, 0, defaultRecommandIcon1.width, defaultRecommandIcon1.height), defaultRecommandIcon1, recommandIconStyle)){
			        Application.OpenURL("http://itunes.apple.com/app/example-freecell/idYOUR_APP_ID?mt=8");
		        }
            }
        }
        
     
    }
    /// <summary>
    /// Accepts run counts 5, 15, 30, 50, 75 and so on; the gap grows by 5 each time. Each time i+1
    /// reaches step, add grows by 1 and step moves on by add*5: 5 → 15 → 30 → 50. Only counts
    /// reached as step before the loop ends return true, so 7 or 20 give false.
    /// </summary>
    bool isRateDisplay(int time){
        if(time == 5)
        {
            return true;
        }
            
        int add = 1;
        int step = 5;
        for(int i=1; i<time; i++)
        {
            if((i+1)%5==0){
                if(step == (i+1)){
                    add += 1; 
                    step += add*5; 
                    if(time == step){
                        return true; 
                    }
                }
            }
            
        }
        return false;
    }
    //图片 [闪烁logo]
    IEnumerator PlayLoop (float delay){

        yield return new WaitForSeconds (delay);
        // Modulo keeps the index inside textures. The array must hold at least one frame, or the
        // division throws.
        frameCounter = (frameCounter + 1) % textures.Length;
        // Stopping by name ends every PlayLoop started on this behaviour, including ones started
        // on earlier frames and still waiting.
        StopCoroutine ("PlayLoop");

    }
    
    /// <summary>
    /// 获取推荐游戏
    /// </summary>
    void GetRecommand(){

        // Runs on a worker thread. When no list is cached, it fetches one. No list, or a failure
        // from the network or file calls below, marks the download failed; Update then clears
        // the stored time on the main thread.
        try
        {
            // The list is fetched only when none is cached. A cached list only gets its icon files
            // checked.
            if (RecommandModel.fieldList.Count == 0)
            {//如果没有推荐游戏信息，那么到自己服务器上获取推荐游戏信息
                RecommandHandler.ObtainRecommand();
            }

            foreach(FieldModel model in RecommandModel.fieldList)
            {
                // Models whose name would resolve to a path outside the data folder are skipped,
                // so no file is read or written for them.
                if (!IsInDataPath(dataPath + "/" + model.name + ".png") || !IsInDataPath(dataPath + "/" + model.name + "2.png"))
                {
                    continue;
                }
                // If either icon file is missing, both are downloaded again. The first failed
                // download throws to the catch and ends the loop.
                if (File.Exists(dataPath + "/" + model.name + ".png") == false || File.Exists(dataPath + "/" + model.name + "2.png") == false)
                {
                    DownLoadWebImage(model.icon, dataPath + "/" + model.name + ".png");
                    DownLoadWebImage(model.icon2, dataPath + "/" + model.name + "2.png");
                }
            }
            // A fetch that still left the list empty counts as failed.
            isDownloadFailed = RecommandModel.fieldList.Count == 0;
        }
        catch (Exception)
        {
            isDownloadFailed = true;
        }

	    // Set on both success and failure, so Update always runs GetRecommandField afterwards.
	    isFinishDownloadRecommand = true;
	    isRecommand = true;
    }
    
    IEnumerator GetRecommandField()
    {
        // fieldModel is replaced even when its icons can't be loaded. In that case recommandIcon2
        // keeps its earlier value.
        fieldModel = RecommandModel.GetField();
        // Icons are read only when both files exist inside the data folder. Otherwise the current
        // icons are left as they are.
        if (fieldModel != null && IsInDataPath(dataPath + "/" + fieldModel.name + ".png") && IsInDataPath(dataPath + "/" + fieldModel.name + "2.png")
            && File.Exists(dataPath + "/" + fieldModel.name + ".png") && File.Exists(dataPath + "/" + fieldModel.name + "2.png"))
        {
            WWW www = new WWW("file://" + dataPath + "/" + fieldModel.name + ".png");
            yield return www;
            recommandIcon1 = www.texture;
            WWW www2 = new WWW("file://" + dataPath + "/" + fieldModel.name + "2.png");

            yield return www2;
            recommandIcon2 = www2.texture;
        }
        StopCoroutine("GetRecommandField");

    }

    /// <summary>
    /// 判断路径是否位于数据目录内
    /// </summary>
    private bool IsInDataPath(string filePath)
    {
        try
        {
            // The trailing separator keeps a sibling folder from matching. With dataPath "/d/app",
            // "/d/app2/x.png" fails and "/d/app/../x.png" resolves to "/d/x.png" and fails. The
            // ordinal comparison is case-sensitive. Any exception from path resolution returns
            // false.
            string baseDir = Path.GetFullPath(dataPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(filePath);
            return fullPath.StartsWith(baseDir, StringComparison.Ordinal);
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// 下载图片
    /// </summary>
    /// <param name="Url"></param>
    /// <param name="Path"></param>
    void DownLoadWebImage(string Url,string Path)
    {
        // The response is fetched before the file is created, so a failed request throws with no
        // file on disk.
        WebRequest myWebrequest = WebRequest.Create(Url);
        WebResponse myWebResponse = myWebrequest.GetResponse();
        Stream myStream = myWebResponse.GetResponseStream();

        // FileMode.Create replaces any existing file at this path.
        FileStream newFile = File.Open(Path, FileMode.Create);
        byte[] thebox = new byte[1024];
        int bytesread = 1;
        // Copies the response in 1 KB blocks until Read returns 0. bytesread starts at 1 only so
        // that the loop is entered. A failed read or write closes both streams and leaves no
        // partial icon behind.
        try
        {
            while (bytesread > 0)
            {

                bytesread = myStream.Read(thebox, 0, 1024);

                newFile.Write(thebox, 0, bytesread);
            }
        }
        catch
        {
            newFile.Close();
            myStream.Close();
            File.Delete(Path);
            throw;
        }

        newFile.Close();
        myStream.Close();
        newFile.Dispose();
        myStream.Dispose();

        myWebrequest = null;
        myWebResponse = null;
    }

    void AudioControl(){
	    if(Common.isMusic){
			// The int Range upper bound is exclusive, giving 0 to 3, so audioClips needs at least
			// four clips.
			int i = UnityEngine.Random.Range (0,4);
            audio.PlayOneShot(this.audioClips[i]);
        }
    }

    int IntervalTime(string last){//比较时间
        try
        {
            // Whole days since the stored time, rounded toward zero: a gap of 2 days 23 hours
            // gives 2.
            TimeSpan time = DateTime.Now - DateTime.Parse(last);
            return (int)time.TotalDays;
        }catch{
            // An unparsable time returns 3, which is above Awake's two-day limit, so a fetch
            // starts.
            return 3;
        }
    }
}
