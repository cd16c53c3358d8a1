/*
 * Checks the FPS label: it updates every half second and is green at 50, yellow at 10 and red at 5
 * frames per second, with the rate set through the fps command.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShowFpsTests
{
    // At that frame rate, runs until the next reading and returns it (the text is blanked first).
    static Text Reading(int fps)
    {
        Program.Command("fps " + fps, null);
        Text text = Play.Find<Text>("GameCanvas/FPSText");
        // Blanking the text makes any new reading visible.
        text.text = "";
        Assert.True(Play.Until(() => text.text != "", 1f));
        return text;
    }

    [Fact]
    public void TheGameShowsFiftyFpsInGreenEveryHalfSecond()
    {
        Play.Level(0);
        // This first reading lines the test up with the label's half-second cycle.
        Reading(50);
        Text text = Play.Find<Text>("GameCanvas/FPSText");
        text.text = "";
        // No reading appears within 0.48 s, and one appears by 0.5 s.
        Play.Wait(0.48f);
        Assert.Equal("", text.text);
        Play.Wait(0.02f);
        Assert.Equal("50", text.text);
        Assert.Equal(Color.green, text.color);
    }

    [Fact]
    public void TenFpsIsYellowAndFiveIsRed()
    {
        Play.Level(0);
        try
        {
            Reading(50);
            Text text = Reading(10);
            Assert.Equal("10", text.text);
            Assert.Equal(Color.yellow, text.color);
            text = Reading(5);
            Assert.Equal("5", text.text);
            Assert.Equal(Color.red, text.color);
            Assert.Contains("Text \"5\" color=RGBA(1.000, 0.000, 0.000, 1.000)", Play.Show("FPSText"));
        }
        finally
        {
            // The frame time goes back to 0.02 s so later tests do not run at the rate this test
            // left.
            Time.captureDeltaTime = 0.02f;
        }
    }
}
