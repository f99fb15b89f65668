/// <summary>
/// Held by InputHelper, which calls nothing on it; the touches come from Input.touches.
/// </summary>
public class TouchCreator {
}
