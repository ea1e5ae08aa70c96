/// <summary>
/// Characters that can speak in the story.
/// </summary>
public enum Actor
{
    /// <summary>
    /// None is -1 so that Me starts at zero.
    /// </summary>
    None = -1,
    Me,
    Katy,
}

public enum TextWriterStatus
{
    Idle,
    Writing,
    Skipping,
    Done,
    Cleaning
}
