/*
 * Spell info popup: init loads a DBMagic row by GID and level, or takes one directly, and
 * refreshPanel fills the labels from it, so init must come first.
 */
using UnityEngine;

public class NPanelSkillInfor : NAbsPanel {
    public const string pName = "PanelSkillInfor";

    public UILabel LabelTitle;
    public UILabel LabelDesc;
    public UILabel costValue;
    public UILabel lbDamage;
    public UILabel DamageValue;
    public UILabel TimesName;
    public UILabel TimesValue;
    public GameObject Adds;
    public UILabel additionsValue;
    public UISprite Sprite_icon;

    private DBMagic data;

    public static NPanelSkillInfor self(){
        return NPanelManager.getPanel(pName) as NPanelSkillInfor;
    }

    public void init(int gid,int lev){
        data = DBCFMagic.getbyGIDAndLev(gid,lev);
    }

    public void init(DBMagic data){
        this.data = data;
    }

    public override void refreshPanel (){
        Sprite_icon.spriteName = "icon_" + data.Icon;
        LabelTitle.text = Utl.getLocString(data.NameKey) + Utl.getLocString("Lev") + data.Lev;
        LabelDesc.text = Utl.getLocString(data.DescKey);
        costValue.text = data.BuildCost.ToString();
        // Negative damage is a heal: the label switches to Cure and the value is shown without its
        // sign.
        if(data.Damage >= 0){
            lbDamage.text = Utl.getLocString("Damage");
        }else{
            lbDamage.text = Utl.getLocString("Cure");
        }
        DamageValue.text = Mathf.Abs(data.Damage).ToString();
        if(data.Time > 0){
            TimesName.text = Utl.getLocString("Duration");
            // Time is in milliseconds and integer-divided, e.g. 2500 becomes "2s". If neither Time
            // nor AttackNum is above 0, the labels keep their earlier text.
            TimesValue.text = (data.Time/1000) + "s";
        }else if(data.AttackNum > 0){
            TimesName.text = Utl.getLocString("MaxAttackNum");
            TimesValue.text = data.AttackNum.ToString();
        }
        // The extra speed and attack line is shown only for GID 3002.
        if(data.GID == 3002){
            NGUITools.SetActive(Adds,true);
            additionsValue.text = data.AddMoveSpeed + "%," + data.AddAttackPower + "%";
        }else{
            NGUITools.SetActive(Adds,false);
        }
    }

    public override void procNetwork (OnNetWorkData data){

    }
}
