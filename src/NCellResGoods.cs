/*
 * Fills one resource-shop cell from a DBShopRes row and forwards clicks. init first checks monthly
 * items against the user's month-card end time and sets isHaveMonthGem. If a card is still active,
 * only the name and the card's end date are shown and the price and reward block is hidden.
 * Otherwise it fills the icon, price, reward amount and the two type sprites. OnClick passes the
 * cell itself to the stored callback, so the receiver can read data and isHaveMonthGem.
 */
using UnityEngine;

public class NCellResGoods : UIEventListener
{
    public UILabel LabelCost;
    public UILabel LabelName;
    public UILabel LabelRes;
    public UISprite Sprite_GoodsIcon;
    public UISprite Sprite_ResIcon;
    public UISprite Sprite_CostIcon;
    public GameObject content;
    public UILabel LabelMonthGoods;
    
    /// <summary>
    /// 回调
    /// </summary>
    private DelegateWithParam onClickCallback;
    
    /// <summary>
    /// 是否拥有月卡
    /// </summary>
    [HideInInspector]
    public bool isHaveMonthGem  = false;

    /// <summary>
    /// 数据
    /// </summary>
    public DBShopRes data;
        
    public void init(DBShopRes data, DelegateWithParam callback)
    {
        this.data = data;
        this.onClickCallback = callback;
        // Reset on every init so a cell set up earlier for an active card falls back to the
        // purchasable layout unless the check below sets it again.
        this.isHaveMonthGem = false;
        if (data.Monthly)
        {
            // monthGemEndTime is in milliseconds; multiplying by 10000 turns it into ticks, and the
            // 1970-01-01 offset (its ticks / 10000 = milliseconds) makes it a Unix-epoch time.
            System.DateTime endTime = new System.DateTime(GlVar.userInfor.monthGemEndTime * (long)10000);
            endTime = endTime.AddMilliseconds((double)new System.DateTime(1970, 1, 1, 0, 0, 0).Ticks / 10000);
            System.DateTime now = Utl.now();
            // Each date is packed as year*10000 + month*100 + day; months and days fit in two
            // digits, so integer order matches calendar order. The comparison is strict and
            // ignores time of day, so the card counts as owned only on days before its end day.
            if ((now.Year * 10000 + now.Month * 100 + now.Day) < (endTime.Year * 10000 + endTime.Month * 100 + endTime.Day))
            {
                isHaveMonthGem = true;
                LabelMonthGoods.text = PStr.begin().a(Utl.getLocString("HaveMonthGem")).a("\n").a(Utl.getLocString("EndTime")).a(DateEx.format(endTime, "yyyy-MM-dd")).end();               
            }            
        }

        // With an active card only the name and the card message are shown; icon, price and reward
        // sit under content, which is hidden.
        if (isHaveMonthGem)
        {
            LabelName.text = Utl.getLocString(data.NameKey);
            NGUITools.SetActive(content, false);
        }
        else
        {
            // Clears any card message an earlier init left on this label.
            LabelMonthGoods.text = "";
            NGUITools.SetActive(content, true);
            LabelName.text = Utl.getLocString(data.NameKey);
            Utl.setSpriteFit(Sprite_GoodsIcon, data.Icon, 100);
            // The displayed price is the localized "Cost" text, a space, then the numeric
            // CostResValue.
            string cost = data.CostResValue.ToString();
            cost = PStr.begin().a(Utl.getLocString("Cost")).a(" ").a(cost).end();
            LabelCost.text = cost;
            LabelRes.text = data.BuyResValue.ToString();
            // A BuyResType outside these five codes leaves Sprite_ResIcon with whatever sprite it
            // already had.
            if (data.BuyResType == "g")
            {
                Sprite_ResIcon.spriteName = "icon_iocn_jinbi";
            }
            else if (data.BuyResType == "o")
            {
                Sprite_ResIcon.spriteName = "icon_icon_shiyou";
            }
            else if (data.BuyResType == "c")
            {
                Sprite_ResIcon.spriteName = "icon_icon_zuanshi";
            }
            else if (data.BuyResType == "x")
            {
                Sprite_ResIcon.spriteName = "icon_xiangzi1";
            }
            else if (data.BuyResType == "b")
            {
                Sprite_ResIcon.spriteName = "icon_build";
            }

            // Cost icons are fitted at size 50, while the goods icon above uses 100; an unlisted
            // CostResType leaves the cost icon unchanged.
            if (data.CostResType == "c")
            {
                Utl.setSpriteFit(Sprite_CostIcon, "icon_icon_zuanshi", 50);
            }
            else if (data.CostResType == "rmb")
            {
                Utl.setSpriteFit(Sprite_CostIcon, "icon_yuan", 50);
            }
            else if (data.CostResType == "usd")
            {
                Utl.setSpriteFit(Sprite_CostIcon, "icon_yuanUsd", 50);
            }
            else if (data.CostResType == "91Dou")
            { 
                Sprite_CostIcon.spriteName = "icon_91dou";
                Utl.setSpriteFit(Sprite_CostIcon, "icon_91dou", 50);
            }
            else if (data.CostResType == "vnd")
            {
                Sprite_CostIcon.spriteName = "icon_vnd";
                Utl.setSpriteFit(Sprite_CostIcon, "icon_vnd", 50);
            }
            else if (data.CostResType == "dian")
            {
                Sprite_CostIcon.spriteName = "icon_dian";
                Utl.setSpriteFit(Sprite_CostIcon, "icon_dian", 50);
            }
        }
        
    }

    public void OnClick()
    {
        if (onClickCallback != null)
        {
            onClickCallback(this);
        }
    }
}
