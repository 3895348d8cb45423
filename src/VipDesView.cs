/*
 * Shows the membership tier screen: on open it fills the current and next tier labels, the
 * remaining top-up amount, and animates a progress bar toward the next tier. The previous and next
 * buttons then page a separate browsing tier between 1 and 9, and each page rebuilds the perk text
 * from BaseData config dictionaries. The screen parents itself under the UI camera in Awake, and
 * when disabled it tells the main panel to restore its right-side functions.
 */
using UnityEngine;
using _BaseData;

public class VipDesView : MonoBehaviour {
	public UIButton previousButton;
	public UIButton nextButton;
	public UILabel VipLvLabel;
	public UILabel ShowNextVipLabel;
	public UILabel ShowPreviousVipLabel;
	public UILabel privilegeLabel;
	public UISlider slider;
	public UILabel currentVipLabel;
	public UILabel nextVipLabel;
	public UILabel needRMBLabel;
	public UIButton closeButton;
	/// <summary>
	/// The tier being browsed, always kept between 1 and 9 and independent of the player's real
	/// tier.
	/// </summary>
	private int currentVipLv = 1;
	
	void Awake(){
		// Reparents under the UI camera and resets the local transform so the panel sits centred
		// at unit scale wherever it was spawned.
		gameObject.transform.parent = Globe.UICamera.transform;
		gameObject.transform.localPosition = Vector3.zero; 
		gameObject.transform.localScale = new Vector3(1f,1f,1f);
		gameObject.transform.localEulerAngles = new Vector3(0f,0f,0f);
	}
	
	// Use this for initialization
	void Start () {
		UIEventListener.Get(nextButton.gameObject).onClick += NextButtonClick;
		UIEventListener.Get(previousButton.gameObject).onClick += PreviousButtonClick;
		UIEventListener.Get(closeButton.gameObject).onClick += CloseButtonClick;
	}
	
	//关闭按钮
	private void CloseButtonClick(GameObject sender){
		Globe.MallPanel.SetActive(false);
		Globe.VipDesPanel.SetActive(false);
	}
	
	private void VipDesPanelOpen(){
		// Tier 0 has no page to browse, so browsing starts at tier 1.
		if(MainPlayer.mainPlayer.vip_level == 0){
			currentVipLv = 1;
		}else{
			currentVipLv = MainPlayer.mainPlayer.vip_level;
		}
		
		// Tier 9 is the top tier: there is no next tier to aim for, so the next-tier labels are
		// blanked and the bar fills completely.
		if(MainPlayer.mainPlayer.vip_level == 9){
			currentVipLabel.text = "VIP "+MainPlayer.mainPlayer.vip_level;			
			nextVipLabel.text = string.Empty;
			needRMBLabel.text = string.Empty;
			iTween.ValueTo(gameObject,iTween.Hash("from",0,"to",1,"time",0.3f,"onUpdate", "UpdateValueDisplay"));
		}else{
			currentVipLabel.text = "VIP "+MainPlayer.mainPlayer.vip_level;
			nextVipLabel.text = "VIP "+(MainPlayer.mainPlayer.vip_level+1);
			// Remaining amount is the next tier's need_rmb minus cost_rmb, e.g. 100 - 60 shows 40;
			// a zero or negative result is shown as 1 instead.
			if(BaseData.dict_vipPrivilegeConfig[MainPlayer.mainPlayer.vip_level+1].need_rmb - MainPlayer.mainPlayer.cost_rmb<=0){
				needRMBLabel.text = "再充值  [8dffff]"+1+"元[-]  即可成为";
			}else{
				needRMBLabel.text = "再充值  [8dffff]"+(BaseData.dict_vipPrivilegeConfig[MainPlayer.mainPlayer.vip_level+1].need_rmb - MainPlayer.mainPlayer.cost_rmb)+"元[-]  即可成为";
			}
			// Places the next-tier label 13 units beyond needRMBLabel's x plus width, so the
			// sentence and the tier name read as one line.
			nextVipLabel.transform.localPosition = new Vector3(needRMBLabel.transform.localPosition.x+needRMBLabel.width+13,nextVipLabel.transform.localPosition.y,0);
			// Animates the bar from 0 to cost_rmb divided by the next tier's need_rmb over 1
			// second, e.g. 60/100 gives 0.6; iTween calls UpdateValueDisplay by name, so renaming
			// that method stops the bar moving.
			iTween.ValueTo(gameObject,iTween.Hash("from",0,"to",(float)MainPlayer.mainPlayer.cost_rmb/(float)BaseData.dict_vipPrivilegeConfig[MainPlayer.mainPlayer.vip_level+1].need_rmb,"time",1,"onUpdate", "UpdateValueDisplay"));
		}
		
		ShowVip();
	}
	
	private void UpdateValueDisplay(float newScore)
    {
        slider.value = newScore;
    }
	
	private void NextButtonClick(GameObject sender){
		// Clamps at 9; ShowVip hides the next button at that point anyway.
		if(currentVipLv<9){
			currentVipLv++;
		}
		ShowVip();
	}
	
	private void PreviousButtonClick(GameObject sender){
		if(currentVipLv>1){
			currentVipLv--;
		}
		ShowVip();
	}
	
	private void ShowVip(){
		// At tier 1 and tier 9 the button that would leave the 1 to 9 range is hidden; both label
		// texts are still set below.
		if(currentVipLv == 1){
			ShowPreviousVipLabel.gameObject.SetActive(false);
			previousButton.gameObject.SetActive(false);
			ShowNextVipLabel.gameObject.SetActive(true);
			nextButton.gameObject.SetActive(true);
		}else if(currentVipLv == 9){
			ShowPreviousVipLabel.gameObject.SetActive(true);
			previousButton.gameObject.SetActive(true);
			ShowNextVipLabel.gameObject.SetActive(false);
			nextButton.gameObject.SetActive(false);
		}else{
			ShowPreviousVipLabel.gameObject.SetActive(true);
			previousButton.gameObject.SetActive(true);
			ShowNextVipLabel.gameObject.SetActive(true);
			nextButton.gameObject.SetActive(true);
		}
		VipLvLabel.text =  "[ffd800]VIP "+currentVipLv+"[-][fff5b5] 等级特权[-]";
		ShowNextVipLabel.text = "查看\n[ffd800]VIP"+(currentVipLv+1)+"[-]";
		ShowPreviousVipLabel.text = "查看\n[ffd800]VIP"+(currentVipLv-1)+"[-]";
		
		// Tier 1 lists its extra perks, tiers 2 to 4 add a line naming the tier below, and tiers 5
		// and up add a pet experience bonus of 10 times the tier, e.g. tier 6 shows 60%. Every
		// branch indexes the dictionaries directly, so a missing tier, item bag or item 231001
		// entry throws.
		if(currentVipLv == 1){
			privilegeLabel.text = "[67350b]累计充值[18414f]"+BaseData.dict_vipPrivilegeConfig[currentVipLv].need_rmb+"元[-]即可享受该级特权。"+"\n"
				+"每天可获得扫荡劵[18414f]"+BaseData.dict_vipItemBagConfig[BaseData.dict_vipPrivilegeConfig[currentVipLv].item_bag].itemAndCount[231001]+"[-]张"
				+"\n"+"每天可获得[18414f]"+BaseData.dict_vipItemBagConfig[BaseData.dict_vipPrivilegeConfig[currentVipLv].item_bag].accessory1+"金币[-]。"+"\n"
				+"每天可购买体力[18414f]"+BaseData.dict_vipPrivilegeConfig[currentVipLv].powerCount+"[-]次。"+"\n"
				+"每天可购买金币[18414f]"+BaseData.dict_vipPrivilegeConfig[currentVipLv].goldCount+"[-]次。"+"\n"
				+"每日签到指定日可获得[18414f]双倍[-]奖励。"+"\n"+"神秘商店永久存在。\n可跳过已通关副本。\n战斗可开启2倍加速。\n购买体力及金钱具更多得益。[-]";			
		}else if(currentVipLv<5){
			privilegeLabel.text = "[67350b]累计充值[18414f]"+BaseData.dict_vipPrivilegeConfig[currentVipLv].need_rmb+"元[-]即可享受该级特权。"+"\n"
				+"包含[18414f]VIP"+(BaseData.dict_vipPrivilegeConfig[currentVipLv].vip_lv-1)+"[-]等级所有特权。"+"\n"
				+"每天可获得扫荡劵[18414f]"+BaseData.dict_vipItemBagConfig[BaseData.dict_vipPrivilegeConfig[currentVipLv].item_bag].itemAndCount[231001]+"[-]张"
				+"\n"+"每天可获得[18414f]"+BaseData.dict_vipItemBagConfig[BaseData.dict_vipPrivilegeConfig[currentVipLv].item_bag].accessory1+"金币[-]。"+"\n"
				+"每天可购买体力[18414f]"+BaseData.dict_vipPrivilegeConfig[currentVipLv].powerCount+"[-]次。"+"\n"
				+"每天可购买金币[18414f]"+BaseData.dict_vipPrivilegeConfig[currentVipLv].goldCount+"[-]次。";
		}else{
			privilegeLabel.text = "[67350b]累计充值[18414f]"+BaseData.dict_vipPrivilegeConfig[currentVipLv].need_rmb+"元[-]即可享受该级特权。"+"\n"
				+"包含[18414f]VIP"+(BaseData.dict_vipPrivilegeConfig[currentVipLv].vip_lv-1)+"[-]等级所有特权。"+"\n"
				+"每天可获得扫荡劵[18414f]"+BaseData.dict_vipItemBagConfig[BaseData.dict_vipPrivilegeConfig[currentVipLv].item_bag].itemAndCount[231001]+"[-]张"
				+"\n"+"每天可获得[18414f]"+BaseData.dict_vipItemBagConfig[BaseData.dict_vipPrivilegeConfig[currentVipLv].item_bag].accessory1+"金币[-]。"+"\n"
				+"每天可购买体力[18414f]"+BaseData.dict_vipPrivilegeConfig[currentVipLv].powerCount+"[-]次。"+"\n"
				+"每天可购买金币[18414f]"+BaseData.dict_vipPrivilegeConfig[currentVipLv].goldCount+"[-]次。"+"\n"
				+"[1d4edd]副本宠物经验获益增加[-]"+"[fd0404]"+10*currentVipLv+"%[-]。"+"\n"+"战斗可开启3 倍加速。[-]";
		}
	}
	
	private void OnDisable(){
		// DontRequireReceiver keeps this from logging an error when nothing on the main panel
		// handles RightFunctionOpen.
		Globe.MainPanel.SendMessage("RightFunctionOpen",SendMessageOptions.DontRequireReceiver);
	}
	
}
