namespace BattleLogic
{
	/// <summary>
	/// The values of an affect in the skill table's older form: damage and healing parts, cooldown
	/// changes ("slot,percent") and a passive skill to give ("id,level"); "0" is none.
	/// </summary>
	public class SkillAffect
	{
		public bool dead;
		public int basehurt;
		public float basehurt_ratio;
		public float bh_force;
		public float bh_hp;
		public float bh_intel;
		public float bh_hitback;
		public float bh_suckhp;
		public int restore;
		public float res_ratio;
		public int atker_restore;
		public float atker_restoreratio;
		public float atker_addatk;
		public float atker_atkratio;
		public float dr_hit;
		public float dh_force;
		public float dh_hp;
		public float dh_intel;
		public string get_psk = "0";
		public string ds_addcd = "0";
		public string ds_subcd = "0";
	}
}
