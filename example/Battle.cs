/*
 * Builds a small battlefield of two cards under an ArmyManager and applies affects from one card
 * to the other. After each affect, and then for four simulated seconds, it prints the target's
 * health, strength and imprisonment. Field fills the manager and sets its two gates at x -20 and
 * 20. FieldCard attaches the controllers and seeds the model's stats. Apply creates a SufferSkill
 * the way a skill's effect object does.
 */
using System;
using BattleLogic;
using UnityEngine;

public static partial class Program
{
    /// <summary>A card on the field under the army manager, with the values the sample gives it.</summary>
    public static BattleCardModel FieldCard(ArmyManager army, string name, CardFaction faction, int hp, int strength, int intelligence, float x)
    {
        var go = new GameObject(name);
        go.transform.parent = army.transform;
        go.transform.position = new Vector3(x, 0, 0);
        go.AddComponent<CardController>();
        go.AddComponent<SkillController>();
        // The model is fetched rather than added. This relies on the components added just above
        // bringing a BattleCardModel with them.
        BattleCardModel m = go.GetComponent<BattleCardModel>();
        m.Faction = faction;
        // All three health values start at hp, so the card begins at full health.
        m.HealthPoint = m.MaxHealthPoint = m.OriginalMaxHealthPoint = hp;
        m.RealStrength = m.NormalStrength = strength;
        m.RealIntelligence = m.NormalIntelligence = intelligence;
        return m;
    }

    /// <summary>The field: an army manager with both city gates.</summary>
    public static ArmyManager Field()
    {
        // Fill is given the ArmyManager type, and its result is cast back to that type.
        var army = (ArmyManager)EngineHost.Fill(new GameObject("Armies"), typeof(ArmyManager));
        army.redCityGate.transform.position = new Vector3(-20, 0, 0);
        army.blueCityGate.transform.position = new Vector3(20, 0, 0);
        return army;
    }

    /// <summary>Applies an affect from the caster to the target, as a skill's effect object does.</summary>
    public static SufferSkill Apply(BattleCardModel caster, BattleCardModel target, int id, float value, float duration, string name = "")
    {
        // Caster and Target are set before InitWithAffect, so the affect is initialised with both
        // ends known.
        var effect = new GameObject("effect" + id).AddComponent<SufferSkill>();
        effect.Caster = caster.gameObject;
        effect.Target = target.gameObject;
        effect.InitWithAffect(new NewSkillAffect { id = id, name = name, value = value, duration = duration });
        return effect;
    }

    static void BattleScreen()
    {
        ArmyManager army = Field();
        BattleCardModel guan = FieldCard(army, "Guan", CardFaction.Red, 1200, 90, 60, 0);
        BattleCardModel lu = FieldCard(army, "Lu", CardFaction.Blue, 1500, 100, 30, 5);
        void Print(string when) => Console.WriteLine(when + ": Lu health " + lu.HealthPoint + "/" + lu.MaxHealthPoint + ", strength " + lu.RealStrength
            + ", imprisoned " + lu.IsImprisoned + "; Guan health " + guan.HealthPoint);
        Print("start");
        // The first two affects have zero duration. The later ones last 3 s, so the print after
        // second 4 comes after they should have run out.
        Apply(guan, lu, 64, 300, 0);
        Print("after 300 skill damage");
        Apply(guan, lu, 62, 100, 0);
        Print("after healing 100");
        Apply(guan, lu, 2, -0.2f, 3);
        Print("after strength -20% for 3 s");
        Apply(guan, lu, 50, 0, 3);
        Apply(guan, lu, 56, 0.5f, 3);
        Print("after imprisoning and bleeding by half Guan's strength for 3 s");
        for (int second = 1; second <= 4; second++)
        {
            EngineHost.Run(1f);
            Print("second " + second);
        }
    }
}
