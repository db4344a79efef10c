/*
 * Checks which monitor list the schedule returns for a time of day. A variant applies when its
 * from–until window holds the time: the end is exclusive, windows may wrap past midnight, and
 * equal bounds cover the whole day. Otherwise the scene's base list is returned.
 */
using MonitorSwitcher.Core.Scenes;

namespace MonitorSwitcher.Core.Tests;

public class SceneScheduleTests
{
    private static readonly SceneMonitorSettings[] Base = [new() { brightness = 50 }];
    private static readonly SceneMonitorSettings[] Night = [new() { brightness = 10 }];
    private static readonly SceneMonitorSettings[] Day = [new() { brightness = 90 }];

    private static Scene SceneWith(params SceneVariant[] variants) => new() { monitors = Base, variants = variants };

    [Theory]
    [InlineData("12:00", "day")]
    [InlineData("08:00", "day")]     // the end is exclusive, so 08:00 belongs to the day
    [InlineData("19:00", "night")]
    [InlineData("23:30", "night")]
    [InlineData("07:59", "night")]   // across midnight
    public void PicksTheVariantWhoseWindowHoldsNow(string now, string expected)
    {
        Scene scene = SceneWith(
            new SceneVariant { from = "19:00", until = "08:00", monitors = Night },
            new SceneVariant { from = "08:00", until = "19:00", monitors = Day });

        SceneMonitorSettings[] settings = SceneSchedule.SettingsFor(scene, TimeOnly.Parse(now));

        // Assert.Same checks that the very array from the chosen variant is returned, not an equal
        // copy.
        Assert.Same(expected == "day" ? Day : Night, settings);
    }

    [Fact]
    public void EqualBoundsMeanAlwaysAndBadTimesMeanNever()
    {
        TimeOnly noon = new(12, 0);
        // Equal from and until values make the variant match at any time.
        Assert.Same(Night, SceneSchedule.SettingsFor(SceneWith(new SceneVariant { from = "06:00", until = "06:00", monitors = Night }), noon));
        // A one-digit hour or a null bound makes the variant never match, so the base list comes
        // back.
        Assert.Same(Base, SceneSchedule.SettingsFor(SceneWith(new SceneVariant { from = "6:00", until = "23:00", monitors = Night }), noon));
        Assert.Same(Base, SceneSchedule.SettingsFor(SceneWith(new SceneVariant { from = "06:00", until = null, monitors = Night }), noon));
        Assert.Same(Base, SceneSchedule.SettingsFor(new Scene { monitors = Base }, noon));
    }
}
