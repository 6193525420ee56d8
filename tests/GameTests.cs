/*
 * Tests play the Level through Game.Step one input line at a time, as the console loop does, and
 * check the objects' state through Game's static fields. Each test's constructor reloads the
 * Level, which rebuilds every object and clears the stub's contacts and coroutines. Time.time,
 * however, keeps counting across tests. A key on two lines in a row counts as held, so presses are
 * split by empty lines.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
using Xunit;

// Each test plays the Level as the start does: one input line at a time through Game.Step.
public class GameTests
{
    public GameTests()
    {
        Game.Start();
        Game.Step("load Level");
    }

    static Vector3 Nuko => Game.nuko.transform.position;

    static void Play(params string[] lines)
    {
        foreach (string line in lines)
        {
            Game.Step(line);
        }
    }

    // Plays the dialogue through, then walks off Npc and back, now to paint its shadow.
    static void UnlockPaintingAtNpc() => Play("50 W", "E", "", "Return", "", "Return", "20 S", "20 W");

    [Fact]
    public void WalkMovesAwayFromTheCameraAndBackOnTheGround()
    {
        // The expected values rest on one unit of movement per ten frames: 10 frames × 0.02 s ×
        // Speed 5.
        Game.Step("10 W");
        Assert.Equal(1, Nuko.z, 3);
        Game.Step("10 S");
        Assert.Equal(0, Nuko.z, 3);
        Assert.Equal(0, Nuko.y);
    }

    [Fact]
    public void CameraTurnsRoundNukoHoldsItsPitchAndIsPulledInByTheWall()
    {
        // The camera must swing round Nuko at the same distance of 10 and move to negative x.
        Game.Step("mx=100");
        Assert.Equal(10, (Game.cam.position - Nuko).magnitude, 3);
        Assert.True(Game.cam.position.x < -1);
        // The turn carries the camera toward the wall at (−5, −5), so the ray to it hits the wall
        // and draws the camera in under 9.
        Game.Step("11 mx=50");
        Assert.True((Game.cam.position - Nuko).magnitude < 9);
        Game.Step("50 my=100");
        Assert.Equal(7.66, Game.cam.position.y, 2);
    }

    [Fact]
    public void TalkBubbleShowsNearNpcAndEOpensHelloHoldingNuko()
    {
        // 50 frames reach z = 5, inside the Npc overlap; 20 frames back reach z = 3, outside it.
        Game.Step("50 W");
        Assert.True(Game.talkBubble.activeSelf);
        Game.Step("20 S");
        Assert.False(Game.talkBubble.activeSelf);
        Play("20 W", "E");
        Assert.True(Game.panels[0].gameObject.activeInHierarchy);
        // With the panel open, ten frames of W must leave Nuko at z = 5.
        Game.Step("10 W");
        Assert.Equal(5, Nuko.z, 3);
    }

    [Fact]
    public void EachReturnAdvancesOnePanelAndTheLastUnlocksPainting()
    {
        Play("50 W", "E");
        // Five frames holding Return are one press, since only the first of them is a key-down.
        Game.Step("5 Return");
        Assert.False(Game.panels[0].gameObject.activeSelf);
        Assert.True(Game.panels[1].gameObject.activeInHierarchy);
        // The empty line releases Return, so the next Return is a new press.
        Play("", "Return");
        Assert.False(Game.dialoguePanel.activeSelf);
        Assert.True(Game.player.enabled);
        Assert.True(Game.paintSlider.gameObject.activeSelf);
        Assert.True(Game.interaction.shadowTutorial);
        Assert.Equal("BringShadowTutorial", Game.npc.tag);
        Assert.False(Game.gate.activeSelf);
    }

    [Fact]
    public void ALastPanelWithANextPanelClosesAndChainsOn()
    {
        // Ask is made to chain on to Thanks before the dialogue is played.
        Game.panels[1].isThereNextPanel = true;
        Game.panels[1].nextPanel = Game.panels[2].gameObject;
        UnlockPaintingAtNpc();
        Assert.False(Game.dialoguePanel.activeSelf);
        Assert.True(Game.player.enabled);
        Assert.True(Game.panels[2].gameObject.activeSelf);
    }

    [Fact]
    public void TypewriterTypesOneCharacterPerTypingSpeedWithABlipEach()
    {
        Play("50 W", "E");
        Text text = Game.panels[0].GetComponent<Text>();
        // One frame must show one character, three more only the second, and 50 the whole text
        // with one blip per character.
        Game.Step("");
        Assert.Equal("H", text.text);
        Game.Step("3");
        Assert.Equal("He", text.text);
        Game.Step("50");
        Assert.Equal(Game.panels[0].GetComponent<TypewriterEffect>().fullText, text.text);
        Assert.Equal(text.text.Length, Game.panels[0].GetComponent<AudioSource>().oneShotsPlayed);
    }

    [Fact]
    public void PaintingRestoresTheTutorialShadowThenTheTree()
    {
        // Walking to the tree before painting is unlocked must not show the shadow bar.
        Game.Step("60 D");
        Assert.False(Game.shadowSlider.gameObject.activeSelf);
        Game.Step("60 A");
        UnlockPaintingAtNpc();
        Game.Step("10 Space");
        Assert.Equal(1, Game.shadowSlider.value, 3);
        Assert.Contains("StartBrushing", Game.interaction.brushPart.triggers);
        Assert.True(Game.interaction.GetComponent<AudioSource>().isPlaying);
        // Releasing Space must reset the bar to 0.
        Game.Step("");
        Assert.Equal(0, Game.shadowSlider.value);
        Game.Step("100 Space");
        Assert.Equal(ShadowCastingMode.On, Game.npc.GetComponent<Renderer>().shadowCastingMode);
        Assert.True(Game.panels[2].gameObject.activeInHierarchy);
        // Closes Thanks, walks back to z = 0, then 60 frames right to the tree at x = 6.
        Play("", "Return", "50 S", "60 D");
        Assert.True(Game.shadowSlider.gameObject.activeSelf);
        Game.Step("20 S");
        Assert.False(Game.shadowSlider.gameObject.activeSelf);
        Play("20 W", "100 Space");
        Assert.Equal(ShadowCastingMode.On, Game.tree.myMesh.shadowCastingMode);
        Assert.Equal(ShadowCastingMode.On, Game.tree.meshes[0].shadowCastingMode);
        Assert.Equal(2, Game.interaction.shadowsPainted);
    }

    [Fact]
    public void PaintDrainsStaysEmptyBelowATenthAndTheBucketRefillsIt()
    {
        UnlockPaintingAtNpc();
        for (int i = 0; i < 8; i++)
        {
            // Each round holds Space for 99 frames, then releases it; eight rounds must drain the
            // paint from 7 to 0.
            Play("99 Space", "");
        }
        Assert.Equal(0, Game.paintSlider.value);
        Game.paintSlider.value = 0.05f;
        Game.Step("5 Space");
        Assert.Equal(0, Game.shadowSlider.value);
        // Walks back to z = 0, then 60 frames left to x = −6, where the bucket box overlaps the
        // interaction box, and E must refill the paint to 7.
        Play("", "50 S", "60 A", "E");
        Assert.Equal(7, Game.paintSlider.value);
        Assert.False(Game.interaction.isPaintEmpty);
    }

    [Fact]
    public void ButtonLoadsScenesInTheBuildOnly()
    {
        // Start reloads the Menu. A name missing from buildSettings must leave the Menu showing,
        // while Level and Menu load both ways.
        Game.Start();
        Assert.Equal("Menu", Game.Step("load Nowhere"));
        Assert.StartsWith("Level", Game.Step("load Level"));
        Assert.Equal("Menu", Game.Step("load Menu"));
    }
}
