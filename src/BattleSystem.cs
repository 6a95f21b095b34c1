/*
 * Keeps three battle settings as static properties stored as Cookie strings, with defaults for
 * keys never stored: side view, effects on and skill pause off.
 */
using UnityEngine;

public class BattleSystem : MonoBehaviour {

	#region 战斗视角

	public enum ViewPoint{
		FuShi,     //俯视
		CeShi      //侧视
	}

	public static ViewPoint viewPoint {
		get{
			if (!Cookie.Exist("ViewPoint")) {
				return ViewPoint.CeShi;
			}
			string viewStr = Cookie.Get("ViewPoint");
			// The view point is stored as its enum integer, and the bools are stored through
			// bool.ToString so bool.Parse can read them back.
			return (ViewPoint)(int.Parse(viewStr));
		}
		set{
			ViewPoint vp = value;
			Cookie.Set("ViewPoint", ((int)vp).ToString ());
		}
	}
	public static bool GameEffectCtrl {
		get{
			if (!Cookie.Exist("GameEffectCtrl")) {
				return true;
			}
			string GECStr = Cookie.Get("GameEffectCtrl");
			return bool.Parse(GECStr);
		}
		set{
            Cookie.Set("GameEffectCtrl", value.ToString());
		}
	}
	public static bool SkillPause {
		get {
			if (!Cookie.Exist("SkillPause")) {
				return false;
			}
			string skillPauseStr = Cookie.Get("SkillPause");
			return bool.Parse(skillPauseStr);
		}
		set {
            Cookie.Set("SkillPause", value.ToString());
		}
	}

	#endregion
}
