/*
 * Replays the results screen and the main menu through their animation events and checks the
 * cards, texts, particles, animator states and sounds each event leaves. Scene.Send names the
 * object that carries an event and the method its clip would call, so each step runs without
 * playing the clips. The results test fires events in clip order, and the menu test reads each
 * animator's current state as a full-path hash.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ResultsAndMenuEventTests
{
    // The results screen's events in the order its clips fire them, for world 0 and world 1, and
    // 0 stars, which plays no particles but goes on to the next card.
    [Theory]
    [InlineData(0, 2, 3, 1200)]
    [InlineData(1, 7, 5, 900)]
    [InlineData(0, 4, 0, 150)]
    public void ResultsEventsShowEachCardWithTheLevelsFigures(int world, int level, int stars, int points)
    {
        var scene = new ResultsScene(world, level, stars, points);
        // Coins are set after the scene is built and still show as 70 on the coins card, so that
        // card reads GeneralSettings.coins when its event fires, not at construction.
        GeneralSettings.coins = 70;
        // The next-star count is already filled in when the scene is built, before any event has
        // fired.
        Assert.Equal(stars + "/5", scene.nextStar.numberOfStars.text);

        scene.Send("ShowPointsWonCardAnimEvent", "PlayPointsWon");
        Assert.True(scene.menu.pointsWonCard.activeSelf);
        Assert.Equal(points.ToString(), scene.menu.pointsWonText.text);

        scene.Send("ShowStarsInfoAnimEvent", "PlayStarsInfo");
        scene.Send("FillingTheStarsAnimEvent", "FillTheStars");
        Assert.True(scene.menu.starsInfoCard.activeSelf);
        Assert.Equal(stars, scene.menu.stars.Count(s => s.activeSelf));

        Assert.False(scene.menu.nextStarInfoCard.activeSelf);
        scene.Send("ShowNextStarInfoAnimEvent", "PlayStarParticles");
        Assert.True(scene.menu.nextStarInfoCard.activeSelf);
        // The particle systems form a 3 by 5 grid named particleSystem{row}_{n}; this collects
        // each one that is playing as a (row, n) pair, row by row.
        var playing = Enumerable.Range(1, 3).SelectMany(row => Enumerable.Range(1, 5).Select(n => (row, n)))
            .Where(p => Scene.Find($"particleSystem{p.row}_{p.n}").GetComponent<ParticleSystem>().isPlaying)
            .ToArray();
        // In each row only the column matching the star count plays, e.g. 3 stars gives (1,3),
        // (2,3), (3,3); with 0 stars none play.
        Assert.Equal(stars == 0 ? new (int, int)[0] : new[] { (1, stars), (2, stars), (3, stars) }, playing);
        Assert.Equal(stars + "/5", scene.nextStar.numberOfStars.text);

        scene.Send("ShowNextStarInfoAnimEvent", "WinStarSound");
        Assert.True(scene.Sounds.soundWinStar.isPlaying);
        scene.Send("ShowCoinsRewardAnimEvent", "PlayCoinsReward");
        Assert.True(scene.menu.coinsRewardCard.activeSelf);
        Assert.Equal("70", scene.menu.coinsText.text);
        scene.Send("ShowContinueButtonAnimEvent", "ShowContinueButton");
        Assert.True(scene.menu.btnContinue.activeSelf);
    }

    // Each card's sound plays, and a sound still playing is stopped and played again.
    [Fact]
    public void CardSoundsPlayAndRestartWhenStillPlaying()
    {
        var scene = new ResultsScene(0, 0, 1, 10);
        // Each event object is paired with the sound it is expected to play; the sound names do
        // not follow the card names.
        var cards = new[]
        {
            ("ShowStarsInfoAnimEvent", scene.Sounds.soundFinishMenuCoinsReward),
            ("FillingTheStarsAnimEvent", scene.Sounds.soundFinishMenuStarsWon),
            ("ShowCoinsRewardAnimEvent", scene.Sounds.soundFinishMenuPointsWon),
            ("ShowContinueButtonAnimEvent", scene.Sounds.soundFinishMenuNextStar),
        };
        foreach (var (card, sound) in cards)
        {
            scene.Send(card, "ShowFinishMenuCardSound");
            Assert.True(sound.isPlaying);
        }
        // With Engine.trace on, sound stops and plays are written to the console, so capturing
        // Console.Out shows whether the still-playing sound is stopped before it is played again.
        Engine.trace = true;
        var output = new System.IO.StringWriter();
        var console = System.Console.Out;
        System.Console.SetOut(output);
        try
        {
            scene.Send("FillingTheStarsAnimEvent", "ShowFinishMenuCardSound");
        }
        finally
        {
            // Console.Out and Engine.trace are shared by the whole process, so both are restored
            // even if Send throws; the assembly turns off test parallelization, so no other test
            // writes to the console meanwhile.
            System.Console.SetOut(console);
            Engine.trace = false;
        }
        Assert.Contains("soundFinishMenuStarsWon stops", output.ToString());
        Assert.Contains("soundFinishMenuStarsWon plays", output.ToString());
        Assert.True(scene.Sounds.soundFinishMenuStarsWon.isPlaying);
    }

    /// <summary>
    /// Reads the current state of layer 0 as a full-path hash, which the checks compare with
    /// Animator.StringToHash of "Base Layer." plus the state name.
    /// </summary>
    static int StateOf(Animator animator) => animator.GetCurrentAnimatorStateInfo(0).fullPathHash;

    // The main menu's logo, cross-promotion, loading and small animation events.
    [Fact]
    public void MenuEventsPlayTheirStatesAndSounds()
    {
        // Set before the menu scene is built, so the host mappings are already in place when it
        // starts.
        System.Environment.SetEnvironmentVariable("WWW_HOSTS", "www.google.com=127.0.0.1:9,promo.example=127.0.0.1:9");
        var scene = new MenuScene();
        Engine.realTime = false;
        scene.Wait(0.1f);

        scene.Send("LogoAnimationAnimEvent", "PlayLogoSound");
        Assert.True(scene.Sounds.soundLogo.isPlaying);
        scene.Send("LogoAnimationAnimEvent", "PlayRandomEyeLoopAnimations");
        // The eye loop sets randomRange to 1 or 2, so either value passes.
        Assert.Contains(scene.logo.GetInteger(Animator.StringToHash("randomRange")), new[] { 1, 2 });
        scene.Send("LogoAnimationAnimEvent", "EyeBlinkSound");
        Assert.True(scene.Sounds.soundEyeBlink.isPlaying);
        int logoState = StateOf(scene.logo);
        scene.Send("LogoAnimationAnimEvent", "PlayCrossPromoAnimation");
        // PlayCrossPromoAnimation leaves the logo animator in the state it was in.
        Assert.Equal(logoState, StateOf(scene.logo));
        scene.Send("LogoAnimationAnimEvent", "CloseLogoMenu");
        Assert.Equal(Animator.StringToHash("Base Layer.MainMenuClosed"), StateOf(scene.logo));

        scene.Send("CrossPromotionAnimEvent", "PlayEyeGoRightAnim");
        Assert.Equal(Animator.StringToHash("Base Layer.EyeGoRightAnimation"), StateOf(scene.logo));
        scene.Send("CrossPromotionAnimEvent", "CloseCrossMenu");
        // CloseCrossMenu acts on the cross-promotion panel, not on the logo.
        Assert.Equal(Animator.StringToHash("Base Layer.MainMenuClosed"), StateOf(scene.crossPromoPanel));
        scene.Send("CrossPromotionAnimEvent", "DisableLoading");
        Assert.Equal(Animator.StringToHash("Base Layer.HideLoadingAnimation"), StateOf(scene.loading));

        scene.Send("LoadingAnimEvent", "ShowStartButton");
        Assert.Equal(Animator.StringToHash("Base Layer.ShowStartBtnAnimation"), StateOf(scene.loading));
        scene.Send("LoadingAnimEvent", "ShowStartButtonSound");
        Assert.True(scene.Sounds.soundShowStartButton.isPlaying);
        scene.Send("StartMenuAnimEvent", "StartAnimationSound");
        Assert.True(scene.Sounds.soundReadyGoCountdown.isPlaying);
        scene.Send("HintAnimEvent", "HintSound");
        Assert.True(scene.Sounds.soundHint.isPlaying);
        scene.Send("BuyCoinsAnimEvent", "PlayEmptyState");
        Assert.Equal(Animator.StringToHash("Base Layer.BuyHintsEmpty"), StateOf(scene.buyCoins));
    }
}
