/*
 * Builds the card detail popup. ShowCardDetail instantiates the detail prefab under the given
 * parent, raises its children's depth, then fills it through InitWithCardModel and InitYuanfenUi.
 * InitWithCardModel sets the localized headings, story and talent text, then the passive skill
 * rows and the active skill block, whose stats and cooldown reduction depend on the group passed
 * in. InitYuanfenUi pushes the lower content down to make room before listing the yuanfen
 * descriptions. ClickLocateInfo and OnClickHelp open help views through HelpCtrl.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LoadCardDetailInfo : Controller
{
    private CardModel cm;
    public UILabel storyTitle; 
    public UILabel Story;
    public UILabel Talent;
    public UILabel ActiveSkillName;
    public UILabel ActiveSkillDescription;
	public UILabel ativeSkillCd;
    public GameObject ativeSkillTexture;
	public const int kPassiveSkillNumber = 6;
	public List<GameObject> passiveSkillGo;
    public UILabel PassiveSkill;
    public UILabel ActiveSkill;
	
	public GameObject yuanfenAnchor;
	public GameObject downContents;
	
	private void InitWithCardModel(CardGroupModel group, CardModel cm)
    {
        storyTitle.text= Strings._(Strings.StoryTitle, true);
        PassiveSkill.text = Strings._(Strings.PassiveSkill, true);
        ActiveSkill.text = Strings._(Strings.ActiveSkill, true);
		Story.text = cm.describe;
		// Talent text is set only for the three listed kinds; any other kind leaves the label with
		// its prefab text.
		switch (cm.GetKindBig())
		{
		     case CardKindBig.Archer:
			    Talent.text = Strings._(Strings.ArcherTalent,true);
			    break;
		     case CardKindBig.Knight:
			    Talent.text = Strings._(Strings.KnightTalent,true);
			    break;
            case CardKindBig.Foot:
			    Talent.text = Strings._(Strings.FootmanTalent,true);
			    break;
             default:
				break;
		}
		SetpassiveSkillInfo(cm);
        SetActiveSkillInfo(group, cm);
    }
    public static void ShowCardDetail(CardGroupModel group, Transform parentTr, CardModel cm,int addDepth)
    {
        GameObject detail = GameObject.Instantiate(Resources.Load("ScenePrefabs/CardInfo/CardDetails")) as GameObject;
        Transform trans = detail.transform;
        trans.parent = parentTr;
        trans.localPosition = Vector3.zero;
        trans.localScale = Vector3.one;

		Common.AddDepthOfChilds(detail,addDepth);
        
        // The controller sits on a child of the prefab root, so it is looked up with
        // GetComponentInChildren rather than on detail itself.
        LoadCardDetailInfo loadCardDetailInfo = detail.GetComponentInChildren<LoadCardDetailInfo>();
        loadCardDetailInfo.InitWithCardModel(group, cm);
		
		//init yuanfen ui
        loadCardDetailInfo.InitYuanfenUi(cm);
    }
	
	private void InitYuanfenUi(CardModel cm)
	{
		Dictionary<int,YuanfenData> yuanfens			= cm.GetYuanfens();
		int yuanfenNumber						= yuanfens.Count;
		// With no entries the layout is left untouched and no list is shown.
		if (yuanfenNumber <= 0)
		{
			Debug.Log("没有缘分");
			return;
		}
		Vector3 posOld							= downContents.transform.localPosition;
        // The lower content moves down by a fixed 70 plus 55 per entry; for example 3 entries
        // shift it by 70 + 165 = 235 units.
        downContents.transform.localPosition 	= new Vector3(posOld.x,posOld.y-(70+55*yuanfenNumber),posOld.z);
		
		List<string> yuanfenDescriptions 		= new List<string>();
		foreach (KeyValuePair<int,YuanfenData> kvp in yuanfens) 
		{    
			yuanfenDescriptions.Add(kvp.Value.GetDesc());
		}
		
		YuanfenContentCtrl.Show(yuanfenAnchor.transform,yuanfenDescriptions);
	}
	
	private void ClickLocateInfo()
    {
        HelpCtrl.GetInstance(true, "ScenePrefabs/CardInfo/LocateTipInDetail", -1, 1f, true, string.Empty, 0f, 0f);
    }

    private void SetActiveSkillInfo(CardGroupModel group, CardModel cm)
    {
        // If the skill cannot be found, the active skill name, description, icon and cooldown all
        // keep their prefab contents.
        SkillInfo skillInfo = SkillSystem.GetInstance().querySkill(cm.active_skill, cm.active_skill_lv);
        if (skillInfo != null)
        {
            ActiveSkillName.text = skillInfo.skBase.Name;
			
            // Stats come from the group-aware getters, so the same card can produce a different
            // description in a different group.
            int hp = cm.GetHpWithGroup(group);
			
            int force = cm.GetForceWithGroup(group);
			
            int intell = cm.GetIntellWithGroup(group);
            ActiveSkillDescription.text = SkillSystem.CompoundSkillDescription(cm.name, hp, force, intell, skillInfo);
			
            TextureLoader.BeginLoad(ativeSkillTexture, "SkillIcons/" + skillInfo.skBase.sIcon + ".jpg");
			
			//initSkillCoolDown
			string cdAdd 			= string.Empty;
			float subCd				= cm.GetSubCd(group);
			// subCd is a fraction: 0.125 becomes (0.125*100).ToString("#0.0") = "12.5", so the "#"
			// placeholder is replaced by the base cooldown followed by "(-12.5%)", all wrapped in
			// green color tags; the base time itself is shown unreduced.
			if (subCd > 0)
			{
				cdAdd						= "(-"+(subCd*100f).ToString("#0.0")+"%)";
			    ativeSkillCd.text 			= Strings._(Strings.SkillCd,true).Replace("#","[00FF00]"+skillInfo.skBase.MaxCoolDownTime.ToString()+cdAdd+"[-]");
			}else{
			    ativeSkillCd.text 			= Strings._(Strings.SkillCd,true).Replace("#",skillInfo.skBase.MaxCoolDownTime.ToString());
			}
        }
    }
    private void SetpassiveSkillInfo(CardModel cm)
    {
		//show pasive skill
		int passiveStaticNumber			= 4;
		for (int i=0;i<passiveStaticNumber;i++)
		{
			GameObject skillTable			= GetChild(downContents,"passiveSkill/passiveskills/grid/Skill"+(i+1));
			skillTable.SetActive(true);
			// An entry with Id 0 keeps its row visible but leaves its texts and icon as they were.
			if (i < cm.passiveSkillsList.Count && cm.passiveSkillsList[i].Id == 0)
			{
				continue;
			}
			if (i < cm.passiveSkillsList.Count)
			{
				SetText(skillTable,"Tag",cm.passiveSkillsList[i].BaseModel.Name);
				SetText(skillTable,"Value",cm.passiveSkillsList[i].Describe);
				// passiveSkillGo is indexed by row, so it needs an icon object for every row that
				// has a skill.
				TextureLoader.BeginLoad(passiveSkillGo[i], "SkillIcons/" + cm.passiveSkillsList[i].BaseModel.sIcon + ".jpg");
			}
			else
			{
				// Rows past the end of the list show the unlock hint with "#" replaced by the
				// 1-based row number, so the fourth row shows 4.
				SetText(skillTable,"Value",Strings._(Strings.UnLockWhenRebirth,true).Replace("#",(i+1).ToString()));
				SetText(skillTable,"Tag",string.Empty);
			}
		}
	}
    private void OnClickHelp()
    {
        HelpCtrl.GetInstance(false, string.Empty, 1, 1f, true, string.Empty, 0f, 0f);
    }
}
