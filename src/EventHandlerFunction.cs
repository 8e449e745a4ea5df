/// <summary>
/// Called by ResultControl once an answer is tapped, in place of judging it at once.
/// </summary>
public delegate void EventHandlerFunction();
