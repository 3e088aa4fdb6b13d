/*
 * Drives whole levels through LevelScene and checks hidden-object play: slot refills, combo
 * scoring, miss marks and the penalty pause, hints and their coin cost, the video offer, and
 * pausing with Escape. Each test builds a fresh scene from a controller name, a level, a game, a
 * starting coin count and optional item names. It then advances engine time with Wait and acts
 * through Tap, FindItem, Key and Send before reading menus, clocks, sounds and controller fields.
 * The two theory tables feed the per-controller tests, and the helpers turn the scene into clock
 * text and counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelPlayTests
{
    // Each controller: its count-up level, its time-attack level (-1: none) and a game for the
    // count-up level.
    public static readonly TheoryData<string, int, int, int> Levels = new TheoryData<string, int, int, int>
    {
        { "One", 0, -1, 1 },
        { "Two", 1, 2, 2 },
        { "Three", 3, 4, 3 },
        { "Four", 5, 6, 4 },
        { "Five", 7, 8, 5 },
        { "Six", 0, 1, 6 },
        { "Seven", 2, 3, 1 },
        { "Eight", 4, 5, 2 },
        { "Nine", 6, 7, 3 },
        { "Ten", 8, 9, 4 },
    };

    // Each controller: a level, its game, and eight names from the controller's own EnableCollider table.
    public static readonly TheoryData<string, int, int, string[]> Names = new TheoryData<string, int, int, string[]>
    {
        { "One", 0, 1, new[] { "Coconuts", "Butterfly", "Fan", "Red Rose", "Accordion", "Buddha", "Sunflowers", "Pearl" } },
        { "Two", 2, 1, new[] { "Bottle of Milk", "Watermelon", "Goblet", "Pea Pod", "Chinese Vase", "Ribbon", "Mandolin", "Santa Claus" } },
        { "Three", 3, 3, new[] { "Bell", "Cameo", "Hairpin", "Frog", "Pocket Watch", "Wrench", "Pear", "Crown" } },
        { "Four", 6, 1, new[] { "Binoculars", "Pears", "Cabbage", "Perfume", "Chess Set", "Tulip", "Wreath", "Parrot" } },
        { "Five", 7, 5, new[] { "Axe", "Snail", "Angel Statue", "Seashell", "Crown", "Strawberries", "Ribbon", "Ice Cream" } },
        { "Six", 1, 1, new[] { "Crystal Glass", "Can", "Parrot", "Wine", "Cat", "Mushroom", "Binoculars", "Faucet" } },
        { "Seven", 2, 1, new[] { "Harp", "Mushroom", "Buddha", "Ribbon", "Guitar", "Nest", "Wrench", "Pineapple" } },
        { "Eight", 5, 1, new[] { "Blackberries", "Pear", "Tambour", "Gramophone", "Snail", "Sunflower", "Bow Tie", "Lobster" } },
        { "Nine", 6, 3, new[] { "Sewing Machine", "Hand Fork", "Watermelon", "Pigeon", "Sandwich", "Money Bag", "Baby Bottle", "Cannon" } },
        { "Ten", 9, 1, new[] { "Oranges", "Indian Dancer", "Cauliflower", "Paintbrush", "Ribbon", "Pigeon", "Raspberries", "Toilet Paper" } },
    };

    /// <summary>
    /// Reads the clock text as mm:ss. In these tests a count-up level shows 00:02 and a time-attack
    /// level shows 00:28 after 3.8 s.
    /// </summary>
    static string Clock(LevelScene s) => (string)s.controller.timeText.text;

    /// <summary>The game the level shows (the one holding the hidden objects).</summary>
    static GameObject ShownGame(LevelScene s) => s.hiddenObjects.transform.parent.gameObject;

    /// <summary>Taps the object that shows this item.</summary>
    static void FindItem(LevelScene s, string item) => s.Tap(s.shownAs.Single(kv => kv.Value == item).Key);

    /// <summary>
    /// Counts the children of the hidden-objects holder whose Collider2D is enabled, meaning the
    /// objects that can be found now. Every child must carry a Collider2D, or the count throws.
    /// </summary>
    static int EnabledObjects(LevelScene s) =>
        Enumerable.Range(0, s.hiddenObjects.transform.childCount).Count(i => s.hiddenObjects.transform.GetChild(i).collider2D.enabled);

    // Job 2: a found item's slot takes the next waiting name, or empties when none waits.
    [Theory]
    [MemberData(nameof(Names))]
    public void FindingAnObjectRefillsItsSlotAndEnablesTheNextObject(string controller, int level, int game, string[] names)
    {
        // There are only five names, so four fill the slots and one waits. Finding names[1] hands
        // slot 2 to names[4] and leaves none waiting, so the next find empties its slot.
        var s = new LevelScene(controller, level, game, 0, names.Take(5).ToArray());
        s.Wait(1.3f);
        Assert.Equal(4, EnabledObjects(s));

        FindItem(s, names[1]);
        Assert.Equal(new[] { names[0], names[4], names[2], names[3] }, s.Slots().Select(t => t.text));
        Assert.Equal("ItemsAnimation", (string)s.controller.items.item2AnimHolder.animation.lastPlayed);
        Assert.True(Scene.Find(s.shownAs.Single(kv => kv.Value == names[4]).Key).collider2D.enabled);
        Assert.Equal(4, EnabledObjects(s));
        Assert.Empty((Dictionary<string, string>)s.controller.hiddenObjectsDictionary);

        FindItem(s, names[3]);
        // names[3] sat in slot 4 and nothing waits, so slot 4 turns empty and plays the disappear
        // animation while slot 1 plays nothing.
        Assert.Equal(new[] { names[0], names[4], names[2], "" }, s.Slots().Select(t => t.text));
        Assert.Equal("ItemsDisapearAnimation", (string)s.controller.items.item4AnimHolder.animation.lastPlayed);
        Assert.Null((string)s.controller.items.item1AnimHolder.animation.lastPlayed);
        Assert.Equal(3, EnabledObjects(s));
    }

    // Job 3: each quick find steps the combo 2x..6x (capped) and scores at the factor it found;
    // the bar drains in about 3 s and the chain starts again.
    [Theory]
    [MemberData(nameof(Names))]
    public void QuickFindsStepTheComboAndScoreAtItsFactor(string controller, int level, int game, string[] names)
    {
        // Controllers from index 5 on score into GeneralSettings.world2PointsSum and the others
        // into pointsSum, which the two asserts after the loop check.
        bool world1 = Array.IndexOf(LevelScene.Controllers, controller) >= 5;
        var s = new LevelScene(controller, level, game, 0, names);
        s.Wait(1.3f);
        int sum = 0;
        // Seven quick finds score at factors 1 to 6 and then 6 again, so sum ends at 27 times
        // PointsPerObject, while the combo text climbs from 2x and stops at 6x.
        int[] factors = { 1, 2, 3, 4, 5, 6, 6 };
        for (int i = 0; i < factors.Length; i++)
        {
            FindItem(s, names[i]);
            sum += factors[i] * LevelScene.PointsPerObject;
            Assert.Equal(sum, (int)s.controller.pointsSum);
            Assert.Equal($"{Math.Min(i + 2, 6)}x 0.99", s.Combo());
        }
        Assert.Equal(sum, world1 ? GeneralSettings.world2PointsSum : GeneralSettings.pointsSum);
        Assert.Equal(0, world1 ? GeneralSettings.pointsSum : GeneralSettings.world2PointsSum);

        // 2.9 s after the last find the combo still holds. By 3.1 s it has reset, and names[7]
        // scores at factor 1 and starts the chain at 2x again.
        s.Wait(2.9f);
        Assert.StartsWith("6x", s.Combo());
        s.Wait(0.2f);
        Assert.Equal("1x 0.00", s.Combo());
        FindItem(s, names[7]);
        Assert.Equal(sum + LevelScene.PointsPerObject, (int)s.controller.pointsSum);
        Assert.Equal("2x 0.99", s.Combo());
    }

    // Job 4: a miss marks the tap, sounds wrong, ends the combo and the hint; a find clears the marks.
    [Fact]
    public void AMissMarksTheTapAndAFindClearsTheMarks()
    {
        var s = new LevelScene("Three", 3, 2, 50, "Grape", "Padlock", "Spoon", "Key", "Gnome");
        s.Wait(1.3f);
        // A hint taken before the miss shows Hint_1, and the find of Grape leaves it shown, so the
        // miss below is what hides it.
        s.Send("GameController", "Hint");
        FindItem(s, "Grape");
        Assert.True(Scene.Find("Hint_1").activeSelf);
        Assert.StartsWith("2x", s.Combo());

        s.Tap(10, 40);
        GameObject mark = Scene.Find("WrongAnswer_1");
        Assert.True(mark.activeSelf);
        // The mark lands at the tap's x and y, with z set to 20.
        Assert.Equal(new Vector3(10, 40, 20), mark.transform.position);
        Assert.True(s.Sounds.soundWrong.isPlaying);
        Assert.Equal("1x 0.00", s.Combo());
        Assert.False(Scene.Find("Hint_1").activeSelf);
        Assert.True((bool)s.controller.hints.btnHint.interactable);
        Assert.Equal(1, (int)s.controller.numberOfWrongAnswers);

        s.Tap(60, 30);
        Assert.True(Scene.Find("WrongAnswer_2").activeSelf);
        FindItem(s, "Padlock");
        // The find leaves no WrongAnswer-tagged mark active and resets the miss count to 0.
        Assert.Empty(GameObject.FindGameObjectsWithTag("WrongAnswer"));
        Assert.Equal(0, (int)s.controller.numberOfWrongAnswers);
    }

    // Job 4: misses more than 2 s apart don't add up; with all six marks in use a miss does nothing more.
    [Fact]
    public void AGapOverTwoSecondsClearsTheCountAndAFullPoolPlacesNothing()
    {
        var s = new LevelScene("Three", 3, 2, 50, "Grape", "Padlock");
        s.Wait(1.3f);
        // Four quick misses count 4. The count holds 1.9 s after the last one and is 0 at 2.1 s.
        for (int i = 0; i < 4; i++)
            s.Tap(10 + 10 * i, 10);
        Assert.Equal(4, (int)s.controller.numberOfWrongAnswers);
        s.Wait(1.9f);
        Assert.Equal(4, (int)s.controller.numberOfWrongAnswers);
        s.Wait(0.2f);
        Assert.Equal(0, (int)s.controller.numberOfWrongAnswers);
        s.Tap(50, 10);
        s.Tap(60, 10);
        // Two more misses count only 2, short of the penalty, yet the four earlier marks still
        // show, filling all six.
        Assert.Equal(2, (int)s.controller.numberOfWrongAnswers);
        Assert.Equal("gamePlayMenu", s.Menu());
        Assert.Equal(6, GameObject.FindGameObjectsWithTag("WrongAnswer").Length);

        s.Send("GameController", "Hint");
        Assert.True(Scene.Find("Hint_1").activeSelf);
        // Stopping the sound first lets the next assert show that the seventh miss played nothing.
        // It only raised the count to 3 and left the hint and the six marks as they were.
        s.Sounds.soundWrong.Stop();
        s.Tap(70, 10);
        Assert.False(s.Sounds.soundWrong.isPlaying);
        Assert.True(Scene.Find("Hint_1").activeSelf);
        Assert.Equal(3, (int)s.controller.numberOfWrongAnswers);
        Assert.Equal(6, GameObject.FindGameObjectsWithTag("WrongAnswer").Length);
        Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("WrongAnswer"), m => m.transform.position.x == 70);
    }

    // Job 4: five quick misses pause play behind the penalty menu; its countdown resumes play.
    [Fact]
    public void FiveQuickMissesShowThePenaltyWhoseCountdownResumesPlay()
    {
        var s = new LevelScene("Three", 3, 2, 0, "Grape", "Padlock");
        s.Wait(3.8f);
        Assert.Equal("00:02", Clock(s));
        for (int i = 0; i < 4; i++)
            s.Tap(10 + 10 * i, 10);
        Assert.Equal("gamePlayMenu", s.Menu());
        // The fifth quick miss opens the penalty menu with a 5 s countdown that Escape cannot cut
        // short.
        s.Tap(50, 10);
        Assert.Equal("penaltyPauseMenu", s.Menu());
        Assert.False(Variables.startGame);
        Assert.Equal("5", (string)s.controller.scripts.penaltyPauseMenuScript.penaltyTimeText.text);
        s.Key(KeyCode.Escape);
        Assert.Equal("penaltyPauseMenu", s.Menu());
        Assert.False(Variables.startGame);

        // 4 s into the countdown, play is still paused and the clock frozen. By 5.5 s play has
        // resumed, and a further second moves the clock to 00:03.
        s.Wait(4f);
        Assert.Equal("00:02", Clock(s));
        Assert.Equal("penaltyPauseMenu", s.Menu());
        s.Wait(1.5f);
        Assert.Equal("gamePlayMenu", s.Menu());
        Assert.True(Variables.startGame);
        s.Wait(1f);
        Assert.Equal("00:03", Clock(s));
    }

    // Job 5: a hint costs coins, marks the first enabled object for 1.5 s and locks the button;
    // 10 s without a hint nudges the button.
    [Fact]
    public void AHintCostsCoinsAndMarksTheFirstEnabledObject()
    {
        var s = new LevelScene("Three", 3, 2, 50, "Key", "Spoon", "Padlock");
        dynamic hints = s.controller.hints;
        // At 10.8 s there is no nudge yet. By 11.4 s the button animation and the inactivity sound
        // have started.
        s.Wait(1.3f + 9.5f);
        Assert.Null((string)hints.buttonHintAnimHolder.animation.lastPlayed);
        Assert.False(s.Sounds.soundHintInactivity.isPlaying);
        s.Wait(0.6f);
        Assert.NotNull((string)hints.buttonHintAnimHolder.animation.lastPlayed);
        Assert.True(s.Sounds.soundHintInactivity.isPlaying);

        s.Send("GameController", "Hint");
        // The first hint takes 25 of the 50 coins, and the new total is saved to PlayerPrefs as
        // well.
        Assert.Equal(25, GeneralSettings.coins);
        Assert.Equal(25, PlayerPrefs.GetInt("coins"));
        Assert.Equal(Animator.StringToHash("Base Layer.LoseCoins"), (int)hints.lostCoinsAnimator.GetCurrentAnimatorStateInfo(0).fullPathHash);
        // Padlock is Object_3, the first child of HiddenObjects with an enabled collider.
        Vector3 padlock = LevelScene.ObjectPosition(3);
        Assert.Equal(new Vector3(padlock.x, padlock.y, 20), Scene.Find("Hint_1").transform.position);
        Assert.True(Scene.Find("Hint_1").activeSelf);
        Assert.False((bool)hints.btnHint.interactable);
        // Hint_1 still shows at 1.4 s and is gone by 1.6 s, when the button unlocks again.
        s.Wait(1.4f);
        Assert.True(Scene.Find("Hint_1").activeSelf);
        s.Wait(0.2f);
        Assert.False(Scene.Find("Hint_1").activeSelf);
        Assert.True((bool)hints.btnHint.interactable);

        // The second hint spends the last 25 coins. After its mark goes, the button stays locked
        // at 0 coins.
        s.Send("GameController", "Hint");
        Assert.Equal(0, PlayerPrefs.GetInt("coins"));
        Assert.Single(GameObject.FindGameObjectsWithTag("Hint"));
        s.Wait(1.6f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Hint"));
        Assert.False((bool)hints.btnHint.interactable);
    }

    // Job 5: short of coins the hint opens the video menu and stops the clock; either answer, slow
    // or quick, resumes play, the game and one clock.
    [Theory]
    [MemberData(nameof(Levels))]
    public void ShortOfCoinsTheHintOffersAVideoAndEitherAnswerResumesPlay(string controller, int countUpLevel, int timeAttackLevel, int game)
    {
        // The -1 of a controller without a time-attack level is filtered out, so One runs one
        // level and every other controller runs two.
        foreach (int level in new[] { countUpLevel, timeAttackLevel }.Where(l => l >= 0))
        {
            bool timeAttack = level == timeAttackLevel;
            // 10 coins is less than the 25 a hint cost in the hint test. The game argument is 1
            // for time attack and 7 - game otherwise.
            var s = new LevelScene(controller, level, timeAttack ? 1 : 7 - game, 10);
            GameObject shown = ShownGame(s);
            s.Wait(3.8f);
            string[] answers = { "VideoForCoinsYes", "VideoForCoinsNo" };
            for (int i = 0; i < answers.Length; i++)
            {
                string before = Clock(s);
                s.Send("GameController", "Hint");
                Assert.Equal("videoForCoinsMenu", s.Menu());
                Assert.False(Variables.startGame);
                Assert.False(shown.activeSelf);
                Assert.True(s.Sounds.backgroundMenuMusic.isPlaying);
                // The first answer comes after 2.5 s in the menu and the second after 0.2 s.
                // Either way the clock has not moved.
                s.Wait(i == 0 ? 2.5f : 0.2f);
                Assert.Equal(before, Clock(s));

                s.Send("GameController", answers[i]);
                Assert.Equal("gamePlayMenu", s.Menu());
                Assert.True(Variables.startGame);
                Assert.True(shown.activeSelf);
                Assert.True(s.Sounds.backgroundMusic.isPlaying);
                Assert.False(s.Sounds.backgroundMenuMusic.isPlaying);
                Assert.Equal(10, GeneralSettings.coins);
                s.Wait(2.5f);
                // After 2.5 s of play the clock moves 2 s per round: count-up shows 00:04 then
                // 00:06, and time attack shows 00:26 then 00:24. A second clock left running would
                // add more.
                Assert.Equal($"00:{(timeAttack ? 26 - 2 * i : 4 + 2 * i):00}", Clock(s));
            }
        }
    }

    // Job 6: Escape in the intro does nothing; Escape pauses (menu, banner, clock, menu music, game
    // hidden after the animation) and Escape again resumes from where the clock stopped, with one
    // clock after a quick pause too.
    [Theory]
    [MemberData(nameof(Levels))]
    public void EscapePausesAndResumesTheGameAndItsClock(string controller, int countUpLevel, int timeAttackLevel, int game)
    {
        foreach (int level in new[] { countUpLevel, timeAttackLevel }.Where(l => l >= 0))
        {
            bool timeAttack = level == timeAttackLevel;
            // Count-up levels take the table's game, and time-attack levels always use game 1.
            var s = new LevelScene(controller, level, timeAttack ? 1 : game, 0);
            GameObject shown = ShownGame(s);
            s.Wait(0.5f);
            s.Key(KeyCode.Escape);
            Assert.Equal("", s.Menu());
            s.Wait(3.3f);
            Assert.Equal(timeAttack ? "00:28" : "00:02", Clock(s));

            s.Key(KeyCode.Escape);
            Assert.Equal("pauseMenu", s.Menu());
            Assert.True(s.banner.bannerShown);
            Assert.False(Variables.startGame);
            // 0.5 s into the pause, the game and its music still run. By 1.1 s the game is hidden
            // and the menu music plays.
            s.Wait(0.5f);
            Assert.True(shown.activeSelf);
            Assert.True(s.Sounds.backgroundMusic.isPlaying);
            s.Wait(0.6f);
            Assert.False(shown.activeSelf);
            Assert.False(s.Sounds.backgroundMusic.isPlaying);
            Assert.True(s.Sounds.backgroundMenuMusic.isPlaying);
            s.Wait(2f);
            Assert.Equal(timeAttack ? "00:28" : "00:02", Clock(s));

            s.Key(KeyCode.Escape);
            Assert.Equal("gamePlayMenu", s.Menu());
            Assert.False(s.banner.bannerShown);
            Assert.True(shown.activeSelf);
            Assert.True(s.Sounds.backgroundMusic.isPlaying);
            Assert.False(s.Sounds.backgroundMenuMusic.isPlaying);
            s.Wait(1.5f);
            Assert.True(Variables.startGame);
            // 1.5 s after resuming, the clock has moved one second on from where it stopped: 00:02
            // to 00:03, or 00:28 to 00:27.
            Assert.Equal(timeAttack ? "00:27" : "00:03", Clock(s));

            // A pause and resume 0.2 s apart, then 2.5 s of play: the clock moves exactly two more
            // seconds, to 00:05 or 00:25.
            s.Key(KeyCode.Escape);
            s.Wait(0.2f);
            s.Key(KeyCode.Escape);
            s.Wait(2.5f);
            Assert.Equal(timeAttack ? "00:25" : "00:05", Clock(s));
        }
    }
}
