/*
 * Builds ScenarioBox objects, each from three events that ScenarioEventsCreator supplies. Every
 * createW0Bn method makes a new list and appends the E1, E2 and E3 events that share its W0Bn
 * name, in that order. It then passes the list to the ScenarioBox constructor and returns the box.
 * The event factories construct a new event object on every call, so two boxes built by the same
 * method do not share event progress.
 */
using System.Collections.Generic;

public class ScenarioBoxCreator {


	/// <summary>
	/// Every builder here is static, so callers do not need an instance of this class.
	/// </summary>
	public ScenarioBoxCreator(){}


	/// <summary>
	/// The list order E1, E2, E3 is the order in which ScenarioBox receives the events.
	/// </summary>
	public static ScenarioBox createW0B0(){
		List<AbstractScenarioEvent> events = new List<AbstractScenarioEvent> ();

		events.Add(ScenarioEventsCreator.createW0B0E1());
		events.Add(ScenarioEventsCreator.createW0B0E2());
		events.Add(ScenarioEventsCreator.createW0B0E3());

		// The box is built only after all three events have been added.
		ScenarioBox newBox = new ScenarioBox (events);
		return newBox;
	}

	public static ScenarioBox createW0B1(){
		List<AbstractScenarioEvent> events = new List<AbstractScenarioEvent> ();

		events.Add(ScenarioEventsCreator.createW0B1E1());
		events.Add(ScenarioEventsCreator.createW0B1E2());
		events.Add(ScenarioEventsCreator.createW0B1E3());

		ScenarioBox newBox = new ScenarioBox (events);
		return newBox;
	}

	public static ScenarioBox createW0B2(){
		List<AbstractScenarioEvent> events = new List<AbstractScenarioEvent> ();

		events.Add(ScenarioEventsCreator.createW0B2E1());
		events.Add(ScenarioEventsCreator.createW0B2E2());
		events.Add(ScenarioEventsCreator.createW0B2E3());

		ScenarioBox newBox = new ScenarioBox (events);
		return newBox;
	}

	public static ScenarioBox createW0B3(){
		List<AbstractScenarioEvent> events = new List<AbstractScenarioEvent> ();

		events.Add(ScenarioEventsCreator.createW0B3E1());
		events.Add(ScenarioEventsCreator.createW0B3E2());
		events.Add(ScenarioEventsCreator.createW0B3E3());

		ScenarioBox newBox = new ScenarioBox (events);
		return newBox;
	}

	public static ScenarioBox createW0B4(){
		List<AbstractScenarioEvent> events = new List<AbstractScenarioEvent> ();

		events.Add(ScenarioEventsCreator.createW0B4E1());
		events.Add(ScenarioEventsCreator.createW0B4E2());
		events.Add(ScenarioEventsCreator.createW0B4E3());

		ScenarioBox newBox = new ScenarioBox (events);
		return newBox;
	}

	public static ScenarioBox createW0B5(){
		List<AbstractScenarioEvent> events = new List<AbstractScenarioEvent> ();

		events.Add(ScenarioEventsCreator.createW0B5E1());
		events.Add(ScenarioEventsCreator.createW0B5E2());
		events.Add(ScenarioEventsCreator.createW0B5E3());

		ScenarioBox newBox = new ScenarioBox (events);
		return newBox;
	}


	/// <summary>
	/// Same three-event pattern; only the factory names change from box to box.
	/// </summary>
	public static ScenarioBox createW0B6(){
		List<AbstractScenarioEvent> events = new List<AbstractScenarioEvent> ();


		events.Add(ScenarioEventsCreator.createW0B6E1());
		events.Add(ScenarioEventsCreator.createW0B6E2());
		events.Add(ScenarioEventsCreator.createW0B6E3());


		ScenarioBox newBox = new ScenarioBox (events);
		return newBox;
	}

	public static ScenarioBox createW0B7(){
		List<AbstractScenarioEvent> events = new List<AbstractScenarioEvent> ();


		events.Add(ScenarioEventsCreator.createW0B7E1());
		events.Add(ScenarioEventsCreator.createW0B7E2());
		events.Add(ScenarioEventsCreator.createW0B7E3());


		ScenarioBox newBox = new ScenarioBox (events);
		return newBox;
	}

	/// <summary>
	/// createW0B8 is the last builder in this class. A new box needs a matching trio of factories
	/// in ScenarioEventsCreator.
	/// </summary>
	public static ScenarioBox createW0B8(){
		List<AbstractScenarioEvent> events = new List<AbstractScenarioEvent> ();


		events.Add(ScenarioEventsCreator.createW0B8E1());
		events.Add(ScenarioEventsCreator.createW0B8E2());
		events.Add(ScenarioEventsCreator.createW0B8E3());


		ScenarioBox newBox = new ScenarioBox (events);
		return newBox;
	}


}
