/*
 * Splash panel: registers itself on Start, shows a logo, waits one second through Invoke, then
 * loads the "main" scene asynchronously while Update maps load progress onto the bar.
 */
using UnityEngine;

public class NPanelSplash : NAbsPanel {
    public static NPanelSplash self;
    private AsyncOperation asyo;
    private bool isNeedCheckLoad;
    private float slideValue;

    public UISlider progressBar;
    public UISprite spLogo;

    public void Start(){
        self = this;
        NPanelManager.showTopPanel(self);
    }

    public void Update(){
        if(!isNeedCheckLoad){
            return;
        }
        if(asyo.isDone){
        }else{
            // Progress is scaled by 1/0.8, e.g. 0.4 shows as 0.5.
            slideValue = asyo.progress/0.8f;       
            Debug.Log ("asyo.progress=="+asyo.progress);
            progressBar.sliderValue = slideValue;
        }
    }

    public override void refreshPanel (){
        if(Cfg.self.isWelratro){
            Utl.setSpriteFit(spLogo,"loading_LoadingFa");
        }else{
            Utl.setSpriteFit(spLogo,"loading_logo04");
        }
        NGUITools.SetActive(progressBar.gameObject,false);
        Invoke("loadLevel",1);
    }

    private void loadLevel(){
        progressBar.sliderValue = 0;
        asyo = Application.LoadLevelAsync("main");
        isNeedCheckLoad = true;
        NGUITools.SetActive(progressBar.gameObject,true);
    }

    public override void procNetwork (OnNetWorkData data)
    {
    }

    /// <summary>
    /// The back key does not close the splash.
    /// </summary>
    public override bool hideSelfOnKeyBack(){
        return false;
    }
}
