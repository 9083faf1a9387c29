/*
 * Runs tasks at scheduled times. addTask stores each task under a time entry in a sorted list, and
 * onUpdate, given the current time, runs every due entry in time order. A hashtable from task to
 * entry lets removeTask cancel a pending run, and waitForExecution caches the earliest due time so
 * most updates return at once.
 */
using System.Collections;

public class TimeTaskList
{
    /// <summary>
    /// A static counter shared by all lists gives each entry a unique id, used to break ties
    /// between equal times.
    /// </summary>
    private static int timeEntryId;
    private readonly Hashtable taskToTimeEntry = new Hashtable();

    private readonly SortedList timeTasks = new SortedList(new TimeEntryComparer());
    /// <summary>
    /// -1 means that nothing is scheduled.
    /// </summary>
    private float waitForExecution = -1;

    public void addTask(Runnable task, float time)
    {
        var te = new TimeEntry();
        te.time = time;
        te.runnable = task;
        timeTasks.Add(te, null);
        // A task can be pending only once; adding it again before it runs throws on the duplicate
        // key.
        taskToTimeEntry.Add(task, te);
        // Recomputed from the head of the list, so a newly added earlier task lowers the wait.
        waitForExecution = ((TimeEntry) timeTasks.GetKey(0)).time;
    }

    public void removeTask(Runnable task)
    {
        var te = (TimeEntry) taskToTimeEntry[task];
        if (te == null)
        {
            return;
        }
        taskToTimeEntry.Remove(task);
        timeTasks.Remove(te);
        if (timeTasks.Count == 0)
        {
            waitForExecution = -1;
            return;
        }
        te = (TimeEntry) timeTasks.GetKey(0);
        waitForExecution = te.time;
    }

    public void onUpdate(float time)
    {
        if (waitForExecution == -1)
        {
            return;
        }
        if (time < waitForExecution)
        {
            return;
        }
        // The head is read again on each pass, so a task that a run schedules for now or earlier
        // also runs in this same update.
        while (timeTasks.Count > 0)
        {
            var te = (TimeEntry) timeTasks.GetKey(0);
            waitForExecution = te.time;
            if (time < waitForExecution)
            {
                break;
            }
            // The entry leaves both collections before running, so the task can requeue itself
            // from run without a duplicate key.
            timeTasks.RemoveAt(0);
            taskToTimeEntry.Remove(te.runnable);
            te.runnable.run();
        }
    }


    private class TimeEntry
    {
        public int id;
        public float time;

        public Runnable runnable;

        public TimeEntry()
        {
            id = timeEntryId++;
        }
    }

    private class TimeEntryComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            var xt = ((TimeEntry) x).time;
            var yt = ((TimeEntry) y).time;
            if (xt == yt)
            {
                // Equal times are ordered by creation id, so tasks scheduled for the same moment
                // run in the order they were added, and the sorted list never sees two equal keys.
                return ((TimeEntry) x).id - ((TimeEntry) y).id;
            }
            if (xt < yt)
            {
                return -1;
            }
            return 1;
        }
    }
}
