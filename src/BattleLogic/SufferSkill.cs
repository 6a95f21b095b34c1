/*
 * Applies one skill effect from a caster card to a target card and keeps it running for its
 * duration. Caster and Target are set first, caching each card's controller, model and skill
 * controller. InitWithAffect then computes the effect value once and runs three passes on it: stat
 * changes, continuous status flags and one-off actions. While the effect lasts, FixedUpdate counts
 * down a one-second interval for periodic damage or healing and refreshes the status flags each
 * step. On expiry, target death, negative-effect immunity or an army-wide cleanse it undoes its
 * changes and returns the object to the pool. SufferAffect_old and the helpers it calls work from
 * the field-based SkillAffect model instead.
 */
using UnityEngine;

namespace BattleLogic{
    public class SufferSkill:MonoBehaviour {
        /// <summary>
        /// Seconds between periodic ticks; FixedUpdate resets _intervalTimer to this after each
        /// ProcessPeriodicAffect call.
        /// </summary>
        private const float _interval =1.0f;
        /// <summary>
        /// Field-based effect record read only by the old path (SufferAffect_old,
        /// ProcessTargetDead, ProcessTargetDamage, the recover and caster helpers, and the _old
        /// methods); InitWithAffect does not set it.
        /// </summary>
        private SkillAffect _affectModel=null;
        /// <summary>
        /// Effect record whose id selects the case in every id switch below and whose duration sets
        /// the lifetime; assigned in InitWithAffect.
        /// </summary>
        private NewSkillAffect _newAffectModel = null;
        /// <summary>
        /// Copied from the record; zero or below means a one-shot effect that is torn down right
        /// after InitWithAffect.
        /// </summary>
        private float _duration;

        private GameObject _target=null;
        private GameObject _caster=null;

        /// <summary>
        /// Components cached by the Target setter. They stay set after DestroyThisEffect nulls
        /// _target, so the removal methods test _target as well as _targetModel.
        /// </summary>
        private CardController _targetCtrl;
        private BattleCardModel _targetModel;
        private SkillController _targetSkillCtrl;
        /// <summary>
        /// Caster-side components cached by the Caster setter; _casterModel supplies crit,
        /// strength, intelligence and health for the caster-scaled cases.
        /// </summary>
        private CardController _casterCtrl;
        private BattleCardModel _casterModel;
        private SkillController _casterSkillCtrl;


        /// <summary>
        /// Seconds left before expiry; FixedUpdate subtracts fixedDeltaTime each step.
        /// </summary>
        private float _durationTimer;
        /// <summary>
        /// Seconds left before the next periodic tick, counted down in the same step as
        /// _durationTimer.
        /// </summary>
        private float _intervalTimer;

        /// <summary>
        /// Gate for FixedUpdate: set by InitWithAffect and cleared by expiry or DestroyThisEffect,
        /// so no ticks run before setup or after teardown has begun.
        /// </summary>
        private bool _isReady=false;
        /// <summary>
        /// Read in OnDisable together with _hasAddStatus to decide whether status flags still need
        /// clearing.
        /// </summary>
        private bool _hasRemoveStatus=false;

        //extra
        private bool _hasAddStatus=false;
        /// <summary>
        /// Effect strength computed once by SkillSystem.CalculateAffectValue in SufferAffect. The
        /// apply, periodic and remove paths all reuse it, so a flat stat change is taken back by
        /// exactly the amount added.
        /// </summary>
        private float _affectValue;

        /// <summary>
        /// Marks the effect as harmful; the harmful cases set it, and the chance-based ones only
        /// when their roll hits. FixedUpdate uses it to drop the effect once the target gains
        /// negative-effect immunity, HandleArmyClearNegativeAffect uses it to cleanse, and
        /// UpdateContinuousStatus uses it to decide whether to refresh fear, dizziness, instigation
        /// and blindness.
        /// </summary>
        private bool _isNegtiveAffect = false;
        private int _originalStrength;
        private int _originalIntelligence;
        private float _originalAgile;
        private float _originalMoveSpeed;
        private float _originalAttackRange;
        private float _originalCritRate;
        private float _originalHitRate;
        private float _originalTenacity;
        private float _originalDodgeRate;

        private float _destroyTime=0;


        /// <summary>
        /// Write-only; besides storing the object it caches the three components the effect methods
        /// use. Must be set before InitWithAffect, which refuses to run while _target or _caster is
        /// null.
        /// </summary>
        public GameObject Target{
            set{
                _target = value;
                _targetCtrl=_target.GetComponent<CardController>();
                _targetModel=_target.GetComponent<BattleCardModel>();
                _targetSkillCtrl=_target.GetComponent<SkillController>();
            }
        }

        /// <summary>
        /// Same caching as Target for the caster side.
        /// </summary>
        public GameObject Caster{
            set{
                _caster=value;
                _casterCtrl=_caster.GetComponent<CardController>();
                _casterModel=_caster.GetComponent<BattleCardModel>();
                _casterSkillCtrl=_caster.GetComponent<SkillController>();
            }
        }

        /// <summary>
        /// Entry point once Caster and Target are set. With either missing it only logs a warning
        /// and leaves _isReady false, so FixedUpdate stays idle.
        /// </summary>
        public void InitWithAffect(NewSkillAffect affect){ 
            if(_caster==null || _target==null)
            {
                Debug.LogWarning("Warning: No caster or target when suffer skill affect");
                return;
            }

            _newAffectModel = affect;

            _duration=affect.duration;
            // _isReady is set before SufferAffect because a case there may call DestroyThisEffect,
            // which clears it again; the timers below are still assigned in that case but
            // FixedUpdate then does nothing.
            _isReady=true;
            SufferAffect();
            // A duration of zero or less makes this a one-shot: all work already happened in
            // SufferAffect and the object returns to the pool after one second.
            // RemoveChangeTargetAttribute is not called on this path, so stat changes from such an
            // effect remain on the target.
            if(_duration<=0.0f)
            {
                DestroyThisEffect(1.0f); 
            }
            else{
                // Example: duration 3 gives three seconds of life, with the first periodic tick
                // one _interval (1 second) after setup; the instant part has already run.
                _durationTimer = _duration;
                _intervalTimer = _interval;
            }

        }

        /// <summary>
        /// Crit roll used by the old path: when ArmyManager.IsHitByRate hits with the caster's
        /// CritRate against 100, damage grows by the CritTime fraction. Example: 100 base with
        /// CritTime 0.5 becomes 150 on a crit and stays 100 otherwise; the result is truncated to
        /// int.
        /// </summary>
        private int SkillDamage(float baseDamage)
        {
            float damage=baseDamage;
            float critRate =_casterModel.CritRate;
            if(ArmyManager.IsHitByRate(critRate,100))
            {
                damage*=1+_casterModel.CritTime;
            }
            return (int)damage;
        }

        /// <summary>
        /// Healing counterpart of SkillDamage; on a crit the amount is multiplied by CritTime
        /// directly, so 100 with CritTime 1.5 gives 150 and with CritTime 0.5 gives 50.
        /// </summary>
        private int SkillRecover(float baseRecover)
        {
            float recover=baseRecover;
            float critRate=_casterModel.CritRate;
            if(ArmyManager.IsHitByRate(critRate,100))
            {
                recover*=_casterModel.CritTime;
            }
            return (int)recover;
        }

        /// <summary>
        /// Old-path death check: when the record's dead flag is set it passes the caster to
        /// OnDeadEffectInput and returns true, which makes SufferAffect_old skip all damage, stat,
        /// status and target healing work.
        /// </summary>
        private bool ProcessTargetDead()
        {
            if(_affectModel.dead)
            {
                _targetCtrl.OnDeadEffectInput(_caster);
                return true;
            }
            return false;
        }

        /// <summary>
        /// One-time actions keyed by effect id, run once from SufferAffect after the stat and
        /// status passes. _affectValue is read as a flat amount, a fraction of some stat, a
        /// distance or a percent chance depending on the case; ids with no case fall to default and
        /// do nothing. A return inside a case ends the method, which here has the same effect as
        /// break.
        /// </summary>
        private void ProcessInstantAffect()
        {
            switch(_newAffectModel.id)
            {
            //精神恢复
            case 62:
            case 85:
                {
                    // Flat heal of the affect value, truncated; every heal call in this class
                    // passes the same two boolean arguments.
                    _targetCtrl.OnRecoverInput((int)_affectValue,true,false); 
                    break;
                }
            //体力恢复
            case 63:
                {
                    // Fraction of maximum HP: max 1000 with value 0.2 heals 200.
                    float recoverHP=_targetModel.MaxHealthPoint*_affectValue;
                    _targetCtrl.OnRecoverInput((int)recoverHP,true,false);
                    break;
                } 

            //法术伤害 
            case 64:
            {
                // Flat damage. 155 deals the same amount as RealSkillDamage, and the strength pair
                // 65/156 and intelligence pair 66/157 split by damage type the same way.
                _targetCtrl.OnDamageInput(_caster,(int)_affectValue,DamageType.SkillAffect,false); 
                break;
            }
             case 155:
            {
                _targetCtrl.OnDamageInput(_caster, (int)_affectValue, DamageType.RealSkillDamage, false);
                break;
            }
            case 95:
            {
                // Scales with the target's current HP, so it shrinks as the target is hurt: 600 HP
                // at 0.1 deals 60.
                int extraDamage=(int)(_targetModel.HealthPoint*_affectValue);
                _targetCtrl.OnDamageInput(_caster,extraDamage,DamageType.SkillAffect,false); 
                break;
            } 
            //力量相关伤害
            case 65:
            {
                // Scales with the caster's Strength: 200 Strength at 1.5 deals 300.
                float damageByStrength=_casterModel.Strength*_affectValue;
                _targetCtrl.OnDamageInput(_caster,(int)damageByStrength,DamageType.SkillAffect,false); 
                break;
            }
			case 156:
            {
                float damageByStrength=_casterModel.Strength*_affectValue;
                _targetCtrl.OnDamageInput(_caster,(int)damageByStrength,DamageType.RealSkillDamage, false); 
                break;
            }
            //智力相关伤害
            case 66:
            {
                float damageByInt=_casterModel.Intelligence*_affectValue;
                _targetCtrl.OnDamageInput(_caster,(int)damageByInt,DamageType.SkillAffect,false); 
                break;
            }
			case 157:
            {
                float damageByInt=_casterModel.Intelligence*_affectValue;
				_targetCtrl.OnDamageInput(_caster,(int)damageByInt,DamageType.RealSkillDamage, false); 
                break;
            }

            //吸血
            case 67:
            {
                // Drain: the target takes the full amount and the caster heals half of it, so 80
                // damage heals 40.
                _targetCtrl.OnDamageInput(_caster,(int)_affectValue,DamageType.SkillAffect,false); 
                _casterCtrl.OnRecoverInput((int)(_affectValue*0.5),true,false); 
                break;
            }

            //清除负面状态
            case 68:
            {
                // The value is a percent chance; on a hit the target controller's
                // ClearNegtiveAffect runs, otherwise nothing happens.
                if(ArmyManager.IsHitByRate(_affectValue,100))
                {
                    _targetCtrl.ClearNegtiveAffect(); 
                } 
                break;
            }

            //位移
            case 69:
            {
                // Imprisoned targets are not moved.
                if(_targetModel.IsImprisoned)
                { 
                    return;
                }

                // The push is expressed as a charge toward a helper object placed _affectValue
                // units along the target's normalized facing: at (0,0,0) facing +z with value 5
                // the point is (0,0,5).
                GameObject target=new GameObject("DummyChargeTarget");
                target.transform.position=_targetModel.Position+_targetModel.Forward.normalized*_affectValue;
                _targetModel.AffectInCharge(target);



                break;
            }
            //近身闪现
            case 70:
            {
                // Random point in a square centred on the target whose side is BodyRange on x and
                // z; BodyRange 4 gives offsets between -2 and 2. The caster, not the target,
                // teleports there.
                Vector3 rndOffset=new Vector3(Random.Range(-_targetModel.BodyRange/2.0f,_targetModel.BodyRange/2.0f),0 ,Random.Range(-_targetModel.BodyRange/2.0f,_targetModel.BodyRange/2.0f));
                Vector3 destination=_targetModel.Position+rndOffset;

                _casterCtrl.Teleport(destination);
                break;
            }
            //对换位置
            case 96:
            {
                // The target's position is saved first and the caster's position is read before
                // the caster moves, so each ends up on the other's former spot.
                Vector3 dest1=_target.transform.position;
                _targetCtrl.Teleport(_casterModel.Position); 
                _casterCtrl.Teleport(dest1);
                break;
            }

            //击飞
            case 71:
            {
                // Knockback with the caster as source and _affectValue as amount; unlike 162 it is
                // not blocked by imprisonment.
                _targetModel.KnockBack(_caster,_affectValue);
                break;
            }

			case 162:
            {
				if(_targetModel.IsImprisoned)
				{
					return;
				}

				// The source is the caster's current Target rather than the caster itself, and
				// imprisoned targets are skipped.
				_targetModel.KnockBack(_casterModel.Target,_affectValue);
                 
                break;
            }

			//投掷主将
            case 72:
            {
                // BlowFly with the caster, the affect value and a fixed 0.5 as third argument.
                _targetModel.BlowFly(_caster,_affectValue, 0.5f);
                break;
            }

            //复活
            case 73:
            {
                // Both revive cases do nothing while the target carries the forbid-recover flag
                // that effect 74 sets. 73 revives with a fraction of max HP (1000 at 0.3 gives
                // 300); 111 revives with a flat amount.
                if(_targetModel.IsForbidRecovered)
                {
                    return;
                }
                int recoverHealth=(int)(_targetModel.MaxHealthPoint*_affectValue);
                _targetCtrl.Revive(recoverHealth); 
                break;
            }
            case 111:
            {
                if(_targetModel.IsForbidRecovered)
                {
                    return;
                }
                
                _targetCtrl.Revive((int)_affectValue); 
                break;
            }

            //鼓舞
            case 75:
            case 115:
            {
                // Sets Strength outright from the normal value instead of adding: NormalStrength
                // 100 at 0.2 gives 120, replacing any bonus already held in RealStrength.
                _targetModel.RealStrength=(int)(_targetModel.NormalStrength*(1+_affectValue));
                break;
            }
            case 169:
            {
                // Move-speed version of the same overwrite, cast to int: NormalVolecity 3.5 at 0.5
                // gives 5.
                _targetModel.RealMoveSpeed=(int)(_targetModel.NormalVolecity*(1+_affectValue));
                break;
            }
            //血量成长 ok
            case 76:
            case 117:
            {
                // Max HP is rebuilt from OriginalMaxHealthPoint each time, so repeats do not
                // stack: original 1000 at 0.1 sets max 1100 and heals the 100 added.
                float addHp=_targetModel.OriginalMaxHealthPoint*_affectValue;
                _targetModel.MaxHealthPoint=_targetModel.OriginalMaxHealthPoint+(int)addHp;
                _targetCtrl.OnRecoverInput((int)addHp,true,false);
                break;
            }

            //智力成长 ok
            case 79:
            case 116:
            {
                // Intelligence overwrite following the same pattern as 75/115.
                _targetModel.RealIntelligence=(int)(_targetModel.NormalIntelligence*(1+_affectValue));
                break;
            }
            //最大生命百分比伤害
            case 80:
            {
                // Percent of the target's max HP as damage: 2000 at 0.05 deals 100.
                int addHp=(int)(_targetModel.MaxHealthPoint*_affectValue);
                _targetCtrl.OnDamageInput(_caster,addHp,DamageType.SkillAffect,false);
                break;
            }

            //自身已损失生命百分比受到伤害
            case 81:
            {
                // Scales with HP already lost: max 1000, current 400, value 0.5 deals 300.
                int substractHp=(int)((_targetModel.MaxHealthPoint-_targetModel.HealthPoint)*_affectValue);
                _targetCtrl.OnDamageInput(_caster,substractHp,DamageType.SkillAffect,false);
                break;
            }

            //自身已损失生命百分比恢复HP

            case 83:
            {
                // Heal form of the lost-HP rule: the same numbers restore 300.
                int recoverHp=(int)((_targetModel.MaxHealthPoint-_targetModel.HealthPoint)*_affectValue);
                _targetCtrl.OnRecoverInput(recoverHp,true,false);
                break;
            }

            //最大生命值比例恢复生命值
            case 145:
            {
                int recoverHp=(int)(_targetModel.MaxHealthPoint*_affectValue);
                _targetCtrl.OnRecoverInput(recoverHp,true,false);
                break;
            }

            //智力恢复生命值
            case 84:
            {
                // Heal scaled by the target's own Intelligence, not the caster's.
                int recoverHp=(int)(_targetModel.Intelligence*_affectValue);
                _targetCtrl.OnRecoverInput(recoverHp,true,false);
                break;
            }

            //回城部队
            case 91:
            {
                // Sends the target to its own faction's city unless imprisoned; 154 passes the
                // opposing faction from BaseAI.GetOpponentFaction instead.
                if(_targetModel.IsImprisoned)
                {
                    return;
                }

                _targetCtrl.BackToCity(_targetModel.Faction);
                 
                break;
            }

			case 154:
            {
				if(_targetModel.IsImprisoned)
				{
					return;
				}

				_targetCtrl.BackToCity(BaseAI.GetOpponentFaction(_targetModel.Faction));

                break;
            }

            //回复该技能的冷却 ok
            case 99:
            {
                // Flat one second off the target's skill cooldown; _affectValue is not read here.
                _targetSkillCtrl.CoolDownTimer-=1.0f;
                break;
            }

            case 132:
            {
                // Fraction of the maximum cooldown: max 10 at 0.3 removes 3 seconds.
                _targetSkillCtrl.CoolDownTimer-=_targetSkillCtrl.MaxCoolDownTime*_affectValue; 
                break;
            }

            //自爆
            case 103:
            {
                _targetCtrl.SelfExplode(_affectValue);
                break;
            }
            
            //自身生命对target造成伤害
            case 104:
            {
                // Scales with the caster's current HP (143 uses caster max HP): caster at 800 HP
                // with 0.25 deals 200.
                int casterHp=(int)(_casterModel.HealthPoint*_affectValue);
                _targetCtrl.OnDamageInput(_caster, casterHp, DamageType.SkillAffect, false);
                break;
            }

			case 143:
            {
                int casterMaxHp=(int)(_casterModel.MaxHealthPoint*_affectValue);
                _targetCtrl.OnDamageInput(_caster, casterMaxHp, DamageType.SkillAffect, false);
                break;
            }

            //换面板 ok
            case 112:
            {
                // The swap happens only when the target's Strength exceeds both of the caster's
                // stats; then both stat pairs are exchanged through the Real setters. Target
                // 300/100 against caster 200/250 swaps; a target with 200 Strength does not.
                int tStrength=_targetModel.Strength;
                int tIntelligence=_targetModel.Intelligence;
                int tMax=Mathf.Max(tStrength,tIntelligence);
               
                int cStrength=_casterModel.Strength;
                int cIntelligence=_casterModel.Intelligence;
                int cMax=Mathf.Max(cStrength,cIntelligence);

                if(tStrength>cMax)
                { 
                    _targetModel.RealStrength=_casterModel.Strength;
                    _targetModel.RealIntelligence=_casterModel.Intelligence;

                    _casterModel.RealStrength=tStrength;
                    _casterModel.RealIntelligence=tIntelligence;
                }
                break;
            }
            //直接回城地方基地 ok
            case 114:
            {
                _targetCtrl.TeleportToEnemyCity();
                break;
            }


            //根据力量造成伤害
            case 119:
            {
                // Unlike 65 and 66, cases 119 and 120 scale with the target's own stats.
                float damageByStrength=_targetModel.Strength*_affectValue;
                _targetCtrl.OnDamageInput(_caster,(int)damageByStrength,DamageType.SkillAffect,false); 
                break;
            }

            //根据智力造成伤害
            case 120:
            {
                float damageByInt=_targetModel.Intelligence*_affectValue;
                _targetCtrl.OnDamageInput(_caster,(int)damageByInt,DamageType.SkillAffect,false); 
                break;
            }
            //目标点瞬移，原地点然后瞬间归位
            case 121:
            {
                // Skipped when the caster is imprisoned; otherwise the caster goes to the target's
                // position and back to the position it holds now.
                if(_casterModel.IsImprisoned)
                {
                    break;
                }
                _casterCtrl.TeleportAndReturn(_targetModel.Position,_casterModel.Position);
                break;
            }

            //斩杀
            case 147:
            {
                // Execute: the ratio uses float division, so 150 of 1000 gives 0.15, which is
                // below 0.2 and kills instantly; a ratio equal to the value does not.
                float hpRation=_targetModel.HealthPoint/(float)_targetModel.MaxHealthPoint;
                if(hpRation<_affectValue)
                {
                    _targetCtrl.InstantKilled(_caster,false);
                }
                break;
            }
            case 150:
            {
                _targetModel.Atracked(_casterModel.Position,_affectValue);
                break;
            }
			case 166:
			{
				// Only when the caster has less HP: target 900, caster 400, value 0.2 deals 100.
				int targetHealthPoint = _targetModel.HealthPoint;
				int casterHealthPoint=_casterModel.HealthPoint;
				if(casterHealthPoint<targetHealthPoint)
				{
					int damage=(int)((targetHealthPoint-casterHealthPoint)*_affectValue);
					_targetCtrl.OnDamageInput(_caster,damage,DamageType.SkillAffect,false);
				}
				break;
			}
			case 167:
			{
                // BigBoss appearance is excluded. When the target has more HP, the caster takes
                // the target's HP capped at its own max and the target gets the caster's old HP:
                // target 800, caster 300 with max 500 leaves caster 500 and target 300.
                if(_targetModel.Appearence == DataResource.CardAppearence.BigBoss)
                {
                    break;
                }
				int targetHealthPoint = _targetModel.HealthPoint;
				int casterHealthPoint=_casterModel.HealthPoint;
				if( targetHealthPoint>casterHealthPoint)
				{
					int casterCurHp=targetHealthPoint;
					if(casterCurHp>_casterModel.MaxHealthPoint)
					{
						casterCurHp=_casterModel.MaxHealthPoint;
					}
					_casterModel.HealthPoint=casterCurHp;
					_targetModel.HealthPoint=casterHealthPoint;
				}
				break;
			}
            default:
            {
                break;
            }

            }
        }

        /// <summary>
        /// Old path: sums a flat hurt with percentages of the target's current HP and the caster's
        /// Strength, max HP and Intelligence (each divided by 100). It deals the sum as one hit if
        /// non-zero and returns it for ProcessCasterRecover. Example: basehurt 50 plus
        /// basehurt_ratio 10 on 800 HP gives 130.
        /// </summary>
        private int ProcessTargetDamage()
        {
            int damage=0;
            if(_affectModel.basehurt!=0)
            {
                damage+=_affectModel.basehurt;
            }

            if(_affectModel.basehurt_ratio!=0)
            {
                damage+=(int)(_targetModel.HealthPoint*_affectModel.basehurt_ratio/100);
            }

            if(_affectModel.bh_force!=0)
            {
                damage+=(int)(_casterModel.Strength*_affectModel.bh_force/100);
            }

            if(_affectModel.bh_hp!=0)
            {
                damage+=(int)(_casterModel.MaxHealthPoint*_affectModel.bh_hp/100);
            }

            if(_affectModel.bh_intel!=0)
            {
                damage+=(int)(_casterModel.Intelligence*_affectModel.bh_intel/100);
            }

            if(damage!=0)
            {
                _targetCtrl.OnDamageInput(_caster,damage,DamageType.SkillAffect,false);

            }
            return damage;
        }

        /// <summary>
        /// Caster healing for the old path: bh_suckhp is a percent of the damage just dealt (130 at
        /// 20 gives 26), plus a flat and a max-HP percent restore, applied as one heal if non-zero.
        /// </summary>
        private void ProcessCasterRecover(int damage)
        {
            int restore=0;
            if(_affectModel.bh_suckhp!=0)
            {
                restore+=(int)(damage*_affectModel.bh_suckhp/100);
            }
            if(_affectModel.atker_restore!=0)
            {
                restore+=_affectModel.atker_restore;
            }
            if(_affectModel.atker_restoreratio!=0)
            {
                restore+=(int)(_casterModel.MaxHealthPoint*_affectModel.atker_restoreratio/100);
            }
            if(restore!=0)
            {
                _casterCtrl.OnRecoverInput(restore,true,false);

            }
        }

        /// <summary>
        /// Target heal for the old path: flat restore plus res_ratio percent of target max HP (1000
        /// at 5 gives 50), applied once if non-zero.
        /// </summary>
        private void ProcessTargetRecover()
        {
            int restore=0;
            if(_affectModel.restore!=0)
            {
                restore+=_affectModel.restore;
            }

            if(_affectModel.res_ratio!=0)
            {
                restore+=(int)(_targetModel.MaxHealthPoint*_affectModel.res_ratio/100);
            }

            if(restore!=0)
            {
                _targetCtrl.OnRecoverInput(restore,true,false);
            }
        }

        /// <summary>
        /// Caster buffs for the old path through ChangeAttack and ChangeAttribute with flat and
        /// percent kinds. The atker_restore fields also feed ProcessCasterRecover, so on this path
        /// they both heal and raise max HP.
        /// </summary>
        private void ProcessChangeCasterAttribute()
        {
            if(_affectModel.atker_addatk!=0)
            {
                _casterModel.ChangeAttack(ChangeAttributeValueType.AddValue,_affectModel.atker_addatk);
            }

            if(_affectModel.atker_atkratio!=0)
            {
                _casterModel.ChangeAttack(ChangeAttributeValueType.AddPercent,_affectModel.atker_atkratio);
            }

            if(_affectModel.atker_restore!=0)
            {
                _casterModel.ChangeAttribute(ChangeAttributeType.MaxHp,ChangeAttributeValueType.AddValue,_affectModel.atker_restore);
            }

            if(_affectModel.atker_restoreratio!=0)
            {
                _casterModel.ChangeAttribute(ChangeAttributeType.MaxHp,ChangeAttributeValueType.AddPercent,_affectModel.atker_restoreratio);
            }
        }

        /// <summary>
        /// Stat changes keyed by effect id, case for case the mirror of RemoveChangeTargetAttribute
        /// with the same _affectValue. Flat cases use the value as is; percentage cases multiply a
        /// Normal base, so NormalStrength 100 at 0.15 adds 15. Ids 29 to 49 are the reductions and
        /// mark the effect negative; 98 raises attack range without doing so.
        /// </summary>
        private void ProcessChangeTargetAttribute()
        { 
            float affectValue=_affectValue;
            switch(_newAffectModel.id)
            {
            //力量
            case 1:
            case 106:
            {
                // The int cast truncates, and the removal side truncates the same way, so a value
                // of 2.7 adds 2 and later takes 2 away.
                _targetModel.RealStrength+=(int)affectValue;
                break;
            }
            //力量百分比
            case 2:
            case 107:
            {
                // NormalStrength 105 at 0.1 adds 10, since 10.5 is truncated.
                _targetModel.RealStrength+=(int)(_targetModel.NormalStrength*affectValue);
                break;
            }
            //智力
            case 3:
            case 108:
            { 
                _targetModel.RealIntelligence+=(int)affectValue;
                break;
            }
            //智力百分比
            case 4:
            case 109:
            {
                _targetModel.RealIntelligence+=(int)(_targetModel.NormalIntelligence*affectValue);
                break;
            }
            //敏捷
            case 5:
            { 
                _targetModel.RealAgile+=_targetModel.NormalAgile*affectValue;
                break;
            }
            //命中率
            case 6:
            { 
                _targetModel.RealHitRate+=affectValue;
                break;
            }
            //闪避
            case 7:
            { 
                _targetModel.RealDodgeRate+=affectValue;
                break;
            }
            //暴击比
            case 8:
            case 11:
            case 14:
            case 17:
            {
                _targetModel.RealCritRate+=affectValue;
                break;
            }
            //暴击学性
            case 9:
            case 12:
            case 15:
            case 18:
            {
                // Crit time grows by a fraction of its normal value, not by a flat amount.
                _targetModel.RealCritTime+=_targetModel.NormalCritTime*affectValue;
                break;
            }
            //韧性
            case 10:
            case 13:
            case 16:
            case 19:
            {
                _targetModel.RealTenacity+=affectValue;
                break;
            }
            //护甲
            case 21:
            { 
                _targetModel.RealArmor+=affectValue;
                break;
            }
            case 118:
            { 
                _targetModel.RealSkillArmor+=affectValue;
                break;
            }
            //移动速度
            case 22:
            {
                // Move speed change is a fraction of NormalVolecity: 4 at 0.25 adds 1.
                _targetModel.RealMoveSpeed+=_targetModel.NormalVolecity*affectValue; 
                break;
            }

            //力量负数
            case 29:
            {
                _isNegtiveAffect=true;
                _targetModel.RealStrength-=(int)affectValue;

                break;
            }
            //力量负数百分比
            case 30:
            {
                _isNegtiveAffect=true;
                int value=(int)(_targetModel.NormalStrength*affectValue);
                _targetModel.RealStrength-=value;
                break;
            }
            //智力负数
            case 31:
            {
                _isNegtiveAffect=true;
                _targetModel.RealIntelligence-=(int)affectValue;
                break;
            }
            //智力负数百分比
            case 32:
            {
                _isNegtiveAffect=true;
                _targetModel.RealIntelligence-=(int)(_targetModel.NormalIntelligence*affectValue);
                break;
            }
            //敏捷负数
            case 33:
            {
                _isNegtiveAffect=true;
                _targetModel.RealAgile-=_targetModel.NormalAgile*affectValue;
                break;
            }
            //命中率负数
            case 34:
            { 
                _isNegtiveAffect=true;
                _targetModel.RealHitRate-=affectValue;
                break;
            }
            //闪避负数
            case 35:
            { 
                _isNegtiveAffect=true;
                _targetModel.RealDodgeRate-=affectValue;
                break;
            }
            //暴击比负数
            case 36:
            case 39:
            case 42:
            case 45:
            {
                _isNegtiveAffect=true;
                _targetModel.RealCritRate-=affectValue;
                break;
            }
            //暴击性负数
            case 37:
            case 40:
            case 43:
            case 46:
            {
                _isNegtiveAffect=true;
                _targetModel.RealCritTime-=_targetModel.NormalCritTime*affectValue;
                break;
            }
            //韧性负数
            case 38:
            case 41:
            case 44:
            case 47:
            {
                _isNegtiveAffect=true;
                _targetModel.RealTenacity-=affectValue;
                break;
            }
            //护甲负数
            case 48:
            { 
                _isNegtiveAffect=true;
                _targetModel.RealArmor-=affectValue;
                break;
            }
            //移动速度负数
            case 49:
            { 
                _isNegtiveAffect=true;
                _targetModel.RealMoveSpeed-=_targetModel.NormalVolecity*affectValue;
                break;
            }
            case 98:
            { 
                _targetModel.RealAttackRange+=_targetModel.NormalAttackRange*affectValue;
                break;
            }
            default:
            {
                break;
            }
        }
			 
        }

        /// <summary>
        /// Undo of ProcessChangeTargetAttribute, called on expiry, immunity and army cleanse.
        /// Percentage cases recompute from the Normal base at removal time, so the net change is
        /// zero only if that base did not move in between. Logs an error and does nothing without a
        /// target.
        /// </summary>
        private void RemoveChangeTargetAttribute()
        {
            if(_target==null || _targetModel==null)
            {
                Debug.LogError("Error: No target to reset attribution");
                return;
            }
            float affectValue=_affectValue;
            switch(_newAffectModel.id)
            {
            //力量
            case 1:
            case 106:
            {
                _targetModel.RealStrength-=(int)affectValue;
                break;
            }
            //力量百分比
            case 2:
            case 107:
            {
                _targetModel.RealStrength-=(int)(_targetModel.NormalStrength*affectValue);
                break;
            }
            //智力
            case 3:
            case 108:
            {
                _targetModel.RealIntelligence-=(int)affectValue;
                break;
            }
            //智力百分比
            case 4:
            case 109:
            {
                _targetModel.RealIntelligence-=(int)(_targetModel.NormalIntelligence*affectValue);
                break;
            }
            //敏捷
            case 5:
            { 
                _targetModel.RealAgile-=_targetModel.NormalAgile*affectValue;
                break;
            }
            //命中率
            case 6:
            { 
                _targetModel.RealHitRate-=affectValue;
                break;
            }
            //闪避
            case 7:
            { 
                _targetModel.RealDodgeRate-=affectValue;
                break;
            }
            //暴击比
            case 8:
            case 11:
            case 14:
            case 17:

            {
                _targetModel.RealCritRate-=affectValue;
                break;
            }
            //暴击学性
            case 9:
            case 12:
            case 15:
            case 18:
            {
                _targetModel.RealCritTime-=_targetModel.NormalCritTime*affectValue;
                break;
            }
            //韧性
            case 10:
            case 13:
            case 16:
            case 19:
            {
                _targetModel.RealTenacity-=affectValue;
                break;
            }
            //护甲
            case 21:
            { 
                _targetModel.RealArmor-=affectValue;
                break;
            }
            case 118:
            { 
                _targetModel.RealSkillArmor-=affectValue;
                break;
            }
            //移动速度
            case 22:
            {
                _targetModel.RealMoveSpeed-=_targetModel.NormalVolecity*affectValue; 
                break;
            }

            //力量负数
            case 29:
            {
                _targetModel.RealStrength+=(int)affectValue;

                break;
            }
            //力量负数百分比
            case 30:
            {
                int value=(int)(_targetModel.NormalStrength*affectValue);
                _targetModel.RealStrength+=value;
                break;
            }
            //智力负数
            case 31:
            {
                _targetModel.RealIntelligence+=(int)affectValue;
                break;
            }
            //智力负数百分比
            case 32:
            {
                _targetModel.RealIntelligence+=(int)(_targetModel.NormalIntelligence*affectValue);
                break;
            }
            //敏捷负数
            case 33:
            {
                _targetModel.RealAgile+=_targetModel.NormalAgile*affectValue;
                break;
            }
            //命中率负数
            case 34:
            { 
                _targetModel.RealHitRate+=affectValue;
                break;
            }
            //闪避负数
            case 35:
            { 
                _targetModel.RealDodgeRate+=affectValue;
                break;
            }
            //暴击比负数
            case 36:
            case 39:
            case 42:
            case 45:
            {
                _targetModel.RealCritRate+=affectValue;
                break;
            }
            //暴击性负数
            case 37:
            case 40:
            case 43:
            case 46:
            {
                _targetModel.RealCritTime+=_targetModel.NormalCritTime*affectValue;
                break;
            }
            //韧性负数
            case 38:
            case 41:
            case 44:
            case 47:
            {
                _targetModel.RealTenacity+=affectValue;
                break;
            }
            //护甲负数
            case 48:
            { 
                _targetModel.RealArmor+=affectValue;
                break;
            }
            //移动速度负数
            case 49:
            { 
                _targetModel.RealMoveSpeed+=_targetModel.NormalVolecity*affectValue;
                break;
            }
            case 98:
            { 
                _targetModel.RealAttackRange-=_targetModel.NormalAttackRange*affectValue;
                break;
            }
            default:
            {
                break;
            }
        }
			 
        }

        /// <summary>
        /// Old-path extras read from string fields where "0" means unset and other values are
        /// comma-separated integer pairs. get_psk gives an id and level for a passive skill,
        /// ds_addcd and ds_subcd give an index and percent for a cooldown change (the sub form
        /// negates both), and bh_hitback knocks back by a fixed 15 and resets the attack cooldown.
        /// </summary>
        private void ProcessChangeTargetAttribute_old()
        {
            if(_affectModel.get_psk!="0")
            {
                string[] temp = _affectModel.get_psk.Split(new char[]{','});
                int id=int.Parse(temp[0]);
                int level=int.Parse(temp[1]);
                // Only the first passive with a matching id is removed before the new one is
                // appended, so re-applying an id replaces its earlier level.
                for (int i = 0; i < _targetModel.ListPassiveSkills.Count; i++)
                {
                    if (_targetModel.ListPassiveSkills[i].Id == id)
                    {
                        _targetModel.ListPassiveSkills.RemoveAt(i); 
                        break;
                    }
                }
                _targetModel.ListPassiveSkills.Add(new PassiveSkillModel(id, level)); 
            }

            //冷却的增减直接修改skillcontroller里面的冷却时间，可能不好，先不管
            if(_affectModel.ds_addcd!="0")
            {
                string[] temp = _affectModel.ds_addcd.Split(new char[]{','});
                int index=int.Parse(temp[0]);
                int perc=int.Parse(temp[1]);
                _targetSkillCtrl.TempChangeCoolDownTimer(index,perc);
            }

            if(_affectModel.ds_subcd!="0")
            {
                string[] temp = _affectModel.ds_subcd.Split(new char[]{','});
                int index=int.Parse(temp[0]);
                int perc=int.Parse(temp[1]);
                _targetSkillCtrl.TempChangeCoolDownTimer(index*-1,perc*-1);
            }

            if(_affectModel.bh_hitback!=0)
            {
                _targetModel.KnockBack(_caster,15);
                _targetModel.ResetAtkCoolTime();
            }
        }


        /// <summary>
        /// Sets per-target flags and parameters for lasting effects, once at setup. Chance-based
        /// cases roll _affectValue as a percent and call DestroyThisEffect on a miss, ending the
        /// effect before it starts; 77 and 78 do the same when the unit they depend on is dead,
        /// while 149 just does nothing on a miss. Flags set here are refreshed by
        /// UpdateContinuousStatus and cleared by ProcessRemoveContinuousStatus.
        /// </summary>
        private void ProcessAddContinuousStatus()
        {
            switch(_newAffectModel.id)
            {
            //增加伤害
            case 23:
            {
                // Flag plus amount; only the flag is refreshed each step, the amount stays as set
                // here.
                _targetModel.IsIssueExtraDamage=true;
                _targetModel.ExtraDamage=(int)_affectValue;
                break;
            }
            //击退
            case 24:
            {
                // Knockback distance carried on the target model along with the flag.
                _targetModel.IsAppendKnockback=true;
                _targetModel.AppendKnockbackDistance=_affectValue;
                break;
            }
            //增加无视护甲
            case 25:
            {
                _targetModel.IsAppendIgnoreArmor=true;
                break;
            }
			case 163:
			{
				_targetModel.IsAppendDamageRatioHP=true;
				_targetModel.AppendDamageHpRatio=_affectValue;
				break;
			}
            //禁锢 ok
            case 50:
            {
                _isNegtiveAffect=true;
                _targetModel.IsImprisoned=true;
                break;
            }
            case 92:
            {
                _targetModel.IsImprisoned=true;
                break;
            }
            //恐惧 ok
            case 51:
            {
                // Fear marks the effect negative only on a hit; UpdateContinuousStatus refreshes
                // the fear flag only when that mark is set.
                if(ArmyManager.IsHitByRate(_affectValue,100))
                {
                    _isNegtiveAffect=true;
                    _targetModel.IsInFear=true; 
                }else
                {
                    DestroyThisEffect();
                }
                break;
            }
            //沉默 ok
            case 52:
            {
                _isNegtiveAffect=true;
                _targetModel.IsForbidAtk=true;
			break;
            }
            // The 92, 93 and 94 variants set the same flags as 50, 52 and 53 without marking the
            // effect negative, so immunity and army cleanse leave them in place.
            case 93:
            {
                _targetModel.IsForbidAtk=true;
			break;
            }
            //禁音 ok
            case 53:
            {
                _isNegtiveAffect=true;
                _targetModel.IsMute=true;
			break;
            }
            case 94:
            {
                _targetModel.IsMute=true;
			break;
            }
            //隐形
            case 57:
            {
                _targetModel.IsInvisible=true;
                break;
            }
            //护盾，看做一种特殊的免疫伤害，伤害为免疫了多少伤害
            case 58:
            {
                _targetModel.IsInSheild=true;
                // Shield amount as an int; UpdateContinuousStatus ends the effect once SheildValue
                // is zero or less.
                _targetModel.SheildValue=(int)_affectValue;
                break;
            }
		case 59:
            {
                _targetModel.IsInSheild=true;
                // Sized from the caster's max HP: 2000 at 0.25 gives 500.
                _targetModel.SheildValue=(int)(_casterModel.MaxHealthPoint*_affectValue);
                break;
            }

            //反血
            case 60:
            {
                _targetModel.IsVampire=true;
                _targetModel.VampireRatio=_affectValue;
                break;
            }
            //反伤
            case 61:
            {
                _targetModel.IsReboundDamage=true;
                _targetModel.ReboundDamageRatio=_affectValue;
                break;
            }
            //禁止恢复，将来考虑加进awarkmessage里 ok
            case 74:
            {
                _targetModel.IsForbidRecovered=true;
                break;
            }
            //嘲讽
            case 77:
            {
                // The taunt only takes if the caster is alive; the taunted target is pointed at
                // the caster.
                if(_casterModel.PhysicalCondition!=HealthState.Dead)
                { 
                    _isNegtiveAffect=true;
                    _targetModel.RidiculeTarget=_caster;
                    //process in update
                    _targetModel.IsRidiculed=true;
                }else
                {
                    DestroyThisEffect();
                }
                break;
            }
            //something hader to deal with
            case 78:
            {
                if(_targetModel.PhysicalCondition!=HealthState.Dead)
                { 
                    _targetModel.IsRidicule=true;
                    _targetModel.RidiculeRange=_affectValue;
                }else
                {
                    DestroyThisEffect();
                }
                break;
            }
            //重伤
            case 90:
            case 164:
            {
                _isNegtiveAffect=true;
                _targetModel.IsInInjuries=true;
                _targetModel.InjuriesRatio=_affectValue;
                break;
            }

            //迫降,覆盖移动
            case 97:
            {
                // Counted as negative only when caster and target are on different factions, so a
                // forced retreat on an ally survives immunity and army cleanse.
                if(_casterModel.Faction!=_targetModel.Faction)
                {
                    _isNegtiveAffect=true;
                }
                _targetCtrl.ForceRetreat();
                break;
            }
            //攻击免疫
            case 100:
            {
                if(ArmyManager.IsHitByRate(_affectValue,100))
                {
                    _targetModel.IsImmuneAttack=true;
                }else
                {
                    DestroyThisEffect();
                }
                break;
            }
            //技能免疫
            case 101:
            {
                if(ArmyManager.IsHitByRate(_affectValue,100))
                {
                    _targetModel.IsImmuneSkillDamage=true;
                }else
                {
                    DestroyThisEffect();
                }
                break;
            }
            //免疫
            case 102:
            {
                if(ArmyManager.IsHitByRate(_affectValue,100))
                {
                    _targetModel.IsImmuneNegativeEffect=true;
                    // Gaining negative immunity also clears what is already present; other running
                    // effects marked negative then end themselves in their own FixedUpdate.
                    _targetCtrl.ClearNegtiveAffect();
                }else
                {
                    DestroyThisEffect();
                }
                break;
            }
			//攻击免疫
			case 151:
			{
				_targetModel.IsImmuneAttack=true;
				break;
			}
			//技能免疫
			case 152:
			{
				_targetModel.IsImmuneSkillDamage=true;
				break;
			}
			//免疫
			case 153:
			{
				_targetModel.IsImmuneNegativeEffect=true;
				_targetCtrl.ClearNegtiveAffect();
				break;
			}
            //沁怒
            case 105:
            {
                // Reverse of 77: here the caster is made to focus the target.
                _casterModel.RidiculeTarget=_target;
                //process in update
                _casterModel.IsRidiculed=true;
                break;
            }
            //眩晕
            case 110:
            {
                if(ArmyManager.IsHitByRate(_affectValue,100))
                {
                    _isNegtiveAffect=true;
                    _targetModel.IsDizzness=true;
                }else
                {
                    DestroyThisEffect();
                }
                break;
            }
			case 168:
			{
				int targetHealthPoint = _targetModel.HealthPoint;
				int casterHealthPoint = _casterModel.HealthPoint;
				// Dizziness needs both the target holding more HP than the caster and a hit on the
				// roll; the roll is only made when the HP test passes. 165 uses the same test for
				// blindness.
				if( targetHealthPoint > casterHealthPoint && ArmyManager.IsHitByRate(_affectValue,100))
				{
                    _isNegtiveAffect=true;
                    _targetModel.IsDizzness=true;
                }else
                {
                    DestroyThisEffect();
                }
				break;
			}
            //sui_ji_yin_fa_zhan_dou
            case 149:
            {
                if(ArmyManager.IsHitByRate(_affectValue,100))
                {
                    _isNegtiveAffect=true;
                     //handle when target dead
                      
                    GameObject teamMember=_targetCtrl.GetAnyFriend();
                    // Forced focus goes to any friend of the target, or to its own faction's city
                    // gate when none is found.
                    if(teamMember!=null)
                    {
                    _targetModel.RidiculeTarget=teamMember;
                    }
                    else
                    {
                    _targetModel.RidiculeTarget=_targetCtrl.Manager.GetCityGate(_targetModel.Faction);
                    }
                    _targetModel.IsRidiculed=true;
                }
                break;
            }

            //煽动
            case 113:
            {
                _isNegtiveAffect=true;
                _targetModel.IsInstigated=true;
                break;
            }
            //技能反射伤害
            case 122:
            {
                _targetModel.IsReboundSkillDamage=true;
                _targetModel.ReboundSkillDamageRatio=_affectValue;
                break;
            }
            //穿墙
            case 123:
            {
                _targetModel.IsIgnoreCollision=true;
                break;
            }

            //反弹技能
            case 148:
            {
                if(ArmyManager.IsHitByRate(_affectValue,100))
                {
                    _targetModel.IsReboundSkill=true;
                }else
                {
                    DestroyThisEffect();
                }
                break;
            }
			case 165:
			{
			    int targetHealthPoint = _targetModel.HealthPoint;
                int casterHealthPoint = _casterModel.HealthPoint;
                if( targetHealthPoint > casterHealthPoint&& ArmyManager.IsHitByRate(_affectValue,100))
                {
                    _isNegtiveAffect=true;
                    _targetModel.IsBlindness=true;
                }else
                {
                    DestroyThisEffect();
                }
			    break;
			}
            default:
            { 
                break;
            }
        }
        }
         
        /// <summary>
        /// Runs every fixed step while the effect lasts. It re-sets this effect's flags so that one
        /// cleared by another effect's removal comes back, and checks end conditions such as a
        /// spent shield or a missing or dead taunter. Ends the effect if the target model is gone.
        /// </summary>
        private void UpdateContinuousStatus()
        {
            if(_targetModel==null)
            {
                DestroyThisEffect();
                return;
            }
            switch(_newAffectModel.id)
            {
            //增加伤害
            case 23:
            {
                _targetModel.IsIssueExtraDamage=true;
                break;
            }
            //击退
            case 24:
            {
                _targetModel.IsAppendKnockback=true;
                break;
            }
            //增加无视护甲
            case 25:
            {
                _targetModel.IsAppendIgnoreArmor=true;
                break;
            }
			case 163:
			{
				_targetModel.IsAppendDamageRatioHP=true;
				break;
			}
            //禁锢
            case 50:
            case 92:
            {
                _targetModel.IsImprisoned=true;
                break;
            }
            //恐惧
            case 51:
            {
                // Refreshed only when the setup roll hit.
                if(_isNegtiveAffect)
                {
                    _targetModel.IsInFear=true;
                }
                break;
            }
            //沉默 
            case 52:
            case 93:
            {
                _targetModel.IsForbidAtk=true;
                break;
            }
            //禁音 
            case 53:
            case 94:
            {
                _targetModel.IsMute=true;
                break;
            }
            //隐形
            case 57:
            {
                _targetModel.IsInvisible=true;
                break;
            }
            //护盾，看做一种特殊的免疫伤害 
			case 58:
		    case 59:
            {
                // The shield ends itself when its amount is used up.
                if(_targetModel.SheildValue<=0)
                {
                    _targetModel.IsInSheild=false;
                    DestroyThisEffect();
                }else
                {
                    _targetModel.IsInSheild=true;
                }
                
                break;
            }
            //反血 
            case 60:
            {
                _targetModel.IsVampire=true;
                break;
            }
            //反伤
            case 61:
            {
                _targetModel.IsReboundDamage=true;
                break;
            }
            //禁止恢复，将来考虑加进awarkmessage里
            case 74:
            {
                _targetModel.IsForbidRecovered=true;
                break;
            }
            //嘲讽
            case 77:
            {
                // The taunt ends when the taunter object is gone or dead.
                GameObject target=_targetModel.RidiculeTarget;
                if(target==null)
                {
                    _targetModel.IsRidiculed=false;
                    DestroyThisEffect();
                }else
                {
                    BattleCardModel targetModel=target.GetComponent<BattleCardModel>();
                    if(targetModel.PhysicalCondition==HealthState.Dead)
                    { 
                        _targetModel.IsRidiculed=false;
                        DestroyThisEffect();
                    }else
                    {
                        _targetModel.IsRidiculed=true;
                    }
                }
                break;
            }
            case 78:
            {
                // Follows the target's life each step without ending the effect.
                if(_targetModel.PhysicalCondition!=HealthState.Dead)
                { 
                    _targetModel.IsRidicule=true;
                }else
                {
                    _targetModel.IsRidicule=false;
                }
                break;
            }
            //重伤
            case 90:
            case 164:
            {
                _targetModel.IsInInjuries=true;
                break;
            }
            //迫降,覆盖移动
            case 97:
            {
                _targetCtrl.ForceRetreat();
                break;
            }
            //攻击免疫
            case 100:
            case 151:
            {
                _targetModel.IsImmuneAttack=true;
                break;
            }
            //技能免疫
            case 101:
            case 152:
            {
                _targetModel.IsImmuneSkillDamage=true;
                break;
            }
            //免疫
            case 102:
            case 153:
            {
                _targetModel.IsImmuneNegativeEffect=true;
                _targetCtrl.ClearNegtiveAffect();
                break;
            }
            //沁怒
            case 105:
            { 
                // The caster's flag follows whether the target is alive; the effect itself is not
                // ended here.
                BattleCardModel targetModel=_target.GetComponent<BattleCardModel>();
                if(targetModel.PhysicalCondition==HealthState.Dead)
                {
                    if(_casterModel!=null)
                    { 
                        _casterModel.IsRidiculed=false; 
                    }
                }else
                {
                    if(_casterModel!=null)
                    { 
                        _casterModel.IsRidiculed=true; 
                    }
                }
                break;
            }
            //眩晕
			case 168:
            case 110:
            {
                if(_isNegtiveAffect)
                {
                    _targetModel.IsDizzness=true;
                }
                break;
            }
            //sui_ji_yin_fa_zhan_dou
            case 149:
            {
                if(_targetModel.IsRidiculed)
                {
                    // Clears the forced focus once the chosen unit is dead; the effect keeps
                    // running until expiry.
                    BattleCardModel targetModel=_targetModel.RidiculeTarget.GetComponent<BattleCardModel>();
                    if(targetModel && targetModel.PhysicalCondition==HealthState.Dead)
                    {
                        _targetModel.IsRidiculed=false;
                    }
                }
                break;
            }
            //煽动
            case 113:
            {
                if(_isNegtiveAffect)
                {
                    _targetModel.IsInstigated=true;
                }
                break;
            }
            //技能反射伤害
            case 122:
            {
                _targetModel.IsReboundSkillDamage=true;
                break;
            }
            //穿墙
            case 123:
            {
                _targetModel.IsIgnoreCollision=true;
                break;
            }
            //反弹技能
            case 148:
            {
                _targetModel.IsReboundSkill=true;
                break;
            }
			case 165:
            {
                if(_isNegtiveAffect)
                {
                    _targetModel.IsBlindness=true;
                }
                break;
            }
            default:
            { 
                break;
            }
            }
             
        }

        /// <summary>
        /// Clears the flags ProcessAddContinuousStatus set for this id. Flags are plain booleans on
        /// the target, so ending one effect clears them even while another effect of the same kind
        /// runs; that effect's UpdateContinuousStatus sets them again on the next step. Logs an
        /// error without a target, which is the case once DestroyThisEffect has nulled _target.
        /// </summary>
        private void ProcessRemoveContinuousStatus()
        {
            if(_target==null || _targetModel==null)
            {
                Debug.LogError("Error:No target for remove status!"); 
                return;
            }
            switch(_newAffectModel.id)
            {
            //增加伤害
            case 23:
            {
                _targetModel.IsIssueExtraDamage=false;
                break;
            }
            //击退
            case 24:
            {
                _targetModel.IsAppendKnockback=false;
                break;
            }
            //增加无视护甲
            case 25:
            {
                _targetModel.IsAppendIgnoreArmor=false;
                break;
            }
			case 163:
			{
				_targetModel.IsAppendDamageRatioHP=false;
				break;
			}
            //禁锢
            case 50:
            case 92:
            {
                _targetModel.IsImprisoned=false;
                break;
            }
            //恐惧
            case 51:
            {
                _targetModel.IsInFear=false;
                break;
            }
            //沉默 
            case 52: 
			case 93:
            {
                _targetModel.IsForbidAtk=false;
                break;
            }
            //禁音 
            case 53:
            case 94:
            {
                _targetModel.IsMute=false;
                break;
            }
            //隐形
            case 57:
            {
                _targetModel.IsInvisible=false;
                break;
            }
            //护盾，看做一种特殊的免疫伤害
            case 58:
            case 59:
            {
                _targetModel.IsInSheild=false;
                break;
            }
            //反血 
            case 60:
            {
                _targetModel.IsVampire=false;
                break;
            }
            //反伤
            case 61:
            {
                _targetModel.IsReboundDamage=false;
                break;
            }
            //禁止恢复，将来考虑加进awarkmessage里
            case 74:
            {
                _targetModel.IsForbidRecovered=false;
                break;
            }
            //嘲讽
            case 77:
            {
                _targetModel.IsRidiculed=false;
                break;
            }
            //something hader to deal with
            case 78:
            {
                _targetModel.IsRidicule=false;
                break;
            }
            //重伤
            case 90:
            case 164:
            {
                _targetModel.IsInInjuries=false;
                break;
            }

            //迫降,覆盖移动
            case 97:
            {
                // Forced retreat is undone through the controller rather than a flag.
                _targetCtrl.ReleaseRetreat();
                break;
            }
            //攻击免疫
            case 100:
            case 151:
            {
                _targetModel.IsImmuneAttack=false;
                break;
            }
            //技能免疫
            case 101:
            case 152:
            {
                _targetModel.IsImmuneSkillDamage=false;
                break;
            }
            //免疫
            case 102:
            case 153:
            {
                _targetModel.IsImmuneNegativeEffect=false;
                break;
            }
            //沁怒
            case 105:
            {
                if(_caster!=null)
                { 
                    _casterModel.IsRidiculed=false;
                }
                break;
            }
            //眩晕
			case 168:
            case 110:
            {
                _targetModel.IsDizzness=false;
                break;
            }
            //sui_ji_yin_fa_zhan_dou
            case 149:
            {
                // Also drops the chosen focus object.
                _targetModel.IsRidiculed=false;
                _targetModel.RidiculeTarget=null;
                break;
            }
            //煽动
            case 113:
            {
                _targetModel.IsInstigated=false;
                break;
            }
            //技能反射伤害
            case 122:
            {
                _targetModel.IsReboundSkillDamage=false;
                break;
            }
            //穿墙
            case 123:
            {
                _targetModel.IsIgnoreCollision=false;
                break;
            }
            //反弹技能
            case 148:
            {
                _targetModel.IsReboundSkill=false;
                break;
            }
			case 165:
            {
                _targetModel.IsBlindness=false;
                break;
            }
            default:
            { 
                break;
            }
            } 
        }

        /// <summary>
        /// On disable it removes statuses only when _hasAddStatus is set and _hasRemoveStatus is
        /// not. It always unsubscribes the static army-cleanse event, so a pooled object enabled
        /// again does not receive it twice.
        /// </summary>
        void OnDisable() {
            if(_hasAddStatus && !_hasRemoveStatus)
            {
                ProcessRemoveContinuousStatus();
            }
            CardController.ArmyClearNegativeAffect -= HandleArmyClearNegativeAffect;

        }

        /// <summary>
        /// Runs once per _interval while the effect lasts. Flat cases deal or heal the value each
        /// tick, and caster-stat cases read Strength or Intelligence at tick time. 28, 135 and 161
        /// spread a max-HP fraction over the duration: max 1000 at 0.3 over 3 seconds gives 100 per
        /// tick. Duration is positive here because InitWithAffect tears down non-positive durations
        /// before any tick.
        /// </summary>
        private void ProcessPeriodicAffect()
        {
            switch(_newAffectModel.id)
            {
            //持续恢复HP
            case 26:
            { 
                _targetCtrl.OnRecoverInput((int)_affectValue,true,false); 
                break;
            }
            //持续恢复SP，取施术者的智力
            case 27:
            {
                float recoverHp=_casterModel.Intelligence*_affectValue; 
                _targetCtrl.OnRecoverInput((int)recoverHp,true,false); 
                break;
            }
            //持续恢复HP百分比
            case 28:
            {
                float recoverHp=_targetModel.MaxHealthPoint*_affectValue/_newAffectModel.duration; 
                _targetCtrl.OnRecoverInput((int)recoverHp,true,false); 
                break;
            } 
            //每秒法术伤害
            case 86:
            case 88:
            case 54:
            {
                _targetCtrl.OnDamageInput(_caster,(int)_affectValue,DamageType.SkillAffect,false); 
                break;
            }
		    case 158:
            {
                _targetCtrl.OnDamageInput(_caster,(int)_affectValue,DamageType.RealSkillDamage, false); 
                break;
            }
            //每秒法术智力伤害
            case 89:
            case 55:
            {
                float damage=_casterModel.Intelligence*_affectValue; 
                _targetCtrl.OnDamageInput(_caster,(int)damage,DamageType.SkillAffect,false); 
                break;
            }
			case 159:
            {
                float damage=_casterModel.Intelligence*_affectValue; 
                _targetCtrl.OnDamageInput(_caster,(int)damage,DamageType.RealSkillDamage, false); 
                break;
            }
            //持续力量伤害
            case 87:
            case 56:
            {
                float damage=_casterModel.Strength*_affectValue; 
                _targetCtrl.OnDamageInput(_caster,(int)damage,DamageType.SkillAffect,false); 
                break;
            }
			case 160:
            {
                float damage=_casterModel.Strength*_affectValue; 
                _targetCtrl.OnDamageInput(_caster,(int)damage,DamageType.RealSkillDamage, false); 
                break;
            }
            //持续体力伤害
            case 135:
            {
                float damage=_targetModel.MaxHealthPoint*_affectValue/_newAffectModel.duration; 
                _targetCtrl.OnDamageInput(_caster,(int)damage,DamageType.SkillAffect,false); 
                break;
            }
			case 161:
            {
                float damage=_targetModel.MaxHealthPoint*_affectValue/_newAffectModel.duration; 
                _targetCtrl.OnDamageInput(_caster,(int)damage,DamageType.RealSkillDamage, false); 
                break;
            }
            default:
            {
                break;
            }
            }
        }

        /// <summary>
        /// Old continuous damage: flat dr_hit plus caster Strength, max HP and Intelligence
        /// percentages, dealt as one hit if the sum is non-zero.
        /// </summary>
        private void ProcessSufferContinuousDamage_old()
        {
            int damage=0; 
            if(_affectModel.dr_hit!=0)
            {
                damage+=(int)_affectModel.dr_hit;
            }

            if(_affectModel.dh_force!=0)
            {
                damage+=(int)(_casterModel.Strength*_affectModel.dh_force/100);
            }

            if(_affectModel.dh_hp!=0)
            {
                damage+=(int)(_casterModel.MaxHealthPoint*_affectModel.dh_hp/100);
            }

            if(_affectModel.dh_intel!=0)
            {
                damage+=(int)(_casterModel.Intelligence*_affectModel.dh_intel/100);
            }

            if(damage!=0)
            {
                _targetCtrl.OnDamageInput(_caster,damage,DamageType.SkillAffect,false);
            }
        }

        /// <summary>
        /// _affectValue is computed first because every pass reads it, then stat changes, lasting
        /// flags and one-off actions run in that order. A chance miss in the flag pass calls
        /// DestroyThisEffect, but the instant pass still runs afterwards.
        /// </summary>
        private void SufferAffect()
        {
            _affectValue=SkillSystem.CalculateAffectValue(_newAffectModel);
			ProcessChangeTargetAttribute(); 
            ProcessAddContinuousStatus();
            ProcessInstantAffect(); 
        }

        /// <summary>
        /// Old sequence: a dead flag stops all target-side work. Otherwise damage comes first, and
        /// stats, statuses and healing apply only if the target survived it. Caster buffs and
        /// recovery always run, with the damage total (zero when the dead flag was set).
        /// </summary>
        private void SufferAffect_old()
        {
            int damage=0;
            bool isTargetDead=ProcessTargetDead();
            if(!isTargetDead)
            {
                damage=ProcessTargetDamage();

                if(_targetModel.PhysicalCondition!=HealthState.Dead)
                {
                    ProcessChangeTargetAttribute();
                    ProcessAddContinuousStatus();
                    ProcessTargetRecover();
                }
            }

            ProcessChangeCasterAttribute();
            ProcessCasterRecover(damage);

        }

        void SufferAffectOld()
        {

        }

        private void KeepAffectState(){

        }

        private void RemoveAffect(){

        }

        /// <summary>
        /// Per-step driver in this order: skip while paused or not ready, end if the target object
        /// is gone, and on target death clear flags and end. If the target became immune and this
        /// effect is negative, undo stats and flags and end. Otherwise run a periodic tick when the
        /// interval lapses, then count down the duration.
        /// </summary>
        void FixedUpdate () {

            if(BattleFieldUIController.isPause) 
            {
                return;
            }
            if(!_isReady)
            {
                return;
            }

            if(_target==null)
            {
                DestroyThisEffect();
                return;
            }

            // Effects whose record name contains ds_no_recover outlive the target's death and keep
            // ticking.
            if(_targetModel.PhysicalCondition==HealthState.Dead && !_newAffectModel.name.Contains("ds_no_recover"))
            {
                ProcessRemoveContinuousStatus();
                DestroyThisEffect();
                return;
            }

            if(_targetModel.IsImmuneNegativeEffect && _isNegtiveAffect)
            {
                ProcessRemoveContinuousStatus();
                RemoveChangeTargetAttribute();
                DestroyThisEffect();
                return;
            }

            _intervalTimer-=Time.fixedDeltaTime;
            // The interval is checked before the duration, so with a 3-second duration and 0.02 s
            // steps, ticks fall near 1, 2 and 3 seconds and the last can run in the same step as
            // expiry, subject to float rounding.
            if(_intervalTimer<=0)
            { 
                ProcessPeriodicAffect();
                _intervalTimer=_interval;
            }

            _durationTimer-=Time.fixedDeltaTime;
            if(_durationTimer<=0)
            { 
                // Cleared first so no later step re-enters; flags are removed before stats, and
                // both before pooling.
                _isReady=false;
                ProcessRemoveContinuousStatus();
                RemoveChangeTargetAttribute();
                DestroyThisEffect();
                return;
            } 
            else
            {
                // Flags are refreshed only while time remains.
                UpdateContinuousStatus();
            }



        }

        /// <summary>
        /// Stops FixedUpdate, drops the caster and target references so later checks on _target see
        /// none, and hands the object to ObjectPoolManager with an optional delay. The cached
        /// components are not reset here.
        /// </summary>
        private void DestroyThisEffect(float delay=0)
        {
            _isReady=false;
            _caster=null;
            _target=null;
            ObjectPoolManager.DestroyPooled(this.gameObject,delay);
        }

        /// <summary>
        /// Subscribes to the static army-cleanse event each time the pooled object is enabled;
        /// OnDisable removes the subscription.
        /// </summary>
        private void OnEnable()
        {
             
            CardController.ArmyClearNegativeAffect += HandleArmyClearNegativeAffect;
        }

        /// <summary>
        /// The event fires for any target; this reacts only when it names this effect's target and
        /// the effect is negative, then undoes flags and stats the same way expiry does.
        /// </summary>
        private void HandleArmyClearNegativeAffect (GameObject target)
        {
            if(target==_target && _isNegtiveAffect)
            {
                ProcessRemoveContinuousStatus();
                RemoveChangeTargetAttribute();
                DestroyThisEffect();
            }

        }
    }
}
