/// <summary>
/// Builds a passive skill from its id and level. It reads the raw entry from
/// CardModelManager.DicPassiveSkills, and SkillSystem derives the base skill, the target and self
/// affects, the trigger, the exchange flag, the process mode and the description.
/// </summary>
public class PassiveSkillModel
{
	public int Id;
	
	public int Lv;
	
	public string Describe;
	
	public float CooldownTimer;
	
	public SkillBase BaseModel;
	
	public PassiveSkillTrigger Trigger;
	
	public bool Exchangeable;
	
	public PassiveSkillProcessMode Mode;
	
	public System.Collections.Generic.List<NewSkillAffect> TargetAffects;
	
	public System.Collections.Generic.List<NewSkillAffect> SelfAffects;
	
	public PassiveSkillModel() : base()
	{
		this.InitPassiveSkillModel(0, 0);
	}
	
	public PassiveSkillModel(int id, int lv)
	{
		this.InitPassiveSkillModel(id, lv);
	}
	
	public void InitPassiveSkillModel(int id, int lv)
	{
		this.Id = id;
		this.Lv = lv;
		// Id 0 means no skill. An id missing from the table is logged and reset to 0, and the
		// other fields stay unset.
		if (this.Id == 0)
		{
			return;
		}
		if (!CardModelManager.DicPassiveSkills.ContainsKey(id.ToString()))

		{
			UnityEngine.Debug.LogError("!CardModelManager.DicPassiveSkills.ContainsKey(id.ToString()):" + id.ToString());
			this.Id = 0;
			return;
		}
		// SkillSystem overwrites these through ref; each defaults to "0" and is parsed as an int.
		// Exchangeable is true only for "1".
		string trigger = "0";
		string exchangeable = "0";
		string mode = "0";
		System.Collections.Generic.List<object> listArg = CardModelManager.DicPassiveSkills[this.Id.ToString()] as System.Collections.Generic.List<object>;

		this.BaseModel = SkillSystem.getSkillBasePassive(this.Id, this.Lv, listArg, ref exchangeable, ref trigger, ref mode);
		this.TargetAffects = SkillSystem.GetInstance().getNewSkillAffects(this.BaseModel, false);
		this.SelfAffects = SkillSystem.GetInstance().getNewSkillAffects(this.BaseModel, true);
		this.Trigger = (PassiveSkillTrigger)(int.Parse(trigger));
		this.Exchangeable = (int.Parse(exchangeable) == 1);
		this.Mode = (PassiveSkillProcessMode)(int.Parse(mode));
		this.Describe = SkillSystem.CompoundPassiveSkillDescription(this.BaseModel, this.TargetAffects, this.SelfAffects);
	}
}
