namespace GameTool
{
    /// <summary>
    /// The game's event queues, which GameManager works through each physics step. Nothing in the
    /// scripts posts an event, so both stay empty.
    /// </summary>
    public class Event
    {
        public static void processInEvents()
        {
        }

        public static void processOutEvents()
        {
        }
    }
}
