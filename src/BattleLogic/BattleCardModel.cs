using System.Collections.Generic;
using DataResource;
using UnityEngine;

namespace BattleLogic
{
	/// <summary>
	/// A card's values in battle: the Normal ones it came with, the Real ones effects change, its
	/// health and the states effects put it in.
	/// </summary>
	public class BattleCardModel : MonoBehaviour
	{
		public CardFaction Faction;
		public CardAppearence Appearence = CardAppearence.Normal;
		public HealthState PhysicalCondition = HealthState.Alive;
		public GameObject Target;
		public float BodyRange = 1f;
		public float AtkCoolTime;

		public int HealthPoint;
		public int MaxHealthPoint;
		public int OriginalMaxHealthPoint;

		public int NormalStrength;
		public int NormalIntelligence;
		public float NormalAgile;
		public float NormalVolecity;
		public float NormalAttackRange;
		public float NormalCritTime;

		public int RealStrength;
		public int RealIntelligence;
		public float RealAgile;
		public float RealMoveSpeed;
		public float RealAttackRange;
		public float RealCritRate;
		public float RealCritTime;
		public float RealHitRate;
		public float RealDodgeRate;
		public float RealTenacity;
		public float RealArmor;
		public float RealSkillArmor;

		public int SheildValue;
		public int ExtraDamage;
		public float InjuriesRatio;
		public float VampireRatio;
		public float ReboundDamageRatio;
		public float ReboundSkillDamageRatio;
		public float AppendDamageHpRatio;
		public float AppendKnockbackDistance;
		public float RidiculeRange;
		public GameObject RidiculeTarget;

		public bool IsImprisoned;
		public bool IsInFear;
		public bool IsMute;
		public bool IsBlindness;
		public bool IsDizzness;
		public bool IsForbidAtk;
		public bool IsForbidRecovered;
		public bool IsInvisible;
		public bool IsInSheild;
		public bool IsInInjuries;
		public bool IsInstigated;
		public bool IsIgnoreCollision;
		public bool IsImmuneAttack;
		public bool IsImmuneNegativeEffect;
		public bool IsImmuneSkillDamage;
		public bool IsIssueExtraDamage;
		public bool IsAppendKnockback;
		public bool IsAppendIgnoreArmor;
		public bool IsAppendDamageRatioHP;
		public bool IsReboundDamage;
		public bool IsReboundSkill;
		public bool IsReboundSkillDamage;
		public bool IsRidicule;
		public bool IsRidiculed;
		public bool IsVampire;

		public List<PassiveSkillModel> ListPassiveSkills = new List<PassiveSkillModel>();

		public int Strength { get { return RealStrength; } }
		public int Intelligence { get { return RealIntelligence; } }
		public float CritRate { get { return RealCritRate; } }
		public float CritTime { get { return RealCritTime; } }
		public Vector3 Position { get { return transform.position; } }

		/// <summary>
		/// Red fights toward +x, blue toward -x.
		/// </summary>
		public Vector3 Forward { get { return Faction == CardFaction.Red ? Vector3.right : -Vector3.right; } }

		/// <summary>
		/// Charges to the marker and removes it.
		/// </summary>
		public void AffectInCharge(GameObject destination)
		{
			transform.position = destination.transform.position;
			Destroy(destination);
		}

		/// <summary>
		/// Pulled toward a point by the distance, not past it.
		/// </summary>
		public void Atracked(Vector3 from, float distance)
		{
			transform.position = Vector3.MoveTowards(transform.position, from, distance);
		}

		/// <summary>
		/// Pushed away from the attacker by the distance (along its back when there is none).
		/// </summary>
		public void KnockBack(GameObject attacker, float distance)
		{
			Vector3 away = attacker == null ? -Forward : (transform.position - attacker.transform.position).normalized;
			transform.position += away * distance;
		}

		/// <summary>
		/// Thrown back by the force and stunned while in the air.
		/// </summary>
		public void BlowFly(GameObject attacker, float force, float airTime)
		{
			KnockBack(attacker, force);
			IsDizzness = true;
			CancelInvoke("Land");
			Invoke("Land", airTime);
		}

		void Land()
		{
			IsDizzness = false;
		}

		public void ResetAtkCoolTime()
		{
			AtkCoolTime = 0f;
		}

		public void ChangeAttack(ChangeAttributeValueType type, float value)
		{
			RealStrength += type == ChangeAttributeValueType.AddValue ? (int)value : (int)(NormalStrength * value / 100f);
		}

		public void ChangeAttribute(ChangeAttributeType attribute, ChangeAttributeValueType type, float value)
		{
			int add = type == ChangeAttributeValueType.AddValue ? (int)value : (int)(OriginalMaxHealthPoint * value / 100f);
			MaxHealthPoint += add;
			HealthPoint = Mathf.Min(HealthPoint + add, MaxHealthPoint);
		}
	}
}
