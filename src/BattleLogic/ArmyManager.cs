using UnityEngine;

namespace BattleLogic
{
	/// <summary>
	/// The armies on the field: the cards under it and each side's city gate.
	/// </summary>
	public class ArmyManager : MonoBehaviour
	{
		public GameObject redCityGate;
		public GameObject blueCityGate;

		/// <summary>
		/// A roll against a rate out of a scale: rate 30 of 100 hits three times in ten.
		/// </summary>
		public static bool IsHitByRate(float rate, int scale)
		{
			return Random.value * scale < rate;
		}

		public GameObject GetCityGate(CardFaction faction)
		{
			return faction == CardFaction.Red ? redCityGate : blueCityGate;
		}
	}
}
