/*
 * Applies skill effects from a red caster to a blue target through Program.Apply, then checks the
 * target's health, stats and states as engine time runs. The cards are built with fixed health and
 * stats, so each expected number follows from the one before. BattleFieldUIController.isPause is
 * static, so it is cleared both before and after every test; otherwise a pause left behind would
 * stop another test's ticks.
 */
using BattleLogic;
using UnityEngine;
using Xunit;

public class BattleTests : EngineTest
{
    readonly ArmyManager army;
    readonly BattleCardModel caster;
    readonly BattleCardModel target;

    public BattleTests()
    {
        BattleFieldUIController.isPause = false;
        army = Program.Field();
        caster = Program.FieldCard(army, "caster", CardFaction.Red, 1200, 90, 60, 0);
        target = Program.FieldCard(army, "target", CardFaction.Blue, 1000, 100, 40, 5);
    }

    public override void Dispose()
    {
        BattleFieldUIController.isPause = false;
        base.Dispose();
    }

    /// <summary>
    /// Returns the SufferSkill that was created, so a test can watch its object.
    /// </summary>
    SufferSkill Apply(int id, float value, float duration, string name = "") { return Program.Apply(caster, target, id, value, duration, name); }

    [Fact]
    public void InstantAffectsDamageAndHealThroughTheController()
    {
        // Each step starts from the last value: 1000 becomes 900, 810 and 690, then id 95 at 0.5
        // halves 690 to 345. IsImmuneSkillDamage blocks the next hit. The heals raise health to
        // 445, 545 and then 1000.
        Apply(64, 100, 0);
        Assert.Equal(900, target.HealthPoint);
        Apply(65, 1f, 0);
        Assert.Equal(810, target.HealthPoint);
        Apply(66, 2f, 0);
        Assert.Equal(690, target.HealthPoint);
        Apply(95, 0.5f, 0);
        Assert.Equal(345, target.HealthPoint);
        target.IsImmuneSkillDamage = true;
        Apply(64, 100, 0);
        Assert.Equal(345, target.HealthPoint);
        target.IsImmuneSkillDamage = false;
        Apply(62, 100, 0);
        Assert.Equal(445, target.HealthPoint);
        Apply(63, 0.1f, 0);
        Assert.Equal(545, target.HealthPoint);
        Apply(63, 1f, 0);
        Assert.Equal(1000, target.HealthPoint);
        // A 150 shield does not stop the 1200 hit, and a dead target takes no further healing.
        target.SheildValue = 150;
        Apply(155, 1200, 0);
        Assert.Equal(0, target.HealthPoint);
        Assert.Equal(HealthState.Dead, target.PhysicalCondition);
        Apply(62, 100, 0);
        Assert.Equal(0, target.HealthPoint);
    }

    [Fact]
    public void AnInstantAffectGoesBackToThePoolAfterASecond()
    {
        // An instant effect stays active for just under a second, then goes inactive and back into
        // the pool.
        SufferSkill effect = Apply(64, 10, 0);
        EngineHost.Run(0.9f);
        Assert.True(effect.gameObject.activeSelf);
        EngineHost.Run(0.2f);
        Assert.False(effect.gameObject.activeSelf);
        Assert.Contains(effect.gameObject, ObjectPoolManager.pool);
    }

    [Fact]
    public void StatChangesLastTheirDurationAndRestoreExactly()
    {
        // Stat changes add up: strength is 100 + 25 - 30 (the -0.3 ratio of 100) = 95, and
        // intelligence is 40 raised by half to 60. At 1 s the values still hold. By 2.2 s every
        // value is back to its base.
        Apply(1, 25, 2);
        Apply(2, -0.3f, 2);
        Apply(4, 0.5f, 2);
        Apply(6, 10, 2);
        Apply(21, 15, 2);
        Assert.Equal(100 + 25 - 30, target.RealStrength);
        Assert.Equal(60, target.RealIntelligence);
        Assert.Equal(10, target.RealHitRate);
        Assert.Equal(15, target.RealArmor);
        EngineHost.Run(1f);
        Assert.Equal(95, target.RealStrength);
        EngineHost.Run(1.2f);
        Assert.Equal(100, target.RealStrength);
        Assert.Equal(40, target.RealIntelligence);
        Assert.Equal(0, target.RealHitRate);
        Assert.Equal(0, target.RealArmor);
    }

    [Fact]
    public void StatesHoldWhileTheEffectLivesAndTicksComeEachSecond()
    {
        // While the effects live, all four states hold and the shield stands at 200. No tick comes
        // before 1 s; the first tick, just after, takes 45 from the shield.
        Apply(50, 0, 3);
        Apply(52, 0, 3);
        Apply(57, 0, 3);
        Apply(58, 200, 3);
        Apply(56, 0.5f, 3);
        Assert.True(target.IsImprisoned && target.IsForbidAtk && target.IsInvisible && target.IsInSheild);
        Assert.Equal(200, target.SheildValue);
        EngineHost.Run(0.98f);
        Assert.Equal(1000, target.HealthPoint);
        EngineHost.Run(0.1f);
        Assert.Equal(200 - 45, target.SheildValue);
        EngineHost.Run(1f);
        Assert.Equal(1000 - 45 + 200 - 155, target.HealthPoint);
        // By 3.2 s the states are gone, and later ticks no longer change health.
        EngineHost.Run(1.1f);
        Assert.False(target.IsImprisoned || target.IsForbidAtk || target.IsInvisible || target.IsInSheild);
        int afterExpiry = target.HealthPoint;
        EngineHost.Run(1.5f);
        Assert.Equal(afterExpiry, target.HealthPoint);
    }

    [Fact]
    public void ADeadTargetEndsTheEffectUnlessItKeepsGoing()
    {
        // The dead-effect call and Revive do not end the effects. Once the target is marked Dead,
        // the next tick ends the imprisonment. The heal named ds_no_recover_heal keeps going and
        // leaves health at 10 after the target is alive again.
        Apply(50, 0, 5);
        Apply(26, 10, 5, "ds_no_recover_heal");
        target.GetComponent<CardController>().OnDeadEffectInput(caster.gameObject);
        target.GetComponent<CardController>().Revive(0);
        target.PhysicalCondition = HealthState.Dead;
        EngineHost.Run(1.1f);
        Assert.False(target.IsImprisoned);
        target.PhysicalCondition = HealthState.Alive;
        EngineHost.Run(1f);
        Assert.Equal(10, target.HealthPoint);
    }

    [Fact]
    public void ImmunityAndCleansingRemoveOnlyNegativeEffects()
    {
        Apply(50, 0, 5);
        Apply(92, 0, 5);
        Apply(30, 0.5f, 5);
        Assert.Equal(50, target.RealStrength);
        // Once IsImmuneNegativeEffect is set, the next update lifts the strength halving but
        // leaves the imprisonment in place.
        target.IsImmuneNegativeEffect = true;
        EngineHost.Run(0.1f);
        Assert.True(target.IsImprisoned);
        Assert.Equal(100, target.RealStrength);
        Apply(53, 0, 5);
        Apply(94, 0, 5);
        EngineHost.Run(0.1f);
        Assert.True(target.IsMute);
        BattleCardModel other = Program.FieldCard(army, "other", CardFaction.Blue, 500, 50, 50, 8);
        Program.Apply(caster, other, 110, 100, 5);
        Program.Apply(caster, other, 93, 0, 5);
        Program.Apply(caster, other, 29, 20, 5);
        Assert.True(other.IsDizzness);
        // Id 68 clears the dizziness on other but leaves its attack ban and its lowered strength
        // of 50. target's mute is not touched.
        Program.Apply(caster, other, 68, 100, 0);
        Assert.False(other.IsDizzness);
        Assert.True(other.IsForbidAtk);
        Assert.Equal(50, other.RealStrength);
        Assert.True(target.IsMute);
        Program.Apply(caster, other, 102, 100, 5);
        Program.Apply(caster, other, 52, 0, 5);
        EngineHost.Run(0.1f);
        Assert.True(other.IsForbidAtk);
    }

    [Fact]
    public void APauseStopsTheTicksAndAnAffectWithoutTargetWarns()
    {
        // While paused, 2 s pass without a tick. After unpausing, one tick heals 10.
        Apply(26, 10, 3);
        target.HealthPoint = 500;
        BattleFieldUIController.isPause = true;
        EngineHost.Run(2f);
        Assert.Equal(500, target.HealthPoint);
        BattleFieldUIController.isPause = false;
        EngineHost.Run(1.1f);
        Assert.Equal(510, target.HealthPoint);
        // An effect with neither caster nor target logs a warning and leaves health unchanged.
        var lonely = new GameObject("lonely").AddComponent<SufferSkill>();
        lonely.InitWithAffect(new NewSkillAffect { id = 64, value = 100 });
        Assert.Contains("No caster or target", log.ToString());
        Assert.Equal(510, target.HealthPoint);
    }
}
