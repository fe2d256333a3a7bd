/*
 * Action popup for either an alliance or one alliance member, with visit, join, remove and
 * set-post buttons toggled by the flags passed to init. init must be called before showing, since
 * refreshPanel reads the title from whichever target is set. Clicks send requests and show the
 * loading wheel. procNetwork handles the replies, updating local alliance data for removals and
 * post changes and opening the visit or alliance detail screens.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleFramework;
using ServiceClientBuilder;
using UnityEngine;

public class NPanelAllianceProc : NAbsPanel
{
    /// <summary>
    /// Key that self() uses to look the panel up in NPanelManager.
    /// </summary>
    public const string pName = "PanelAllianceProc";
    
    public UILabel lbTitle;
    public GameObject ButtonVisit;
    public GameObject ButtonJoin;
    public GameObject ButtonRemove;
    public GameObject ButtonSetPost;
    public UILocalize lbSetPost;
    
    public UITable table;


    /// <summary>
    /// Exactly one of these is non-null after either init overload, because each overload clears
    /// the other.
    /// </summary>
    private DBAlliance allianceData;
    private DBAllianceMember allianceMemData;
    
    private bool showButtonVisit;
    private bool showButtonJoin;
    private bool showButtonRemove;
    private bool showButtonSetPos;
    
    public NPanelAllianceProc() : base()
    {
    
    }
    
    public static NPanelAllianceProc self()
    {
        return NPanelManager.getPanel(NPanelAllianceProc.pName) as NPanelAllianceProc;
    }

    public void init(DBAlliance data, bool showButtonVisit, bool showButtonJoin, bool showButtonRemove, bool showButtonSetPos)
    {
        this.allianceData = data;
        this.allianceMemData = null;
        this.showButtonVisit = showButtonVisit;
        this.showButtonJoin = showButtonJoin;
        this.showButtonRemove = showButtonRemove;
        this.showButtonSetPos = showButtonSetPos;
    }
    
    public void init(DBAllianceMember data, bool showButtonVisit, bool showButtonJoin, bool showButtonRemove, bool showButtonSetPos)
    {
        this.allianceMemData = data;
		this.allianceData = null;
        this.showButtonVisit = showButtonVisit;
        this.showButtonJoin = showButtonJoin;
        this.showButtonRemove = showButtonRemove;
        this.showButtonSetPos = showButtonSetPos;
    }
    
    private void showButton()
    {
        if (showButtonVisit)
        {
            NGUITools.SetActive(ButtonVisit, true);
        }
        else
        {
            NGUITools.SetActive(ButtonVisit, false);
        }
        
        if (showButtonJoin)
        {
            NGUITools.SetActive(ButtonJoin, true);
        }
        else
        {
            NGUITools.SetActive(ButtonJoin, false);
        }
        
        if (showButtonRemove)
        {
            NGUITools.SetActive(ButtonRemove, true);
        }
        else
        {
            NGUITools.SetActive(ButtonRemove, false);
        }
        
        if (showButtonSetPos)
        {
            NGUITools.SetActive(ButtonSetPost, true);
            
            // The set-post label follows the target's post: post 1 shows SetMemberPos, post 2
            // shows SetEldersPos, and any other post gets an empty key.
            if (allianceMemData != null)
            {
                if (allianceMemData.post == 1)
                {
                    lbSetPost.key = "SetMemberPos";
                }
                else if (allianceMemData.post == 2)
                {
                    lbSetPost.key = "SetEldersPos";
                }
                else
                {
                    lbSetPost.key = string.Empty;
                }
                lbSetPost.Localize();
            }
                
        }
        else
        {
            NGUITools.SetActive(ButtonSetPost, false);
        }
        
    }
    
    public override void refreshPanel()
    {
        this.showButton();
        
        if (allianceData != null)
        {
            lbTitle.text = allianceData.name;
        }
        else
        {
            // Reached only when the member overload was used, since that overload leaves
            // allianceData null.
            lbTitle.text = allianceMemData.pName;
        }

        // Forces the table to lay out again after buttons are shown or hidden.
        table.repositionNow = true;
    }
    
    public override void procNetwork(OnNetWorkData data)
    {
        if (data.succ == 0)
        {
            switch (data.interfaceName)
            {
                // Switches to visit mode and replaces all panels with the waiting panel for the
                // target user and island held in GlVar.
                case "onViewPlayer":
                    GlVar.gameMode = GameMode.visit;
                    NPanelManager.hideAllPanel();
                    NPanelWaiting.self().init(GlVar.targetUser, 
                                              GlVar.targetIslandInfor, 
                                              FBattle.Type.none, 0, false);
                    NPanelManager.showTopPanel(NPanelWaiting.self());
                    break;
                
                case "onJoinInClan":
                    NPanelManager.hideTopPanel();
                    NAlertTxt.add(Utl.getLocString("error_-39"), Color.yellow, 1);
                    NHotWheel.hide();
                    break;
                
                // The reply object is an ArrayList holding the NClan at index 0 and its member
                // list at index 1. With fewer than two items, or if NetDataTrans.transAlliance
                // returns null, no detail panel opens, but the wheel is still hidden.
                case "onSeeClan":
                    ArrayList alliances = (ArrayList)data.obj;
                    if (alliances.Count > 1)
                    {
                        NClan nClan = (NClan)alliances[0];
                        ArrayList members = (ArrayList) alliances[1];
                        DBAlliance dbAliance = NetDataTrans.transAlliance(nClan, members);
                        if (dbAliance != null)
                        {
                            NPanelAllianceDetail.self().init(dbAliance);
                            NPanelManager.showTopPanel(NPanelAllianceDetail.self());
                        }
                    }
                    NHotWheel.hide();
                break;
                
                case "onOutClanMember":
                    ArrayList mems = GlVar.getAlliance().members;
                    DBAllianceMember mem = null;
                    // Removes the first local member whose pid matches the target; the loop breaks
                    // right after Remove because the list was changed while iterating.
                    for (int i = 0; i < mems.Count; i++)
                    {
                        mem = (DBAllianceMember)mems[i];
                        if (mem.pid == this.allianceMemData.pid)
                        {
                            mems.Remove(mem);
                            break;
                        }
                    }
                    NPanelManager.hideTopPanel();
                    NHotWheel.hide();
                    break;
                
                case "onAllotClanPost":
                    // Mirrors the toggle sent by OnClickSetPost: post 1 becomes 2, 2 becomes 1,
                    // and other posts stay.
                    if (allianceMemData != null)
                    {
                        if (allianceMemData.post == 1)
                        {
                            allianceMemData.post = 2;
                        }
                        else if (allianceMemData.post == 2)
                        {
                            allianceMemData.post = 1;
                        }
                    }
                    NAlertTxt.add(Utl.getLocString("ProcSuccess"), Color.yellow, 1);
                    NPanelManager.hideTopPanel();
                    NHotWheel.hide();
                    break;
            }
        }   
        else
        {
            NHotWheel.hide();
        }   
    }
    
    /// <summary>
    /// Checks run in order and stop at the first failure. The island must have an alliance object,
    /// the player must have no alliance id, and 24 hours (86,400,000 ms) must have passed since
    /// leaving. Only an alliance target can be joined.
    /// </summary>
    private void OnClickJoin()
    {
        if (SIsland.self.alliance == null)
        {
            NAlertTxt.add(Utl.getLocString("error_-44"), Color.red, 1);
            return;
        }
        
        if (!string.IsNullOrEmpty(GlVar.getAlliance().id))
        {
            NAlertTxt.add(Utl.getLocString("error_-35"), Color.red, 1);
            return;
        }
        
        if (GlVar.islandInfor.leaveAllianceTime + 24.0 * 3600000 > Utl.nowMS())
        {
            NAlertTxt.add(Utl.getLocString("CannotJoinAlliance"), Color.red, 1);
            return;
        }
        
        if (allianceData != null)
        {
            NHotWheel.showImm();
            Net.joinInClan(allianceData.id);   
        }
    }
    
    /// <summary>
    /// A member target is visited as a player; an alliance target is requested by its id.
    /// </summary>
    private void OnClickVisit()
    {
        NHotWheel.showImm();
        if (allianceMemData != null)
        {
            Net.visitPlayer(allianceMemData.pid);
        }
        else if (allianceData != null)
        {
            Net.visitClan(allianceData.id);
        }
    }
    
    private void OnClickRemove()
    {
        // Removal goes through a confirm dialog, and doRemoveMem sends it only for a member
        // target.
        NPanelAlert.show(AlertSize.SmallAlert, 
                         Utl.getLocString("RemoveAllianceMemComfire"), 
                         new DelegateWithNoneParam(this.doRemoveMem),
                         true);
        
    }
    
    private void doRemoveMem()
    {
        if (allianceMemData != null)
        {
            NHotWheel.showImm();
            Net.rmAllianceMem(allianceMemData.pid);   
        }
    }
    
    private void OnClickSetPost()
    {
        NHotWheel.showImm();
        // Only posts 1 and 2 send a request.
        if (allianceMemData.post == 1)
        {
            Net.setAlliancePost(allianceMemData.pid, 2);
        } 
        else if (allianceMemData.post == 2)
        {
            Net.setAlliancePost(allianceMemData.pid, 1);
        }
    }
}
