namespace App
{
    // The Task Scheduler COM interfaces ITaskTrigger2 names (the Task Scheduler library keeps its
    // own interop types internal). ITaskTrigger2 declares every member it calls itself, so these
    // carry none.

    /// <summary>
    /// The trigger interface ITaskTrigger2 extends.
    /// </summary>
    internal interface ITrigger
    {
    }

    /// <summary>
    /// How often and how long a trigger repeats (ITaskTrigger2.Repetition).
    /// </summary>
    internal interface IRepetitionPattern
    {
    }

    /// <summary>
    /// The settings of a trigger (ITaskTrigger2.Settings).
    /// </summary>
    internal interface ITriggerSettings
    {
    }
}
