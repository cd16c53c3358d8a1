using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShowFpsTests
{
    // Runs until the next reading and returns it (the text is blanked first).
    static Text Reading(float frame)
    {
        Time.captureDeltaTime = frame;
        Text text = Play.Find<Text>("GameCanvas/FPSText");
        text.text = "";
        Assert.True(Play.Until(() => text.text != "", 1f));
        return text;
    }

    [Fact]
    public void TheGameShowsFiftyFpsInGreenEveryHalfSecond()
    {
        Play.Level(0);
        Reading(0.02f);
        Text text = Play.Find<Text>("GameCanvas/FPSText");
        text.text = "";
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
            Reading(0.02f);
            Text text = Reading(0.1f);
            Assert.Equal("10", text.text);
            Assert.Equal(Color.yellow, text.color);
            text = Reading(0.2f);
            Assert.Equal("5", text.text);
            Assert.Equal(Color.red, text.color);
        }
        finally
        {
            Time.captureDeltaTime = 0.02f;
        }
    }
}
