/*
 * Register gives the engine one builder per scene name, and Engine.Step calls the matching builder
 * after clearing the old scene, so Register must run before the first Application.LoadLevel. Each
 * builder only creates objects and sets fields. Their Awake runs as soon as Engine.Step has built
 * the scene, and Start runs on the next frame. Add attaches a script and fills its public Material
 * and AudioClip fields by reflection. Shown also gives the object a Renderer, so Host's show
 * command lists it with its material, while Text and Texts make TextMesh objects that show lists
 * with their text.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's three scenes in code, as the engine would load them, with the components the
/// scripts look up and their public fields wired. Materials and clips are placeholders named
/// after their field.
/// </summary>
public static class Scenes {

    /// <summary>
    /// Rows on one page of each highscore list: Texts makes, for example, Score1 to Score5.
    /// </summary>
    const int ROWS_PER_PAGE = 5;

    public static void Register() {
        // These names are the keys Application.LoadLevel uses; a name not registered here throws
        // when Engine.Step looks it up.
        Engine.RegisterScene("HomeScene", BuildHome);
        Engine.RegisterScene("MiniGame", BuildMiniGame);
        Engine.RegisterScene("Highscores", BuildHighscores);
    }

    /// <summary>The persistent player state and the music, made once before the first scene.</summary>
    public static void MakeAllTime() {
        // Made outside every builder, so it exists before the first load; a load removes it unless
        // its root object is marked kept by DontDestroyOnLoad.
        GameObject allTime = new GameObject("AllTime");
        allTime.AddComponent<AudioSource>().clip = new AudioClip("backgroundMusic");
        Add<AllTime>(allTime);
        Add<AllTimeSound>(allTime);
    }

    static void BuildHome() {
        Levels levels = Add<Levels>(new GameObject("Levels"));
        levels.bestScoreTextMesh = Text("BestScore");
        for (int i = 0; i < 9; i++) {
            // Fills the public fields level0 to level8 by name, each with an object named Level0
            // to Level8; a field missing from Levels makes GetField return null and this line
            // throw.
            typeof(Levels).GetField("level" + i).SetValue(levels, Shown<ScenarioLevel>("Level" + i));
        }

        LevelSummary summary = Add<LevelSummary>(new GameObject("LevelSummary"));
        summary.currentLevelTextMesh = Text("LevelText");
        summary.firstQuestTextMesh = Text("Quest1");
        summary.secondQuestTextMesh = Text("Quest2");
        summary.thirdQuestTextMesh = Text("Quest3");
        summary.quest1Star = Shown<ScenarioQuestStar>("QuestStar1");
        summary.quest2Star = Shown<ScenarioQuestStar>("QuestStar2");
        summary.quest3Star = Shown<ScenarioQuestStar>("QuestStar3");

        Shown<ScenarioPlayBtn>("ScenarioPlayBtn");
        Shown<HighscoresBtn>("HighscoresBtn");
        Shown<QuitBtn>("QuitBtn");
        Shown<MuteBtn>("MuteBtn");
    }

    static void BuildMiniGame() {
        MarblesCreator creator = Add<MarblesCreator>(new GameObject("MarblesCreator"));
        // Prefabs stay out of the engine's object list, so they never update or show; the Renderer
        // from Shown is copied into every instance, which Marble.setMarbleColor and
        // MarbleArrow.setMarbleArrowType need.
        creator.marblePrefab = Shown<Marble>(Engine.Prefab("Marble"));
        creator.marbleArrowPrefab = Shown<MarbleArrow>(Engine.Prefab("MarbleArrow"));
        Add<SelectedMarbles>(new GameObject("SelectedMarbles"));
        Add<Dragging>(new GameObject("Dragging"));
        Add<MarblesDroper>(new GameObject("MarblesDroper"));

        ScoreHandler score = Add<ScoreHandler>(new GameObject("ScoreHandler"));
        score.totalScoreTextMesh = Text("Score");
        GameObject miniScore = Engine.Prefab("MiniScore");
        // Added to the prefab before the script, so every MiniScore copy carries a TextMesh too.
        miniScore.AddComponent<TextMesh>();
        score.miniScorePrefab = Add<MiniScore>(miniScore);

        GameObject match = new GameObject("MatchUIHandler");
        match.AddComponent<AudioSource>();
        Add<MatchUIHandler>(match).starPrefab = Add<Star>(Engine.Prefab("Star"));

        Add<Progressbar>(new GameObject("Progressbar"));

        GameObject panel = new GameObject("GameSummary");
        GameSummary gameSummary = Add<GameSummary>(panel);
        // Each public TextMesh field of GameSummary gets a child of the panel named after the
        // field, so turning the panel off hides them all and removing the panel removes them.
        foreach (FieldInfo field in typeof(GameSummary).GetFields()) {
            if (field.FieldType == typeof(TextMesh)) {
                field.SetValue(gameSummary, Text(field.Name, panel));
            }
        }
        gameSummary.homeButton = Shown<HomeBtn>("HomeBtn", panel);
        gameSummary.resetButton = Shown<ResetBtn>("ResetBtn", panel);

        Shown<SummaryBtn>("SummaryBtn");
        Shown<MuteBtn>("MuteBtn");
        Add<FPSDisplay>(new GameObject("FPSDisplay"));
        Add<CameraController>(new GameObject("Camera"));
    }

    static void BuildHighscores() {
        Highscores scores = Add<Highscores>(new GameObject("Highscores"));
        scores.highscoreNameTextMesh = Texts("ScoreName");
        scores.highscoreScoreTextMesh = Texts("Score");
        Highlevels levels = Add<Highlevels>(new GameObject("Highlevels"));
        levels.highscoreNameTextMesh = Texts("LevelName");
        levels.highscoreScoreTextMesh = Texts("Level");

        Shown<BestScoresNextBtn>("BestScoresNextBtn");
        Shown<BestScoresPrevBtn>("BestScoresPrevBtn");
        Shown<BestLevelsNextBtn>("BestLevelsNextBtn");
        Shown<BestLevelsPrevBtn>("BestLevelsPrevBtn");

        GameController controller = Add<GameController>(new GameObject("GameController"));
        // The name field and the label get no Renderer, so show lists them only by their text, and
        // Host.Name types only while this InputField is enabled.
        controller.input = new GameObject("NameField").AddComponent<InputField>();
        controller.infoLabel = new GameObject("InfoLabel").AddComponent<Text>();

        Shown<HomeBtn>("HomeBtn");
    }

    /// <summary>Adds a script and fills each of its material and clip fields with a named placeholder.</summary>
    static T Add<T>(GameObject gameObject) where T : MonoBehaviour, new() {
        T script = gameObject.AddComponent<T>();
        // GetFields sees only public fields, so a private Material or AudioClip field is left
        // unset.
        foreach (FieldInfo field in typeof(T).GetFields()) {
            if (field.FieldType == typeof(Material)) {
                field.SetValue(script, new Material(field.Name));
            } else if (field.FieldType == typeof(AudioClip)) {
                field.SetValue(script, new AudioClip(field.Name));
            }
        }
        return script;
    }

    /// <summary>A script on an object with a Renderer, named after the object.</summary>
    static T Shown<T>(GameObject gameObject) where T : MonoBehaviour, new() {
        gameObject.AddComponent<Renderer>();
        return Add<T>(gameObject);
    }

    static T Shown<T>(string name, GameObject parent = null) where T : MonoBehaviour, new() => Shown<T>(Child(name, parent));

    static TextMesh Text(string name, GameObject parent = null) => Child(name, parent).AddComponent<TextMesh>();

    static GameObject Child(string name, GameObject parent) {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.parent = parent?.transform;
        return gameObject;
    }

    static TextMesh[] Texts(string name) {
        TextMesh[] texts = new TextMesh[ROWS_PER_PAGE];
        for (int i = 0; i < texts.Length; i++) {
            texts[i] = Text(name + (i + 1));
        }
        return texts;
    }
}
