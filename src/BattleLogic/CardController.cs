using System.Collections;
using UnityEngine;

namespace BattleLogic
{
	/// <summary>
	/// What happens to a card in battle: damage and healing, death and revival, and being moved.
	/// </summary>
	[RequireComponent(typeof(BattleCardModel))]
	public class CardController : MonoBehaviour
	{
		public delegate void OnArmyClearNegativeAffect(GameObject target);

		/// <summary>
		/// Raised when a card is cleansed of its negative effects.
		/// </summary>
		public static event OnArmyClearNegativeAffect ArmyClearNegativeAffect;

		public bool isRetreat;

		BattleCardModel Model
		{
			get { return GetComponent<BattleCardModel>(); }
		}

		/// <summary>
		/// The army manager of the field the card stands on.
		/// </summary>
		public ArmyManager Manager
		{
			get { return GetComponentInParentOf<ArmyManager>(); }
		}

		T GetComponentInParentOf<T>() where T : Component
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T found = t.GetComponent<T>();
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		/// <summary>
		/// Damage lowers health, the shield taking it first; skill damage is ignored by a card immune
		/// to it. A card at zero health is dead.
		/// </summary>
		public void OnDamageInput(GameObject attacker, int damage, DamageType type, bool isCrit)
		{
			BattleCardModel m = Model;
			if (m.PhysicalCondition == HealthState.Dead || (type != DamageType.Normal && m.IsImmuneSkillDamage))
			{
				return;
			}
			int absorbed = Mathf.Min(m.SheildValue, damage);
			m.SheildValue -= absorbed;
			m.HealthPoint = Mathf.Max(m.HealthPoint - (damage - absorbed), 0);
			if (m.HealthPoint == 0)
			{
				OnDeadEffectInput(attacker);
			}
		}

		/// <summary>
		/// Healing raises health up to its maximum, unless the card is dead or can't be healed.
		/// </summary>
		public void OnRecoverInput(int value, bool showNumber, bool isCrit)
		{
			BattleCardModel m = Model;
			if (m.PhysicalCondition == HealthState.Dead || m.IsForbidRecovered)
			{
				return;
			}
			m.HealthPoint = Mathf.Min(m.HealthPoint + value, m.MaxHealthPoint);
		}

		public void OnDeadEffectInput(GameObject killer)
		{
			Model.HealthPoint = 0;
			Model.PhysicalCondition = HealthState.Dead;
		}

		public void InstantKilled(GameObject killer, bool showEffect)
		{
			OnDeadEffectInput(killer);
		}

		/// <summary>
		/// A dead card stands up again with the health given, at most its maximum.
		/// </summary>
		public void Revive(int health)
		{
			Model.PhysicalCondition = HealthState.Alive;
			Model.HealthPoint = Mathf.Min(health, Model.MaxHealthPoint);
		}

		/// <summary>
		/// The card dies, dealing a share of its maximum health to every enemy within its reach.
		/// </summary>
		public void SelfExplode(float ratio)
		{
			int damage = (int)(Model.MaxHealthPoint * ratio);
			if (Manager != null)
			{
				foreach (CardController other in Manager.GetComponentsInChildren<CardController>())
				{
					BattleCardModel om = other.Model;
					if (om.Faction != Model.Faction && Vector3.Distance(om.Position, Model.Position) <= Model.BodyRange * 2f)
					{
						other.OnDamageInput(gameObject, damage, DamageType.SkillAffect, false);
					}
				}
			}
			InstantKilled(gameObject, true);
		}

		/// <summary>
		/// Removes the negative effects on the card.
		/// </summary>
		public void ClearNegtiveAffect()
		{
			if (ArmyClearNegativeAffect != null)
			{
				ArmyClearNegativeAffect(gameObject);
			}
		}

		public void Teleport(Vector3 destination)
		{
			transform.position = destination;
		}

		/// <summary>
		/// Goes to the point and comes back to the other after a second.
		/// </summary>
		public void TeleportAndReturn(Vector3 destination, Vector3 back)
		{
			Teleport(destination);
			StartCoroutine(ReturnLater(back));
		}

		IEnumerator ReturnLater(Vector3 back)
		{
			yield return new WaitForSeconds(1f);
			Teleport(back);
		}

		public void TeleportToEnemyCity()
		{
			BackToCity(BaseAI.GetOpponentFaction(Model.Faction));
		}

		/// <summary>
		/// Goes to the city gate of the side.
		/// </summary>
		public void BackToCity(CardFaction faction)
		{
			Teleport(Manager.GetCityGate(faction).transform.position);
		}

		public void ForceRetreat()
		{
			isRetreat = true;
		}

		public void ReleaseRetreat()
		{
			isRetreat = false;
		}

		/// <summary>
		/// A living card of the same side, or null.
		/// </summary>
		public GameObject GetAnyFriend()
		{
			foreach (CardController other in Manager.GetComponentsInChildren<CardController>())
			{
				if (other != this && other.Model.Faction == Model.Faction && other.Model.PhysicalCondition != HealthState.Dead)
				{
					return other.gameObject;
				}
			}
			return null;
		}
	}
}
