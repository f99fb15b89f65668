/// <summary>
/// Supplies fixed challenge definitions: each static factory returns a new, not-yet-completed event
/// of one concrete type with a hard-coded target, and ScenarioBoxCreator collects them in groups of
/// three by their W0Bn prefix. Targets for the cumulative kinds (marble colours and games played)
/// are summed across games. Targets for the in-one-game kinds are compared against a single game's
/// value.
/// </summary>
public class ScenarioEventsCreator {
	
	
	/// <summary>
	/// All factories are static, so no instance is required to call them.
	/// </summary>
	public ScenarioEventsCreator(){}

	public static AbstractScenarioEvent createW0B0E1(){
		// Every factory starts its event as not completed. Passing true would make isCompleted
		// report success before any update.
		bool completed = false;
		// Red marbles accumulate, so 20 can be reached over several games, for example 12 and then
		// 8.
		int totalNumber =20;

		return new ScenarioEventColectRedMarbles (completed, totalNumber);
	}

	public static AbstractScenarioEvent createW0B0E2(){
		bool completed = false;
		// Completes on the third updateEvent call, because each call adds one.
		int totalNumber =3;
		
		return new ScenarioEventPlayGames (completed, totalNumber);
	}

	public static AbstractScenarioEvent createW0B0E3(){
		bool completed = false;
		// Must be reached within one game: a best of 150 followed by a game of 180 still leaves
		// the event pending.
		int totalNumber =200;
		
		return new ScenarioEventColectMarblesInOneGame (completed, totalNumber);
	}

	public static AbstractScenarioEvent createW0B1E1(){
		bool completed = false;
		// A single game whose GameSummary.getBigMatch value is 3 or more completes this event.
		int totalNumber =3;
		
		return new ScenarioEventColectBigMatchesInOneGame (completed, totalNumber);
	}
	
	public static AbstractScenarioEvent createW0B1E2(){
		bool completed = false;
		// Compared with one game's points, so two games of 2000 do not meet 3000.
		int totalNumber =3000;
		
		return new ScenarioEventColectPointsInOneGame (completed, totalNumber);
	}

	public static AbstractScenarioEvent createW0B1E3(){
		bool completed = false;
		// Cumulative blue target, summed across every update.
		int totalNumber =300;
		
		return new ScenarioEventColectBlueMarbles (completed, totalNumber);
	}


	public static AbstractScenarioEvent createW0B2E1(){
		bool completed = false;
		int totalNumber =500;

		return new ScenarioEventColectMarblesInOneGame (completed, totalNumber);
	}
	
	public static AbstractScenarioEvent createW0B2E2(){
		bool completed = false;
		int totalNumber =10;
		
		return new ScenarioEventPlayGames (completed, totalNumber);
	}
	
	public static AbstractScenarioEvent createW0B2E3(){
		bool completed = false;
		int totalNumber =800;
		
		return new ScenarioEventColectGreenMarbles (completed, totalNumber);
	}

	public static AbstractScenarioEvent createW0B3E1(){
		bool completed = false;
		// Same big-match type as W0B1E1, with a higher single-game target of 7.
		int totalNumber =7;
		
		return new ScenarioEventColectBigMatchesInOneGame (completed, totalNumber);
	}
	
	public static AbstractScenarioEvent createW0B3E2(){
		bool completed = false;
		int totalNumber =1300;
		
		return new ScenarioEventColectRedMarbles (completed, totalNumber);
	}
	
	public static AbstractScenarioEvent createW0B3E3(){
		bool completed = false;
		// A single game must score at least 20000 points.
		int totalNumber =20000;
		
		return new ScenarioEventColectPointsInOneGame (completed, totalNumber);
	}

	public static AbstractScenarioEvent createW0B4E1(){
		bool completed = false;
		int totalNumber =2000;
		
		return new ScenarioEventColectBlueMarbles (completed, totalNumber);
	}
	
	public static AbstractScenarioEvent createW0B4E2(){
		bool completed = false;
		// Uses the same target value as W0B4E1 but a different colour and event type.
		int totalNumber =2000;
		
		return new ScenarioEventColectGreenMarbles (completed, totalNumber);
	}
	
	public static AbstractScenarioEvent createW0B4E3(){
		bool completed = false;
		int totalNumber =30000;
		
		return new ScenarioEventColectPointsInOneGame (completed, totalNumber);
	}

	public static AbstractScenarioEvent createW0B5E1(){
		bool completed = false;
		int totalNumber =10;
		
		return new ScenarioEventColectBigMatchesInOneGame (completed, totalNumber);
	}
	
	public static AbstractScenarioEvent createW0B5E2(){
		bool completed = false;
		// Needs twenty updates, one per game played.
		int totalNumber =20;
		
		return new ScenarioEventPlayGames (completed, totalNumber);
	}
	
	public static AbstractScenarioEvent createW0B5E3(){
		bool completed = false;
		int totalNumber =1000;
		
		return new ScenarioEventColectMarblesInOneGame (completed, totalNumber);
	}

	public static AbstractScenarioEvent createW0B6E1(){
		bool completed = false;
		int totalNumber =5000;
		
		return new ScenarioEventColectRedMarbles (completed, totalNumber);
	}
	
	public static AbstractScenarioEvent createW0B6E2(){
		bool completed = false;
		// Cumulative yellow target. This is the only factory here that creates a yellow-marble
		// event.
		int totalNumber =5000;
		
		return new ScenarioEventColectYellowMarbles (completed, totalNumber);
	}
	
	public static AbstractScenarioEvent createW0B6E3(){
		bool completed = false;
		int totalNumber =40000;
		
		return new ScenarioEventColectPointsInOneGame (completed, totalNumber);
	}

	public static AbstractScenarioEvent createW0B7E1(){
		bool completed = false;
		int totalNumber =1500;
		
		return new ScenarioEventColectMarblesInOneGame (completed, totalNumber);
	}
	
	public static AbstractScenarioEvent createW0B7E2(){
		bool completed = false;
		int totalNumber =30;
		
		return new ScenarioEventPlayGames (completed, totalNumber);
	}
	
	public static AbstractScenarioEvent createW0B7E3(){
		bool completed = false;
		int totalNumber =5000;
		
		return new ScenarioEventColectGreenMarbles (completed, totalNumber);
	}

	public static AbstractScenarioEvent createW0B8E1(){
		bool completed = false;
		// At 15, the highest big-match target among these factories.
		int totalNumber =15;
		
		return new ScenarioEventColectBigMatchesInOneGame (completed, totalNumber);
	}
	
	public static AbstractScenarioEvent createW0B8E2(){
		bool completed = false;
		// At 50000, the largest points target among these factories.
		int totalNumber =50000;
		
		return new ScenarioEventColectPointsInOneGame (completed, totalNumber);
	}
	
	public static AbstractScenarioEvent createW0B8E3(){
		bool completed = false;
		// Cumulative blue target of 6000, reached by summing many games.
		int totalNumber =6000;
		
		return new ScenarioEventColectBlueMarbles (completed, totalNumber);
	}


}
