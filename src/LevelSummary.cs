/*
 * Fills the level summary screen from AllTime's current box: a 1-based level label, then the first
 * three events as numbered lines, blue when completed and red when not, each with a star set to
 * its completed state. Start reads events[0] to events[2], so the current box must hold at least
 * three events.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelSummary : MonoBehaviour {

    public TextMesh currentLevelTextMesh;

    public TextMesh firstQuestTextMesh;
    public TextMesh secondQuestTextMesh;
    public TextMesh thirdQuestTextMesh;

    public ScenarioQuestStar quest1Star;
    public ScenarioQuestStar quest2Star;
    public ScenarioQuestStar quest3Star;


    // Use this for initialization
    void Start() {
        ScenarioBox box = AllTime.getCurrentBox();
        List<AbstractScenarioEvent> events = box.getEvents();

        // getCurrentBoxLevel is zero-based; adding 1 shows the first box as "Level 1".
        currentLevelTextMesh.text = "Level " + (AllTime.getCurrentBoxLevel() + 1);

        firstQuestTextMesh.text = prepareDescription(1, events[0]);
        secondQuestTextMesh.text = prepareDescription(2, events[1]);
        thirdQuestTextMesh.text = prepareDescription(3, events[2]);

        quest1Star.updateStar(events[0].isCompleted());
        quest2Star.updateStar(events[1].isCompleted());
        quest3Star.updateStar(events[2].isCompleted());
    }

    /// <summary>
    /// Example: a completed second event gives "&lt;color=blue&gt;2. " + its description +
    /// "&lt;/color&gt;"; the tags need rich text on the TextMesh.
    /// </summary>
    private string prepareDescription(int index, AbstractScenarioEvent scenarioEvent) {
        string description = string.Empty;

        //color tag
        if (scenarioEvent.isCompleted()) {
            description += "<color=blue>";
        } else {
            description += "<color=red>";
        }

        //text
        description += index + ". ";
        description += scenarioEvent.getDescription();

        //close color tag
        description += "</color>";

        return description;
    }

    // Update is called once per frame
    void Update() {

    }
}
