/// <summary>
/// How a shown ad ended.
/// </summary>
public enum ADShowResult
{
    Finished,
    Skipped,
    Failed
}
