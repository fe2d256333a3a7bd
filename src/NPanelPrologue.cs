/*
 * Runs the opening prologue: a scripted battle replay, followed by the player's island and the
 * main UI. refreshPanel starts three tasks at once: a camera move and spin, loading a recorded
 * fight from streaming assets, and a typewriter caption. Each task's callback sets its own flag
 * and calls doPlayFight, which starts playback only once all three flags are set, in whatever
 * order they finish. finishReplay then fades the screen, types a second caption, loads the island
 * and finally shows the main panel.
 */
using UnityEngine;

public class NPanelPrologue : NAbsPanel {

    public const string pName = "PanelPrologue";
    public TweenColor tweenColor;
    public MyTypewriter twLabel;
    public MyTypewriter twLabel2;
    public GameObject buttomBackGround;

    private bool isFinishGetFightData;
    private bool isFinishRotate;
    private bool isFinishTypewriter;
    DBBattle bdata;


    public static NPanelPrologue self()
    {
        return NPanelManager.getPanel(pName) as NPanelPrologue;
    }

    private void onFinishTween(UITweener tween)
    {
        Cfg.self.u_PanelScreenTouch.enabled = true;
        Spin spin = Cfg.self.s_CameraLookAtTarget.GetComponent<Spin>();
        spin.play(new Vector3(0f, 0.1f, 0f), new Vector3(0f, 360f, 0f), finishRotate);
    }

    public override void refreshPanel()
    {
        // Resetting the flags makes a repeated prologue wait for all three tasks again.
        isFinishGetFightData = false;
        isFinishRotate = false;
        isFinishTypewriter = false;

        // The fade sprite starts as transparent black, and finishReplay later plays its tween.
        tweenColor.GetComponent<UISprite>().color = Utl.newColor(0, 0, 0, 0);

        SmoothFollow cf = Cfg.self.s_MainCamera.GetComponent<SmoothFollow>();
        cf.distance = 90f;
        cf.height = 90f;

        // If the camera does not need moving, no spin is started, so isFinishRotate is set at
        // once.
        if (SIsland.self.isNeedMoveCamera)
        {
            // Cleared so the camera move happens only once; screen touch stays off until
            // onFinishTween re-enables it.
            SIsland.self.isNeedMoveCamera = false;
            Cfg.self.u_PanelScreenTouch.enabled = false;
            TweenPosition tweenPosition = Cfg.self.s_CameraLookAtTarget.GetComponent<TweenPosition>();
            Vector3 toValue = new Vector3(28f, 0f, 26f);
            if (tweenPosition != null)
            {
                tweenPosition.method = UITweener.Method.EaseInOut;
                tweenPosition.style = UITweener.Style.Once;
                tweenPosition.duration = 1.0f;
                // The camera target goes from (50, 50, 50) to (28, 0, 26) over one second, played
                // once, and then onFinishTween starts the spin.
                tweenPosition.from = new Vector3(50, 50, 50);
                tweenPosition.to = toValue;
                tweenPosition.onFinished = onFinishTween;
                tweenPosition.Reset();
                tweenPosition.Play(true);
            }
            else
            {
                // Without a TweenPosition there is no tween and so no spin; marking rotation as
                // done keeps doPlayFight from waiting on it forever.
                isFinishRotate = true;
            }
        }
        else
        {
            isFinishRotate = true;
        }

        string filename = Application.streamingAssetsPath + "/npc/guidFightRecord.fr";
        StartCoroutine(DBUtl.getFightData(filename, finishLoadFightData));

        NGUITools.SetActive(buttomBackGround, true);
        twLabel.setText(Utl.getLocString("Captions"), finishTypewriter);
        NGUITools.SetActive(twLabel.gameObject, true);
        NGUITools.SetActive(twLabel2.gameObject, false);

        Utl.playBackSound("sound/MainScene_1");
    }

    private void finishLoadFightData(object obj)
    {
        isFinishGetFightData = true;
        bdata = (DBBattle)obj;
        doPlayFight();
    }

    private void finishRotate(object obj)
    {
        isFinishRotate = true;
        doPlayFight();
    }

    private void finishTypewriter(object obj)
    {
        // The caption stays on screen for one second before it is hidden and the start check is
        // run.
        Invoke("hideLable", 1f);
    }

    private void hideLable()
    {
        NGUITools.SetActive(twLabel.gameObject, false);
        NGUITools.SetActive(buttomBackGround, false);
        isFinishTypewriter = true;
        doPlayFight();
    }

    private void doPlayFight()
    {
        // Any of the three callbacks may arrive first; only the call that finds all three flags
        // set starts playback.
        if (isFinishRotate && isFinishGetFightData && isFinishTypewriter)
        {
            GlVar.gameMode = GameMode.playback;
            FBattle.self.attackInfors = bdata.fightAttackInfors;
            FBattle.self.longOfBattle = bdata.longOfBattle;
            // Playback reads bdata, which only finishLoadFightData sets; the flag check ensures it
            // has been loaded.
            FBattle.self.begain(0, FBattle.Type.guid, 0, 1000000, 1000000, false);
            FBattle.self.playBack();
            Utl.playBackSound("sound/BattleSound1");
        }
    }

    public override void procNetwork(OnNetWorkData data)
    {
    }

    public void finishReplay()
    {
        // Fade, then second caption, then island load, then main panel, each step started from the
        // previous step's callback.
        tweenColor.onFinished = playLable;
        tweenColor.Play(true);
    }

    private void playLable(UITweener tween)
    {
        twLabel2.setText(Utl.getLocString("Captions2"), onFinishLoadingIsland);
        NGUITools.SetActive(twLabel2.gameObject, true);
    }

    private void onFinishLoadingIsland(object obj)
    {
        SIsland.self.init(GlVar.islandInfor, showMainUI , FBattle.Type.none);
    }

    private void showMainUI()
    {
        // The main panel opens 0.2 seconds after the island reports it is ready.
        Invoke("doShowMainUI", 0.2f);
    }

    private void doShowMainUI()
    {
        NPanelManager.showTopPanel( NPanelMain.self());
    }
}
