/*
 * One level of the game as a list of scenario events; the class is serializable so AllTime can
 * write and read the whole box list as one binary file. A box counts as completed when every event
 * reports completed.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ScenarioBox {
    private List<AbstractScenarioEvent> _events;

    public ScenarioBox(List<AbstractScenarioEvent> events) {
        this._events = events;
    }

    public List<AbstractScenarioEvent> getEvents() {
        return _events;
    }

    public int getNumberOfCompletedEvents() {
        int completedEvents = 0;

        foreach (AbstractScenarioEvent scenarioEvent in getEvents()) {
            bool completed = scenarioEvent.isCompleted();
            if (completed) {
                completedEvents++;
            }
        }

        return completedEvents;
    }

    /// <summary>
    /// An empty event list counts as completed, since 0 equals a count of 0.
    /// </summary>
    public bool isCompleted() {
        return getNumberOfCompletedEvents() == getEvents().Count;
    }
}
