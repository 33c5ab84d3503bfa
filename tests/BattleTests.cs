/*
 * Drives the battle scene through text commands and checks the boss, the three support calls and
 * the drones they bring. Each test loads scene 2 through the shared base, then uses Run to spawn,
 * hit, press keys and let time pass. It reads the results back by counting named objects or
 * finding components. Enemy looks a unit up by the name its spawn gave it, so a null result means
 * that unit has left the scene.
 */
using UnityEngine;
using Xunit;

public class BattleTests : GameTest
{
    static NPC Enemy(string name) => Host.FindAll<NPC>().Find(n => n.name == name);

    [Fact]
    public void Boss_HealthComesFromTheWave_ItsBarShrinks_AndItsDeathPaysOut()
    {
        Load(2);
        // Wave 1 sets the boss's health: the first 1125 hit leaves the bar at 25 on x, and a
        // second 1125 hit kills it.
        NPCManager.currentWaveNum = 1;
        int score = PlayerManager.score;
        Run("spawn boss 0 200", "hit Boss1 1125");
        Assert.Equal(25f, Host.FindAll<Transform>().Find(t => t.name == "BloodBar").localScale.x, 3);
        Assert.False(One<MeshRenderer>().enabled);
        Run("hit Boss1 1125");
        Assert.Equal(0, Count("Boss1"));
        Assert.Equal(0, Count("BloodBar"));
        Assert.Equal(1, Count("Wreck"));
        Assert.Equal(1, Count("Explosion"));
        Assert.Equal(1, Count("Drop"));
        // The kill pays exactly 100, counted from the score read before the spawn, and leaves one
        // wreck, one explosion and one drop behind.
        Assert.Equal(score + 100, PlayerManager.score);

        // In mode 0 a 750 hit leaves the bar at the same 25, so the health also depends on the
        // mode; the second boss spawned is addressed as Boss2.
        UIManager.gameModeVal = 0;
        Run("spawn boss 0 200", "hit Boss2 750");
        Assert.Equal(25f, Host.FindAll<Transform>().Find(t => t.name == "BloodBar").localScale.x, 3);
    }

    [Theory]
    [InlineData(20, 0, 1, true, false, true)]
    [InlineData(38, 5, 6.5f, false, true, false)]
    [InlineData(80, 20, 21.5f, false, true, false)]
    [InlineData(150, 20, 21.5f, false, false, false)]
    public void Boss_ChoosesByDistance(float distance, float movedLow, float movedHigh, bool shoots, bool missiles, bool muzzlesOn)
    {
        Load(2);
        Run("spawn boss 0 " + -distance, "wait 0.5");
        var boss = One<Boss>();
        // Adding the distance to z gives how far the boss came forward in half a second: from 20
        // at most 1, from 38 between 5 and 6.5, from 80 and 150 between 20 and 21.5.
        Assert.InRange(boss.transform.position.z + distance, movedLow, movedHigh);
        // Shooting counts only when both bullets and guided missiles are out; only the closest
        // case also lights the muzzles and plays the attack animation.
        Assert.Equal(shoots, Count("Bullet") > 0 && Count("GuidedMissile") > 0);
        Assert.Equal(missiles, Count("Missile") > 0);
        Assert.Equal(muzzlesOn, boss.muzzle[0].fireRender.enabled);
        Assert.Equal(shoots, boss.mAnima.IsPlaying("attack"));
    }

    [Fact]
    public void Supports_QAndWCallThem_OneAtATime_AndAgainOnceTheirTimeEnds()
    {
        Load(2);
        Run("key Q");
        // Q first places three markers named 1, and the drones replace them about 0.9 seconds
        // later; a second call for the same support is refused while they are out.
        Assert.Equal(3, Count("1"));
        Assert.Empty(Host.FindAll<GhostAI>());
        Run("wait 0.9");
        Assert.Equal(3, Host.FindAll<GhostAI>().Count);
        Assert.Equal(0, Count("1"));
        Assert.False(One<SupportManager>().CallSupport(1));
        Run("key W", "wait 1");
        Assert.Single(Host.FindAll<FireSteamAI>());
        // After 19.5 more seconds both supports are gone, and Q works again with three fresh
        // drones whose TimeEnd is false.
        Run("wait 19.5");
        Assert.Empty(Host.FindAll<GhostAI>());
        Assert.Empty(Host.FindAll<FireSteamAI>());
        Run("key Q", "wait 0.9");
        Assert.Equal(3, Host.FindAll<GhostAI>().Count);
        Assert.All(Host.FindAll<GhostAI>(), ai => Assert.False(ai.TimeEnd));
    }

    [Fact]
    public void Supports_AreRefusedOutOfPlayOrWhenThePlayerIsDead()
    {
        Load(2);
        var supports = One<SupportManager>();
        // Only one condition changes per check: the shop state, then zero health, and the call
        // succeeds only with the run state and full health.
        UIManager.gameState = UIManager.GameState.Shop;
        Assert.False(supports.CallSupport(1));
        UIManager.gameState = UIManager.GameState.run;
        PlayerManager.playerHP = 0;
        Assert.False(supports.CallSupport(1));
        PlayerManager.playerHP = PlayerManager.maxHP;
        Assert.True(supports.CallSupport(1));
    }

    [Fact]
    public void Drones_PatrolThenShootAnEnemyInPlayUntilItDies()
    {
        Load(2);
        Run("key Q", "wait 1.5");
        Assert.Contains(Host.FindAll<GhostAI>(), ai => ai.State == UnitState.Patrol);
        // An enemy at (10, 10) turns every drone from patrol to attack within half a second, and
        // three more seconds of fire remove it from the NPC list.
        Run("spawn enemy 10 10", "wait 0.5");
        Assert.All(Host.FindAll<GhostAI>(), ai => Assert.Equal(UnitState.Attack, ai.State));
        Assert.True(Enemy("Enemy1").blood < 100);
        Run("wait 3");
        Assert.Null(Enemy("Enemy1"));
        Assert.Empty(NPCManager.GetInSceneNpc());
    }

    [Fact]
    public void FlameTower_BurnsEnemiesInTheFlameEachTick_AndGoesOffWhenNoneIsLeft()
    {
        Load(2);
        // Enemies at x 0 and 3 both stand in the flame; one second of it takes 45 to 55 from each.
        Run("spawn enemy 0 8", "spawn enemy 3 8", "support 2", "wait 1");
        var flame = One<FireSteam>();
        int first = Enemy("Enemy1").blood, second = Enemy("Enemy2").blood;
        Run("wait 1");
        Assert.InRange(first - Enemy("Enemy1").blood, 45, 55);
        Assert.InRange(second - Enemy("Enemy2").blood, 45, 55);
        var other = Enemy("Enemy2");
        // With its AI off the moved enemy stays at z -60, out of the flame, so after a 0.1 second
        // settle its health no longer drops.
        other.GetComponent<NPCAI>().enabled = false;
        other.transform.position = new Vector3(0, 0, -60);
        Run("wait 0.1");
        int left = other.blood;
        Run("wait 1");
        Assert.Equal(left, other.blood);
        // With no enemy left the tower is still on at 0.9 seconds and off by 1.1.
        Run("hit Enemy1 100", "hit Enemy2 100", "wait 0.9");
        Assert.True(flame.gameObject.activeSelf);
        Run("wait 0.2");
        Assert.False(flame.gameObject.activeSelf);
    }

    [Fact]
    public void BlackHole_SwallowsEnemiesInRange_AndLeavesWhenItsTimeEnds()
    {
        Load(2);
        // The enemies 20 and 30 away are caught, disabled within a second and gone after 5 more,
        // while the one at 120 stays; 4.5 seconds later the hole is gone and support 3 can be
        // called again.
        Run("spawn enemy 20 0", "spawn enemy 0 -30", "spawn enemy 120 0", "support 3", "wait 1");
        Assert.False(Enemy("Enemy1").enabled);
        Assert.Single(NPCManager.GetInSceneNpc());
        Run("wait 5");
        Assert.Equal(0, Count("Enemy1"));
        Assert.Equal(0, Count("Enemy2"));
        Assert.Equal(1, Count("Enemy3"));
        Run("wait 4.5");
        Assert.Empty(Host.FindAll<BlackHoleAI>());
        Assert.True(One<SupportManager>().CallSupport(3));
    }
}
