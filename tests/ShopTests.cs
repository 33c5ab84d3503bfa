/*
 * Checks the pop-up shops and the resurrection screen opened by command over the battle or the
 * menu. The tests follow how each screen pauses time, what it shows, and which game state, time
 * scale and screen it leaves behind on each button. Several set the static state by hand before
 * opening a screen, because the result depends on the state the screen finds.
 */
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
    [Theory]
    [InlineData("GameScene", 1f)]
    [InlineData("MainMenu", 0f)]
    public void HintShop_PausesAndNamesTheProp_AndResumesOnlyForAGameSceneInPlay(string lastUI, float timeScaleAfter)
    {
        Load(2);
        // The open command names the prop and the screen the shop came from; time stops while it
        // is open and the label names the prop.
        Run("open HintShop Speed " + lastUI, "wait 0.1");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("Speed is not enough!\nJust pay $1 can buy 4 Speed", One<HintShop>().GetComponentInChildren<UILabel>().text);
        // Confirm leaves the hint shop open; Cancel closes it, and time goes back to 1 only when
        // it came from GameScene.
        Run("click Confirm");
        Assert.Equal(1, Count("HintShop"));
        Run("click Cancel");
        Assert.Equal(0, Count("HintShop"));
        Assert.Equal(timeScaleAfter, Time.timeScale);
    }

    [Fact]
    public void HintShop_StaysPausedWhenTheGameDoesNotRun()
    {
        Load(1);
        // In the menu scene the game is not running, so even a GameScene origin leaves time at 0
        // after Cancel.
        Run("open HintShop Shield GameScene", "wait 0.1", "click Cancel");
        Assert.Equal(0, Count("HintShop"));
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void LevelShop_PausesWhileOpen_AndCloseGoesBackToTheLevelScreen()
    {
        Load(1);
        // Close returns to BackGround1 and the level screen, and time runs again.
        Run("open LevelShop", "wait 0.1", "click Confirm");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(1, Count("LevelShop"));
        Run("click Close");
        Assert.Equal(0, Count("LevelShop"));
        Assert.Equal(1, Count("BackGround1"));
        Assert.Equal(1, Count("LevelSelect"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void PopUpShop_InPlay_KeepsTheState_AndConfirmOpensTheShopNearer()
    {
        Load(2);
        // In play the shop sets the Shop state and shows only the gold labels; Confirm restores
        // run, shows BackGround1 and puts the shop at z -5.
        Run("open PopUpShop MoneyGoldShop GameScene", "wait 0.1");
        Assert.Equal(UIManager.GameState.Shop, UIManager.gameState);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(new[] { "GoldTitle", "GoldTip" }, Host.FindAll<UILabel>().FindAll(l => l.enabled).ConvertAll(l => l.name));
        Run("click Confirm");
        Assert.Equal(UIManager.GameState.run, UIManager.gameState);
        Assert.Equal(1, Count("BackGround1"));
        Assert.Equal(-5f, Host.FindAll<Transform>().Find(t => t.name == "MoneyGoldShop").localPosition.z);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void PopUpShop_CloseRestoresPlay_OrJustClosesOutOfPlay()
    {
        Load(2);
        // BackGround1 is shown first so that Close can be seen to remove it in play, while from
        // Menu it stays and the state is menu.
        UIManager.UIManagerScript.ShowBackGround(1, 0f);
        Run("open PopUpShop MoneyShop GameScene", "wait 0.1", "click Close");
        Assert.Equal(UIManager.GameState.run, UIManager.gameState);
        Assert.Equal(0, Count("BackGround1"));
        Assert.Equal(1f, Time.timeScale);

        Load(1);
        UIManager.UIManagerScript.ShowBackGround(1, 0f);
        Run("open PopUpShop MoneyShop Menu", "wait 0.1");
        Assert.Equal(new[] { "MoneyTitle", "MoneyTip" }, Host.FindAll<UILabel>().FindAll(l => l.enabled).ConvertAll(l => l.name));
        Run("click Close");
        Assert.Equal(UIManager.GameState.menu, UIManager.gameState);
        Assert.Equal(0, Count("PopUpShop"));
        Assert.Equal(1, Count("BackGround1"));
    }

    [Fact]
    public void Resurrection_ContinueUsesACharge_AfterTheTweens_IgnoringClicksMeanwhile()
    {
        Load(2);
        // With tank 1 the Tank02 sprite is chosen, and the single charge shows as X 1.
        PlayerManager.currentTank = 1;
        UIManager.ResurrectionNum = 1;
        UIManager.gameState = UIManager.GameState.Shop;
        Time.timeScale = 0;
        Run("open Resurrection", "wait 0.1");
        Assert.Equal("UI_Shop_Prop_Tank02_Resurrection", One<UISprite>().spriteName);
        Assert.Equal("X 1", One<Resurrection>().ResurrectionNum.text);
        // Return right after Continue is ignored, and the charge is spent only once the tweens end
        // a second later; then the shield is 1, the player resurrects and play resumes.
        Run("wait 1", "click Continue", "click Return");
        Assert.Equal(1, UIManager.ResurrectionNum);
        Run("wait 1");
        Assert.Equal(0, Count("Resurrection"));
        Assert.Equal(0, Count("GameOver"));
        Assert.Equal(0, UIManager.ResurrectionNum);
        Assert.Equal(1f, UIManager.shieldProp);
        Assert.Equal(PlayerManager.PlayerState.Resurrection, PlayerManager.playerState);
        Assert.Equal(UIManager.GameState.run, UIManager.gameState);
        Assert.Equal(1f, Time.timeScale);
    }

    [Theory]
    [InlineData("Continue", "BackGround0")]
    [InlineData("Return", "GameOver")]
    public void Resurrection_WithNoChargeOrReturn_ShowsTheOtherScreen(string button, string screen)
    {
        Load(2);
        UIManager.ResurrectionNum = 0;
        // With no charge Continue leads to BackGround0 and Return to GameOver, and the player
        // state stays Normal either way.
        Run("open Resurrection", "wait 1", "click " + button, "wait 1");
        Assert.Equal(0, Count("Resurrection"));
        Assert.Equal(1, Count(screen));
        Assert.Equal(PlayerManager.PlayerState.Normal, PlayerManager.playerState);
    }
}
