/*
 * Each simulated game resets a shared static game summary, fills it with colour counts, total
 * marbles, points and big matches, then asks every given event to update from it. Colour and
 * game-count events add up across games, while one-game events keep their highest single-game
 * value. All tests share that static summary, and parallel test runs are turned off.
 */
using System.Collections.Generic;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The quest rules that the levels rest on.</summary>
public class ScenarioTests {

    /// <summary>
    /// The summary is reset first so each call describes one game. The total marble count is
    /// recorded separately as the sum of the four colours.
    /// </summary>
    static void EndGame(int red, int green, int blue, int yellow, int points, int bigMatches, params AbstractScenarioEvent[] events) {
        GameSummary.resetSummary();
        GameSummary.addRedMarbles(red);
        GameSummary.addGreenMarbles(green);
        GameSummary.addBlueMarbles(blue);
        GameSummary.addYellowMarbles(yellow);
        GameSummary.addMarbles(red + green + blue + yellow);
        GameSummary.addPoints(points);
        GameSummary.addBigMatch(bigMatches);
        foreach (AbstractScenarioEvent e in events) {
            e.updateEvent();
        }
    }

    [Fact]
    public void ColourCountsAndGamesAddUpWhileOneGameCountsKeepTheBest() {
        AbstractScenarioEvent[] events = {
            new ScenarioEventColectRedMarbles(false, 5000), new ScenarioEventColectGreenMarbles(false, 5000),
            new ScenarioEventColectBlueMarbles(false, 5000), new ScenarioEventColectYellowMarbles(false, 5000),
            new ScenarioEventPlayGames(false, 30), new ScenarioEventColectMarblesInOneGame(false, 5000),
            new ScenarioEventColectPointsInOneGame(false, 50000), new ScenarioEventColectBigMatchesInOneGame(false, 15),
        };
        EndGame(1, 2, 3, 4, 900, 2, events);
        // Traced: red 1+10=11, games 2, one-game marbles max(10,100)=100, points max(900,300)=900,
        // big matches max(2,1)=2.
        EndGame(10, 20, 30, 40, 300, 1, events);

        Assert.Equal(new[] { 11, 22, 33, 44, 2, 100, 900, 2 }, System.Array.ConvertAll(events, e => e.getCurrentNumber()));
        Assert.DoesNotContain(events, e => e.isCompleted());
    }

    [Fact]
    public void AnEventCompletesAtItsTargetAndStaysCompleted() {
        ScenarioEventColectRedMarbles red = new ScenarioEventColectRedMarbles(false, 20);
        ScenarioEventPlayGames games = new ScenarioEventPlayGames(false, 2);
        ScenarioEventColectBigMatchesInOneGame big = new ScenarioEventColectBigMatchesInOneGame(false, 3);
        ScenarioEventColectPointsInOneGame points = new ScenarioEventColectPointsInOneGame(false, 3000);

        // Each value sits just below its target: 19 of 20 red, 1 of 2 games, 2 of 3 big matches,
        // 2999 of 3000 points.
        EndGame(19, 0, 0, 0, 2999, 2, red, games, big, points);
        Assert.False(red.isCompleted() || games.isCompleted() || big.isCompleted() || points.isCompleted());

        // Reaching exactly the target completes it: red 19+1=20, a second game, 3 big matches,
        // 3000 points.
        EndGame(1, 0, 0, 0, 3000, 3, red, games, big, points);
        Assert.True(red.isCompleted() && games.isCompleted() && big.isCompleted() && points.isCompleted());

        // A weaker later game does not undo completion.
        EndGame(0, 0, 0, 0, 10, 0, big, points);
        Assert.True(big.isCompleted() && points.isCompleted());
    }

    [Fact]
    public void DescriptionsGiveTheLeftOrBestLineUntilCompleted() {
        ScenarioEventColectBlueMarbles blue = new ScenarioEventColectBlueMarbles(false, 300);
        ScenarioEventPlayGames games = new ScenarioEventPlayGames(false, 3);
        ScenarioEventColectMarblesInOneGame marbles = new ScenarioEventColectMarblesInOneGame(false, 200);
        // Traced: blue 300-120=180 left, games 3-1=2 left, one-game marbles 120+30=150 best.
        EndGame(0, 0, 120, 30, 0, 0, blue, games, marbles);

        Assert.Equal("Collect 300 blue marbles.\n180 left", blue.getDescription());
        Assert.Equal("Play 3 games.\n2 left", games.getDescription());
        Assert.Equal("Collect 200 marbles in one game.\n150 best", marbles.getDescription());

        // Blue reaches 120+180=300 and one game gives 230 marbles, so both descriptions drop their
        // progress line.
        EndGame(0, 0, 180, 50, 0, 0, blue, marbles);
        Assert.Equal("Collect 300 blue marbles.", blue.getDescription());
        Assert.Equal("Collect 200 marbles in one game.", marbles.getDescription());
    }

    [Fact]
    public void ABoxCompletesWhenItsThreeEventsDo() {
        ScenarioBox box = ScenarioBoxCreator.createW0B0();
        List<AbstractScenarioEvent> events = box.getEvents();

        events[0].setCompleted(true);
        events[2].setCompleted(true);
        // Completion is counted per event, in any order.
        Assert.Equal(2, box.getNumberOfCompletedEvents());
        Assert.False(box.isCompleted());

        events[1].setCompleted(true);
        Assert.True(box.isCompleted());
    }
}
