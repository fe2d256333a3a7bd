/*
 * Shows the player's own alliance: its name with attack and HP bonuses, description, flag, total
 * renown and a sorted member list. When the alliance id is empty or "0", only the no-alliance
 * label is shown. The player's post decides the labels and which actions a member click offers in
 * NPanelAllianceProc. Post 0 can edit the description and dismiss the alliance, while other posts
 * can only leave it.
 */
using System;
using System.Collections;
using SimpleFramework;
using UnityEngine;

public class NPanelAllianceMembers : NAbsPanel
{
    public UILabel LabelNoneAlliance;
    public GameObject ButtonEditDesc;
    public UILabel LabelName;
    public UILabel LabelAllianceDesc;
    public UILabel LabelAllianceProc;
    public UILabel lbXZ;
    public UISprite Sprite_flag;
    public UITable table;
            
    private int index = 1;
    public NPanelAllianceMembers() : base()
    {
    
    }
    
    public override void refreshPanel()
    {
        DBAlliance aliance = GlVar.getAlliance();
        if (string.IsNullOrEmpty(aliance.id) || aliance.id == "0")
        {
            NGUITools.SetActive(LabelNoneAlliance.gameObject, true);
            NGUITools.SetActive(table.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(LabelNoneAlliance.gameObject, false);
            NGUITools.SetActive(table.gameObject, true);
            // Post 0 is the only rank shown the edit button and the dismiss wording; posts 1 and
            // higher see the exit wording.
            if (aliance.post == 0)
            {
                LabelAllianceProc.text = Utl.getLocString("DismissAlliance");
                NGUITools.SetActive(ButtonEditDesc, true);
            }
            else if (aliance.post == 1)
            {
                LabelAllianceProc.text = Utl.getLocString("ExitAlliance");
                NGUITools.SetActive(ButtonEditDesc, false);
            }
            else
            {
                LabelAllianceProc.text = Utl.getLocString("ExitAlliance");
                NGUITools.SetActive(ButtonEditDesc, false);
            }
            
            LabelName.text = 
                PStr.begin().
                     a(aliance.name).
                     a(" [00ff00](").
                     a(Utl.getLocString("AddAttack")).
                     a(aliance.addAttack * aliance.eachAtt).
                     a("%  ").
                     a(Utl.getLocString("AddHP")).
                     a(aliance.addHP * aliance.eachHP).
                     a("%)[-]").
                     end();
            LabelAllianceDesc.text = aliance.desc;

            Sprite_flag.spriteName = "iconAlliance_" + aliance.flag;
            //shengwang

            ArrayList semember = new ArrayList();
            DBAllianceMember memdata = null;
            // Renown is totalled from renownAll of each non-null member through
            // DBUtl.getAllianceRenown; null entries are skipped.
            for (int i = 0; i < aliance.members.Count; i++)
            {
                memdata = (DBAllianceMember) aliance.members[i];
                if (memdata != null)
                {
                    semember.Add(memdata.renownAll);
                }
            }
            lbXZ.text = DBUtl.getAllianceRenown(semember).ToString();
            semember.Clear();
            semember = null;
            
            // index is reset before listing because initAllianceMem numbers cells by incrementing
            // it once per initialized cell. The list is sorted with AllianceMemSort(true) first,
            // so numbering follows that order.
            index = 1;
            aliance.members.Sort(new AllianceMemSort(true));
            resetList(table,
                      Utl.loadGobj("prefab/ui/cell/cellAllianceMember"), aliance.members,
                      typeof(NCellAllianceMember), new InitCellDelegate(this.initAllianceMem));

        }
    }
    
    private void initAllianceMem(GameObject go, object obj)
    {
        NCellAllianceMember cell = go.GetComponent<NCellAllianceMember>();
        cell.init(this.index, (DBAllianceMember)obj, new DelegateWithParam(this.onClickAllianceMem));
        this.index++;
    }
	
    private void onClickAllianceMem(object obj)
    {
        NCellAllianceMember cell = (NCellAllianceMember)obj;
        
        // Clicking your own row does nothing.
        if (cell.data.pid == GlVar.userInfor.uid)
        {
            return;   
        }
        
        // Options by viewer post and target post: viewer 0 on a non-0 target gets visit, remove
        // and set post; viewer 1 on a non-0 target gets visit and remove. Every other case,
        // including any post-0 target, gets visit only, and join is never offered here.
        if ((GlVar.getAlliance().post == 0) || (GlVar.getAlliance().post == 1))
        {
            if (cell.data.post != 0)
            {
                if (GlVar.getAlliance().post == 0)
                {
                    NPanelAllianceProc.self().init(cell.data, true, false, true, true);
                }
                else if (GlVar.getAlliance().post == 1)
                {
                    NPanelAllianceProc.self().init(cell.data, true, false, true, false);
                }
            } 
            else
            {
                NPanelAllianceProc.self().init(cell.data, true, false, false, false);
            }
        }
        else
            NPanelAllianceProc.self().init(cell.data, true, false, false, false);
        
        NPanelManager.showTopPanel(NPanelAllianceProc.self(), true, true);
    }
    public override void procNetwork(OnNetWorkData data){}
    
    private void OnClickEditDesc()
    {
        NPanelManager.showTopPanel(NPanelAllianceDescModify.self(), true, true);
    }
    
    private void OnClickButtonAllianceProc()
    {
        // Both branches confirm before calling exitAlliance; only the confirm text differs, with
        // post 0 getting the dismiss message.
        if (GlVar.getAlliance().post == 0)
        {
            NPanelAlert.show(AlertSize.SmallAlert, 
                             Utl.getLocString("DelAllianceComfire"), 
                             new DelegateWithNoneParam(this.exitAlliance),
                             true);
        }
        else
        {
            NPanelAlert.show(AlertSize.SmallAlert, 
                             Utl.getLocString("ExitAllianceComfire"), 
                             new DelegateWithNoneParam(this.exitAlliance),
                             true);
        }
        
    }
    
    private void exitAlliance()
    {
        // Sends the exit request for the current alliance id once the player confirms; this
        // panel's procNetwork does not act on the reply.
        NHotWheel.showImm();
        Net.exitClan(GlVar.getAlliance().id);
    }
}
