/*
 * Tests for the STORE scene, driven through SceneTest helpers. Load seeds PlayerPrefs and opens a
 * scene, Run sends commands (object methods, mouse moves, frame steps) in order, and Find and
 * Object look up the results. The tests cover tab switching, buying weapons and ammo against
 * PlayerMoney, starting the game, drag-scrolling, and a save reset.
 */
using Assets.STORE;
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using UnityEngine.UI;
using Xunit;

public class StoreTests : SceneTest
{
    [Fact]
    public void TabsShowOnlyTheChosenListColouredAndRefreshed()
    {
        Load("STORE", ("PlayerMoney", 3000));
        Assert.Equal("3000 $", Find<Text>("Coins").text);
        // The prefs are set after the scene loads, so the count of 60 can only appear if
        // LoadAmmoList re-reads them.
        PlayerPrefs.SetInt("MP5Weapon", 1);
        PlayerPrefs.SetInt("MP5Ammo", 60);

        Run("StoreWindow LoadAmmoList");
        Assert.False(Object("WeaponsList").activeSelf);
        Assert.True(Object("AmmoList").activeSelf);
        Assert.Equal(Gold, Find<Text>("AmmoTab").color);
        Assert.Equal(White, Find<Text>("WeaponsTab").color);
        Assert.Equal("60", Find<Text>("MP5AmmoCount").text);
        // MP5 is owned, so the hint to buy the weapon first stays hidden.
        Assert.False(Find<Text>("MP5BuyWeaponFirst").enabled);

        Run("StoreWindow LoadOtherList");
        Assert.False(Object("AmmoList").activeSelf);
        Assert.True(Object("OtherList").activeSelf);
        Assert.Equal(Gold, Find<Text>("OtherTab").color);
        Assert.Equal(White, Find<Text>("AmmoTab").color);
    }

    [Fact]
    public void OpeningTheOpenTabKeepsItAndPicksUpPurchases()
    {
        Load("STORE");
        // Weapons is already the open tab. Reopening it has to keep it active and gold while still
        // showing this later purchase.
        PlayerPrefs.SetInt("MP5Weapon", 1);
        Run("StoreWindow LoadWeaponList");
        Assert.True(Object("WeaponsList").activeSelf);
        Assert.Equal(Gold, Find<Text>("WeaponsTab").color);
        Assert.False(Object("MP5BuyPanel").activeSelf);
        Assert.True(Find<Text>("MP5Purchased").enabled);
    }

    [Fact]
    public void BuyingAWeaponTakesTheMoneyAndGivesThreeClips()
    {
        Load("STORE", ("PlayerMoney", 1700));
        // 1700 minus a 1500 price leaves 200. MP5Ammo becomes 90, which is three clips of 30.
        Run("MP5Buy BuyButtonClicked");
        Assert.Equal(200, PlayerPrefs.GetInt("PlayerMoney"));
        Assert.Equal("200 $", Find<Text>("Coins").text);
        Assert.Equal(1, PlayerPrefs.GetInt("MP5Weapon"));
        Assert.Equal(90, PlayerPrefs.GetInt("MP5Ammo"));
        Assert.False(Object("MP5BuyPanel").activeSelf);
        Assert.True(Find<Text>("MP5Purchased").enabled);
        Assert.Equal("MP5", UnityAnalytics.events[^1]);
        Assert.Single(Find<AudioSource>("MP5Buy").played);

        // With 200 left, the AK47 purchase fails and nothing changes except the warning window.
        Run("AK47Buy BuyButtonClicked");
        Assert.Equal(200, PlayerPrefs.GetInt("PlayerMoney"));
        Assert.Equal(0, PlayerPrefs.GetInt("AK47Weapon"));
        Assert.True(Object("NotEnoughCash").activeSelf);
        Run("NotEnoughCashWindow Dismiss");
        Assert.False(Object("NotEnoughCash").activeSelf);
    }

    [Fact]
    public void AmmoCostsThePriceOnItsLabelAndOnlyForAnOwnedWeapon()
    {
        Load("STORE", ("PlayerMoney", 1700));
        Run("MP5Buy BuyButtonClicked", "StoreWindow LoadAmmoList");
        Assert.True(Object("MP5AmmoBuyPanel").activeSelf);
        Assert.False(Object("AK47AmmoBuyPanel").activeSelf);
        Assert.True(Find<Text>("AK47BuyWeaponFirst").enabled);

        // Each ammo buy costs 100 and adds 30: money goes 200 to 0 and ammo goes 90 to 150.
        Run("MP5AmmoBuy BuyButtonClicked", "MP5AmmoBuy BuyButtonClicked");
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerMoney"));
        Assert.Equal("0 $", Find<Text>("Coins").text);
        Assert.Equal("150", Find<Text>("MP5AmmoCount").text);

        // With 0 money, the third buy leaves ammo at 150 and shows the warning.
        Run("MP5AmmoBuy BuyButtonClicked");
        Assert.Equal(150, PlayerPrefs.GetInt("MP5Ammo"));
        Assert.True(Object("NotEnoughCash").activeSelf);
    }

    [Fact]
    public void PlayShowsLoadingAndLoadsTheGame()
    {
        Load("STORE");
        // The Loading object is looked up before Play, so the later check is on the same object.
        GameObject loading = Object("Loading");
        Run("StoreWindow Play");
        Assert.True(loading.activeSelf);
        Assert.Equal("Game", Application.requestedLevel);
        Assert.NotNull(GameObject.Find("Player"));
    }

    [Fact]
    public void TheListFollowsTheDragAndSpringsBackPastEitherEdge()
    {
        Load("STORE");
        Transform list = Object("ScrollList").transform;
        // The drag moves the mouse from y 300 to y 1000 and then steps two frames, which leaves
        // the list at y 7.
        Run("mouse 400 300", "ScrollList OnMouseDown", "mouse 400 1000", "frames 2");
        Assert.Equal(7, list.position.y, 3);
        // A window of 4 over a list of 10 moves the slider 0.4 of the list's way, the other way.
        Assert.Equal(-2.8, Object("Slider").transform.position.y, 3);

        // After release and 120 frames, the list springs back so its bottom rests just above -4.5.
        Run("ScrollList OnMouseUp", "frames 120");
        Assert.InRange(Object("ListBottom").transform.position.y, -4.5, -4);

        // A drag the other way, followed by 300 frames, brings the list top back to between 0 and
        // 0.5.
        Run("ScrollList OnMouseDown", "mouse 400 0", "frames 1", "ScrollList OnMouseUp", "frames 300");
        Assert.InRange(Object("ListTop").transform.position.y, 0, 0.5);
    }

    [Fact]
    public void RestartPrefsClearsTheSaveThenAddsMoney()
    {
        Load("Menu", ("PlayerMoney", 50), ("MP5Weapon", 1));
        // Both flags are set before Host.Load so STORE sees them on start. Wiping the 50 first
        // gives 1000; without the wipe it would be 1050.
        Scenes.RestartPrefs = true;
        Scenes.Money = 1000;
        Host.Load("STORE");
        Assert.Equal(1000, PlayerPrefs.GetInt("PlayerMoney"));
        Assert.Equal(0, PlayerPrefs.GetInt("MP5Weapon"));
        Assert.Equal("1000 $", Find<Text>("Coins").text);
    }
}
