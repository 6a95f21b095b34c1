using UnityEngine;

namespace BattleLogic
{
	/// <summary>
	/// A card's active skill timer in battle: the skill is ready when CoolDownTimer reaches 0.
	/// </summary>
	public class SkillController : MonoBehaviour
	{
		public float MaxCoolDownTime = 10f;
		public float CoolDownTimer = 10f;

		void FixedUpdate()
		{
			if (!BattleFieldUIController.isPause && CoolDownTimer > 0)
			{
				CoolDownTimer = Mathf.Max(CoolDownTimer - Time.fixedDeltaTime, 0f);
			}
		}

		/// <summary>
		/// Changes the time left by a percent of the full cooldown (the skill slot is the card's one).
		/// </summary>
		public void TempChangeCoolDownTimer(int index, float percent)
		{
			CoolDownTimer = Mathf.Clamp(CoolDownTimer + MaxCoolDownTime * percent / 100f, 0f, MaxCoolDownTime);
		}
	}
}
